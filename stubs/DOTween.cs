// Stands in for DOTween (DG.Tweening): the two Transform tweens the multiplay screen calls. Nothing
// animates here: the end value is set at once.
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		public static void DOScale(this Transform target, float endValue, float duration)
		{
			target.localScale = new Vector3(endValue, endValue, endValue);
		}

		public static void DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping)
		{
			Vector3 pos = target.localPosition;
			target.localPosition = new Vector3(endValue, pos.y, pos.z);
		}
	}
}
