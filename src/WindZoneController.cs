// The game's wind zone control: the wind strength and turbulence the trees bend with, set by WeatherController.
using UnityEngine;

public class WindZoneController : MonoBehaviour
{
	public float windMain;
	public float windTurbolence;
}
