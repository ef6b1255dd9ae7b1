// Stand-in for the Lens Dirtiness image effect: the bloom settings MainGame sets (no rendering here)
using UnityEngine;

public class LensDirtiness : MonoBehaviour
{
	public float gain = 1f;
	public float threshold = 0.5f;
	public float BloomSize = 10f;
	public float Dirtiness = 1f;
	public Color BloomColor = Color.white;
	public int Downsampling = 4;
	public int Iterations = 4;
	public float BloomIntensity = 1f;
}
