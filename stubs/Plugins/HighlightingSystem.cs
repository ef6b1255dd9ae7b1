// Stand-in for HighlightingSystem: HighlightableObject (the outline state the camera's targeting sets), HighlightingEffect
using UnityEngine;

namespace HighlightingSystem
{
	public class HighlightableObject : MonoBehaviour
	{
		public bool currentState;
	}

	public class HighlightingEffect : MonoBehaviour
	{
	}
}
