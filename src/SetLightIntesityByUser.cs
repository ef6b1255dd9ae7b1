/*
 * Rescales this light every frame as half its starting intensity plus base times globalBrightness;
 * for example, base 2 at brightness 0.5 gives 2.
 */
using UnityEngine;

public class SetLightIntesityByUser : MonoBehaviour
{
	private float lightBaseIntensity;
	
	void Start ()
	{
		lightBaseIntensity = GetComponent<Light>().intensity;
	}

	void Update ()
	{
		GetComponent<Light>().intensity = lightBaseIntensity / 2.0f + lightBaseIntensity * GameGlobals.globalBrightness;	
	}
}
