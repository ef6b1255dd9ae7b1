// Stand-in for Unity's standard assets (UnityStandardAssets.ImageEffects): MotionBlur (no rendering here)
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class MotionBlur : MonoBehaviour
	{
		public float blurAmount = 0.8f;
	}
}
