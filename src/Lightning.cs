// A lightning (lightning_01 .. 04, cloned by WeatherController for each strike): its flash raises the controller's lightningIntensity and fades, then the clone goes.
using UnityEngine;

public class Lightning : MonoBehaviour
{
	public float flashTime = 1.0f;      // Dauer des Blitzes, bis er verglüht ist
	private float time;

	void Update()
	{
		time += Time.deltaTime;
		GameGlobals.weatherController.lightningIntensity = Mathf.Clamp01(1.0f - time / flashTime);
		if (time >= flashTime) {
			Destroy(gameObject);
		}
	}
}
