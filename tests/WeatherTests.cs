// Tests of the weather as the main scene builds it: rain, thunderstorm with lightning and wind, and curtains blowing in it.
using System.Linq;
using UnityEngine;
using Xunit;

public class WeatherTests
{
	static WeatherController Weather()
	{
		Game.Start(GameGlobals.LevelMainScene);
		return GameGlobals.weatherController;
	}

	static MIVEZOAudioSource Sound(string group)
	{
		return GameGlobals.weatherController.transform.Find(group + "/" + group).GetComponent<MIVEZOAudioSource>();
	}

	static GameObject Child(string name)
	{
		return GameGlobals.weatherController.transform.Find(name).gameObject;
	}

	[Fact]
	public void RainFadesInWithItsSoundTheWindowRainAndThenTheParticles()
	{
		WeatherController weather = Weather();
		weather.startRain = true;
		Commands.Wait(1f);
		Assert.True(Game.Printed("[sound] rainSounds"));
		Assert.Equal(0.1f, Sound("rainSounds").sfxVolume, 1);
		Assert.Equal(-0.8f, Child("RainSlideTexGen").GetComponent<RainSlideTexGen>().maskFadeHeight, 1);
		Assert.False(Child("rain_particles").activeSelf);
		Assert.True(Game.WaitFor(() => Child("rain_particles").activeSelf, 3.2f));
		Assert.Equal(2500f, Child("rain_particles").GetComponent<ParticleSystem>().emissionRate);
	}

	[Fact]
	public void RainStoppedFadesOutItsParticlesThenItsSoundAndTheWindowRain()
	{
		WeatherController weather = Weather();
		weather.startRainDirectAtMax = true;
		Commands.Wait(Commands.FrameStep);
		Assert.True(Child("rain_particles").activeSelf);
		Assert.Equal(1f, Child("RainSlideTexGen").GetComponent<RainSlideTexGen>().maskFadeHeight);
		weather.stopRain = true;
		Commands.Wait(5.5f);
		Assert.True(Child("rain_particles").activeSelf);
		Assert.True(Game.WaitFor(() => !Child("rain_particles").activeSelf, 1f));
		Assert.True(Sound("rainSounds").isPlaying);
		Assert.True(Game.WaitFor(() => weather.rainMode == WeatherController.Mode.WAIT, 4.2f));
		Commands.Wait(Commands.FrameStep);
		Assert.False(Sound("rainSounds").isPlaying);
		Assert.Equal(-1f, Child("RainSlideTexGen").GetComponent<RainSlideTexGen>().maskFadeHeight);
	}

	[Fact]
	public void NearThunderstormBlowsTheWindAndFlashesLightningsAroundThePlayerUntilStopped()
	{
		WeatherController weather = Weather();
		weather.thunderstormIntensity = WeatherController.ThunderstormType.NEAR;
		weather.startThunderstormDirectAtMax = true;
		Commands.Wait(Commands.FrameStep);
		Assert.True(Game.Printed("[sound] thunderstormSoundNear"));
		WindZoneController wind = Child("WindZone").GetComponent<WindZoneController>();
		Assert.Equal(3f, wind.windMain, 3);
		Assert.Equal(1.2f, wind.windTurbolence, 3);
		Assert.True(Game.WaitFor(() => weather.GetComponentsInChildren<Transform>().Any(t => t.name.EndsWith("(Clone)")), 10f));
		Transform lightning = weather.GetComponentsInChildren<Transform>().First(t => t.name.EndsWith("(Clone)"));
		Vector3 offset = lightning.position - GameGlobals.player.transform.position;
		Assert.InRange(Mathf.Abs(offset.x), 100f, 150f);
		Assert.InRange(Mathf.Abs(offset.z), 100f, 150f);
		Assert.InRange(offset.y, 10f, 60f);

		weather.stopThunderstorm = true;
		Assert.True(Game.WaitFor(() => weather.thunderstormMode == WeatherController.Mode.WAIT, 10.2f));
		Commands.Wait(Commands.FrameStep);
		Assert.False(Sound("thunderstormSoundNear").isPlaying);
		Assert.Equal(0.3f, wind.windMain, 3);
	}

	// the chapter's near thunderstorm from its start, the hall's lamp switched on
	[Fact]
	public void ALightningsFlashFlickersTheLitHallsLampAndGoes()
	{
		Game.Play(0, "chapter_01.thunderstormType=NEAR", "chapter_01.startThunderstormAtStart=true");
		Commands.Run("go Lichtschalter");
		Commands.Run("press E");
		Light light = GameObject.Find("Deckenlampe/lightsource").GetComponent<Light>();
		Assert.True(Game.WaitFor(() => light.intensity < 0.3f && Game.Printed("[sound] electricAnomaly"), 12f));
		Assert.True(Game.WaitFor(() => !GameGlobals.weatherController.GetComponentsInChildren<Transform>().Any(t => t.name.EndsWith("(Clone)")), 1f));
		Assert.Equal(0.6f, light.intensity, 3);
	}

	[Fact]
	public void FarThunderstormRisesSlowlyAndQuietensTheSoftWind()
	{
		WeatherController weather = Weather();
		weather.startThunderstorm = true;
		Commands.Wait(2f);
		Assert.True(Game.Printed("[sound] thunderstormSoundFar"));
		Assert.Equal(0.2f, Sound("thunderstormSoundFar").sfxVolume, 1);
		Assert.Equal(0.33f - 2f * 0.02f, Sound("softWind").sfxVolume, 2);
		Assert.Equal((0.1f + 2f / 20f) * 3f, Child("WindZone").GetComponent<WindZoneController>().windMain, 1);
	}

	// the hall's curtain, one of its double window's four sashes opened: a quarter open
	[Fact]
	public void CurtainBlowsWithTheOpenWindowAndTheWind()
	{
		Game.Play(0);
		Cloth cloth = GameObject.Find("Vorhang").GetComponent<Cloth>();
		Assert.Equal(Vector3.zero, cloth.externalAcceleration);

		DoorsAndFurnitureTests.Use("Fenster_Flur_02/fensterfluegel_links_01/griff");
		Commands.Wait(1.2f);
		GameGlobals.weatherController.globalWindIntensity = 0.3f;
		Commands.Wait(Commands.FrameStep);
		Assert.Equal(0.2f, cloth.externalAcceleration.x, 3);
		Assert.Equal(-0.1f, cloth.externalAcceleration.z, 3);
		Assert.True(cloth.enabled);
		GameGlobals.roomInfo.useStaticValues = true;
		Commands.Wait(Commands.FrameStep);
		Assert.False(cloth.enabled);
	}
}
