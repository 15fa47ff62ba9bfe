// Stands in for Unity's Standard Assets image effect UnityStandardAssets.ImageEffects.MotionBlur.
// Nothing is rendered here; the game only switches it on and off through enabled.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class MotionBlur : MonoBehaviour
	{
	}
}
