// The game's window rain effect: hands the rain mask height (-1 dry .. 1 wet) on to the window shaders.
using UnityEngine;

public class RainSlideTexGen : MonoBehaviour
{
	public float maskFadeHeight = -1.0f;

	void Update()
	{
		Shader.SetGlobalFloat("_RainMaskFadeHeight", maskFadeHeight);
	}
}
