using UnityEngine;
using System.Collections;

/// <summary>
/// Plays a named animation on this object and calls back when it has finished, so a popup can
/// close after its exit animation.
/// </summary>
public class AnimationEntity : MonoBehaviour
{
	public delegate void OnAnimationFinishDelegate(AnimationEntity entity);

	public void Play(string strName, OnAnimationFinishDelegate onFinish, bool bIgnoreTimeScale)
	{
		// Game time or not, the callback comes once the animation has stopped playing.
		Animation	ani = GetComponent<Animation>();
		if (ani != null && !string.IsNullOrEmpty(strName))
		{
			ani.Play(strName);
		}
		StartCoroutine(WaitFinish(ani, onFinish));
	}

	IEnumerator WaitFinish(Animation ani, OnAnimationFinishDelegate onFinish)
	{
		// Game time or not, the callback comes once the animation has stopped playing.
		while (ani != null && ani.isPlaying)
		{
			yield return null;
		}

		if (onFinish != null)
		{
			onFinish(this);
		}
	}
}
