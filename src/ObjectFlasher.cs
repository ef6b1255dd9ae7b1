/*
 * Pulses the renderer's _TintColor in flashColor with alpha from 0 to 0.2 along a sine, and hides
 * the renderer while the player is under pressure or the flashlight is distorted.
 */
using System;
using UnityEngine;

public class ObjectFlasher : MonoBehaviour
{
	private float sinIndex;

	public Color flashColor;

	private void Start()
	{
		this.sinIndex = UnityEngine.Random.Range(0f, 360f);
	}

	private void Update()
	{
		if (!GameGlobals.playerUnderPressure && !GameGlobals.flashlightDistortion)
		{
			base.GetComponent<Renderer>().enabled = true;
			float alpha = (Mathf.Sin(this.sinIndex) + 1f) * 0.1f;
			// The phase advances 5 radians per second, one pulse every 2π/5 ≈ 1.26 s.
			this.sinIndex = (this.sinIndex + Time.deltaTime * 5f) % (2f * Mathf.PI);
			base.gameObject.transform.GetComponent<Renderer>().materials[0].SetColor("_TintColor", new Color(this.flashColor.r, this.flashColor.g, this.flashColor.b, alpha));
		}
		else
		{
			base.GetComponent<Renderer>().enabled = false;
		}
	}
}
