// Tests of the level, rendering and weather helpers in the main scene: rooms, LOD, reflections, texture animators,
// terrain and trees, lamps and lights, background houses, ride sparks, moving parts, maths, and the editor tools.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	// the player standing at (x, 0, z), the camera with him once he walks (the game faded in)
	static void Stand(float x, float z)
	{
		GameGlobals.player.transform.position = Scenes.houseOffset + new Vector3(x, 0f, z);
		Commands.Wait(2 * Commands.FrameStep);
	}

	// the script (or renderer, light, ...) on the scene's object of that name
	static T Scene<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	[Fact]
	public void RoomAndGroundTypeFollowThePlayerOverTheMaps()
	{
		Game.Start(GameGlobals.LevelMainScene);
		Assert.Equal(1, GameGlobals.roomInfo.roomID);
		Assert.Equal(RoomInfo.GROUNDTYPE.WOOD, GameGlobals.roomInfo.groundType);
		GameGlobals.player.transform.position = Scenes.houseOffset + new Vector3(-5f, 0f, 3f);
		Commands.Wait(Commands.FrameStep);
		Assert.Equal(RoomInfo.Room.KUECHE, GameGlobals.roomInfo.roomID);
		Assert.Equal(RoomInfo.GROUNDTYPE.TILE, GameGlobals.roomInfo.groundType);
		Assert.Equal(1, GameGlobals.roomInfo.getRoomIDForPosition(Scenes.houseOffset + new Vector3(6f, 0f, -4f)));
	}

	[Fact]
	public void FarLodCullsTheBarnByTheManagerAndTheLampByItsOwnRangeShrunkAtMediumDetail()
	{
		Game.Play(0);
		Renderer barn = Scene<Renderer>("FernerHof/scheune");
		Renderer lamp = Scene<Renderer>("FernerHof/hoflampe");
		Assert.Null(barn.GetComponent<LOD>());
		Assert.False(barn.enabled);
		Assert.False(lamp.enabled);
		// 600 m off: within the barn's 1000 m, beyond the lamp's 800 m / 1.5
		Stand(0f, 600f);
		Assert.True(barn.enabled);
		Assert.False(lamp.enabled);
		Stand(0f, 680f);
		Assert.True(lamp.enabled);
		Stand(2f, 0f);
		Assert.False(barn.enabled);
		LODManager.instance.lodManagerActive = false;
		Commands.Wait(Commands.FrameStep);
		Assert.True(barn.enabled);
	}

	[Fact]
	public void TheFerrisWheelIsDrawnWhileItsHubIsNearTheCamera()
	{
		Game.Play(0);
		Renderer wheel = Scene<Renderer>("Riesenrad");
		Assert.True(wheel.enabled);
		Stand(0f, 60f);
		Assert.False(wheel.enabled);
	}

	[Fact]
	public void ReflectionsCrossFadeToTheRoomEnteredAndOnARefresh()
	{
		Game.Start(GameGlobals.LevelMainScene);
		ReflectionProbeController controller = Scene<ReflectionProbeController>("ReflectionProbeController");
		Assert.Same(controller, GameGlobals.reflectionProbeController);
		Assert.Equal(1, controller.currentRoom);
		GameGlobals.player.transform.position = Scenes.houseOffset + new Vector3(-5f, 0f, 0f);
		Commands.Wait(0.5f);
		Assert.Equal(RoomInfo.Room.KUECHE, controller.currentRoom);
		Assert.InRange(controller.fadeValue, 0.4f, 0.6f);
		Assert.True(Game.WaitFor(() => controller.mode == 1, 0.6f));
		Assert.Equal(1f, controller.fadeValue);
		controller.refreshNow = true;
		Commands.Wait(0.2f);
		Assert.Equal(2, controller.mode);
		Assert.True(Game.WaitFor(() => controller.fadeValue == 0f, 0.3f));
	}

	[Fact]
	public void ProbeCreatorBakesOnlyWithLodAndLightCullingOff()
	{
		Game.Start(GameGlobals.LevelMainScene, -1, "--editor", "ReflectionProbeCreator.createLightOnNow=true");
		Commands.Wait(Commands.FrameStep);
		Assert.True(Game.Printed("LOD Manager is Active! Should be inactive while baking Lightprobes!!"));
		Assert.False(Game.Printed("generated!"));
		LODManager.instance.lodManagerActive = false;
		LODManager.instance.lodManagerInsideActive = false;
		Scene<ReflectionProbeCreator>("ReflectionProbeCreator").createLightOnNow = true;
		Commands.Wait(2 * Commands.FrameStep);
		Assert.True(Game.Printed("ReflectionProbe for lights on for current Room generated!"));
		Camera camera = Scene<Camera>("ReflectionProbeCreator/ReflectionCamera");
		Assert.Equal(GameObject.Find("ReflectionProbeCreator/Probes/probe_01").transform.position, camera.transform.position);
		Assert.False(camera.enabled);
	}

	[Fact]
	public void ReflectionProbesRenderOnRequestOnce()
	{
		Game.Start(GameGlobals.LevelMainScene);
		UpdateReflectionProbes probes = Scene<UpdateReflectionProbes>("UpdateReflectionProbes");
		Assert.Same(probes, GameGlobals.updateReflectionProbes);
		probes.updateReflectionProbesNow = true;
		Commands.Wait(Commands.FrameStep);
		Assert.False(probes.updateReflectionProbesNow);
	}

	[Fact]
	public void SkyboxCameraRendersFromTheMainCamerasPlace()
	{
		Game.Start(GameGlobals.LevelMainScene);
		Commands.Wait(Commands.FrameStep);
		GameObject sky = GameObject.Find("SkyboxCamera");
		Assert.Equal(GameGlobals.mainCameraTransform.position, sky.transform.position);
		Assert.False(sky.GetComponent<Camera>().enabled);
	}

	[Fact]
	public void TheMoonYawsTowardTheCamera()
	{
		Game.Play(0);
		Commands.Run("look Mond");
		Commands.Wait(Commands.FrameStep);
		Transform moon = GameObject.Find("Mond").transform;
		Assert.Equal(90f, moon.localEulerAngles.y, 0);
		Assert.Equal(10f, moon.localEulerAngles.x, 2);
		Assert.Equal(5f, moon.localEulerAngles.z, 2);
	}

	[Fact]
	public void FairLightTexturesCycleThroughBothMaterialsInTheirColours()
	{
		Game.Start(GameGlobals.LevelMainScene);
		Commands.Wait(1.2f);
		Material[] materials = Scene<Renderer>("Kirmeslichter").materials;
		Assert.Equal("kirmeslicht_2", materials[0].GetTexture("_LightMap").name);
		Assert.Equal("kirmeslicht_2", materials[1].GetTexture("_LightMap").name);
		Assert.Equal(new Color(0f, 0f, 1f), materials[1].color);
		Commands.Wait(0.5f);
		Assert.Equal("kirmeslicht_0", materials[0].GetTexture("_LightMap").name);
	}

	[Fact]
	public void SignsSelfIlluminationCyclesItsTextures()
	{
		Game.Start(GameGlobals.LevelMainScene);
		Commands.Wait(1.2f);
		Material material = Scene<TextureAnimatorSelfIllum>("Leuchtschild").material;
		Assert.Equal("leuchtschild_3", material.GetTexture("_Illum").name);
		Commands.Wait(0.2f);
		Assert.Equal("leuchtschild_0", material.GetTexture("_Illum").name);
	}

	[Fact]
	public void FireSpriteSheetLoopsFramesOnItsMaterial()
	{
		Game.Start(GameGlobals.LevelMainScene);
		Commands.Wait(0.6f);
		Material material = Scene<Renderer>("Feuertonne").materials[1];
		Assert.Equal(new Vector2(0.5f, 0.5f), material.mainTextureScale);
		// frame 2: first column, second row
		Assert.Equal(new Vector2(0f, 0f), material.mainTextureOffset);
		Commands.Wait(0.6f);
		// frame 4 wraps to the first, top left
		Assert.Equal(new Vector2(0f, 0.5f), material.mainTextureOffset);
	}

	[Fact]
	public void SpriteSheetWithoutLoopPlaysOnceAndGoes()
	{
		Game.Start(GameGlobals.LevelMainScene, -1, "Rauchschwade.loop=false");
		GameObject smoke = GameObject.Find("Rauchschwade");
		Commands.Wait(0.3f);
		Assert.Equal(new Vector2(0.5f, 0.5f), smoke.GetComponent<Renderer>().materials[0].mainTextureOffset);
		Assert.True(Game.WaitFor(() => smoke == null, 1f));
	}

	[Fact]
	public void TreesGrowOnlyWhereTheMaskAllowsThem()
	{
		Game.Start(GameGlobals.LevelMainScene);
		Transform[] trees = GameObject.Find("Trees").transform.Cast<Transform>().ToArray();
		Assert.Equal(100, trees.Length);
		Assert.All(trees, t => Assert.True(Mathf.Max(Mathf.Abs(t.position.x), Mathf.Abs(t.position.z)) >= 100f));
		Assert.All(trees, t => Assert.InRange(t.localScale.x, 1f, 2f));
		Assert.All(trees, t => Assert.Contains(t.name, new[] { "tanne", "birke" }));
		Assert.Null(Scene<TreeCreator>("TreeCreator"));
	}

	[Fact]
	public void TerrainDetailFollowsTheObjectDetailOption()
	{
		Game.Start(GameGlobals.LevelMainScene);
		Terrain terrain = Scene<Terrain>("Terrain");
		Assert.Equal(0.75f, terrain.detailObjectDensity);
		Assert.Equal(75f, terrain.detailObjectDistance);
		Settings.objectDetail = ObjectDetail.Low;
		Commands.Wait(Commands.FrameStep);
		Assert.Equal(0.5f, terrain.detailObjectDensity);
		Assert.Equal(50f, terrain.detailObjectDistance);
	}

	[Fact]
	public void PowerFailureRemovesTheGardenLamp()
	{
		Game.Start(GameGlobals.LevelMainScene);
		Assert.NotNull(GameObject.Find("Gartenlaterne"));
		GameGlobals.electricalLightEnabled = false;
		Commands.Wait(Commands.FrameStep);
		Assert.Null(GameObject.Find("Gartenlaterne"));
	}

	[Fact]
	public void StreetLampIntensityScalesWithTheUsersBrightness()
	{
		Game.Start(GameGlobals.LevelMainScene);
		Settings.brightness = 0.8f;
		Commands.Wait(Commands.FrameStep);
		Assert.Equal(2f / 2f + 2f * 0.8f, Scene<Light>("Strassenlaterne").intensity, 3);
	}

	[Fact]
	public void FlasherPulsesInItsColourAndHidesWhileThePlayerIsUnderPressure()
	{
		Game.Start(GameGlobals.LevelMainScene);
		Renderer renderer = Scene<Renderer>("Blinklicht");
		Color tint = renderer.materials[0].GetColor("_TintColor");
		Assert.Equal(1f, tint.r);
		Assert.InRange(tint.a, 0f, 0.2f);
		Commands.Wait(0.3f);
		Assert.NotEqual(tint.a, renderer.materials[0].GetColor("_TintColor").a);
		GameGlobals.playerUnderPressure = true;
		Commands.Wait(Commands.FrameStep);
		Assert.False(renderer.enabled);
	}

	[Fact]
	public void SparkLightFlashesUpAndFadesEachTimeItIsEnabled()
	{
		Game.Start(GameGlobals.LevelMainScene);
		GameObject spark = GameObject.Find("Autoscooter").transform.Find("funkenObjs/funken1").gameObject;
		Light light = spark.transform.Find("licht").GetComponent<Light>();
		spark.SetActive(true);
		Commands.Wait(0.1f);
		Assert.InRange(light.intensity, 4f, 5.2f);
		Commands.Wait(0.4f);
		Assert.Equal(0f, light.intensity);
		spark.SetActive(false);
		spark.SetActive(true);
		Commands.Wait(Commands.FrameStep);
		Assert.Equal(50f / 30f, light.intensity, 3);
	}

	[Fact]
	public void RideSparksFlyNearThePlayerUntilHeReachesTheEnd()
	{
		Game.Start(GameGlobals.LevelMainScene, -1, "Autoscooter.minDelay=0.1", "Autoscooter.maxDelay=0.1");
		RiesenradScooterFunken ride = Scene<RiesenradScooterFunken>("Autoscooter");
		Assert.Equal(0, ride.mode);
		Stand(10f, -60f);
		Commands.Wait(0.2f);
		Assert.Equal(2, ride.mode);
		Assert.True(Game.Printed("[sound] electroshock"));
		Assert.Single(ride.transform.Find("funkenObjs").Cast<Transform>(), t => t.gameObject.activeSelf);
		Stand(10f, -108f);
		Assert.Equal(-1, ride.mode);
	}

	[Fact]
	public void BackgroundHouseWindowsAreLitAsTheirRoomsAreWithRealLightsOnlyInTheMenu()
	{
		Game.Start(GameGlobals.LevelMainMenu);
		BgHousesLight houses = Scene<BgHousesLight>("BgHouses");
		Material[] windows = Scene<Renderer>("BgHouses/fenster").materials;
		Assert.Same(houses.lightStatusRoom1 ? houses.matLightsOn : houses.matLightsOff, windows[1]);
		Assert.Same(houses.lightStatusRoom2 ? houses.matLightsOn : houses.matLightsOff, windows[2]);
		Assert.Equal(houses.lightStatusRoom2, houses.transform.Find("lightRoom2").gameObject.activeSelf);
		Game.Start(GameGlobals.LevelMainScene);
		houses = Scene<BgHousesLight>("BgHouses");
		Assert.Same(houses.lightStatusRoom3 ? houses.matLightsOn : houses.matLightsOff, Scene<Renderer>("BgHouses/fenster").materials[3]);
		Assert.Null(houses.transform.Find("lightRoom1"));
	}

	[Fact]
	public void GearTurnsAroundZAndFanAroundYAtTheirSpeeds()
	{
		Game.Start(GameGlobals.LevelMainScene);
		Transform gear = GameObject.Find("Zahnrad").transform;
		Transform fan = GameObject.Find("Ventilator").transform;
		float gearZ = gear.localEulerAngles.z, fanY = fan.localEulerAngles.y;
		Commands.Wait(1f);
		Assert.Equal(-30f, Mathf.DeltaAngle(gearZ, gear.localEulerAngles.z), 0);
		Assert.Equal(90f, Mathf.DeltaAngle(fanY, fan.localEulerAngles.y), 0);
	}

	[Fact]
	public void GateSwingsWithinItsAngles()
	{
		Game.Start(GameGlobals.LevelMainScene);
		Transform gate = GameObject.Find("Gartentor").transform;
		float min = 360f, max = 0f;
		Game.WaitFor(() =>
		{
			min = Mathf.Min(min, gate.localEulerAngles.y);
			max = Mathf.Max(max, gate.localEulerAngles.y);
			return false;
		}, 6f);
		Assert.InRange(min, 10f, 30f);
		Assert.InRange(max, 30f, 50f);
	}

	[Fact]
	public void TrailerClownWalksItsLineAtItsAnimationSpeedThenLeaves()
	{
		Game.Start(GameGlobals.LevelMainScene, -1, "TrailerClown.moveTime=1");
		GameObject clown = GameObject.Find("TrailerClown");
		float x = clown.transform.position.x;
		Commands.Wait(0.5f);
		Assert.Equal(x + 0.5f, clown.transform.position.x, 3);
		Assert.Equal(0.5f, clown.GetComponent<Animation>()["mixamo.com"].speed);
		Assert.True(Game.WaitFor(() => !clown.activeSelf, 0.7f));
	}

	[Fact]
	public void FairClownAnimationPlaysAtItsSetSpeed()
	{
		Game.Start(GameGlobals.LevelMainScene);
		Assert.Equal(1.5f, Scene<Animation>("Jahrmarktclown")["mixamo.com"].speed);
	}

	[Fact]
	public void MathUtilWrapsClampsAndStepsAngles()
	{
		Assert.Equal(270f, MathUtil.WrapAngle(-90f));
		Assert.Equal(-10f, MathUtil.ClampAngle(350f, -10f, 10f));
		Assert.Equal(10f, MathUtil.ClampAngle(90f, -10f, 10f));
		Assert.Equal(-10f, MathUtil.ClampAngle(200f, -10f, 10f));
		Assert.Equal(0.15625f, MathUtil.SmoothStep(0.25f, 0f, 1f));
		Assert.Equal(90f, MathUtil.SignedAngleBetween(Vector3.forward, Vector3.right), 3);
		Assert.Equal(-90f, MathUtil.SignedAngleBetween(Vector3.forward, new Vector3(-1f, 0f, 0f)), 3);
		Assert.Equal(60f, MathUtil.MsToRpm(MathUtil.RpmToMs(60f, 0.3f), 0.3f), 3);
		Assert.Equal(1.235f, MathUtil.ReduceDecimals(1.23456f));
	}

	[Fact]
	public void FractalNoiseIsSmoothRepeatableAndZeroOnTheLattice()
	{
		FractalNoise noise = MathUtil.fractalNoise;
		Assert.Equal(0f, noise.BrownianMotion(0f, 0f));
		float a = noise.BrownianMotion(0.37f, 0.61f);
		Assert.Equal(a, new FractalNoise().BrownianMotion(0.37f, 0.61f));
		Assert.NotEqual(a, noise.BrownianMotion(0.61f, 0.37f));
		Assert.InRange(noise.BrownianMotion(0.371f, 0.61f) - a, -0.02f, 0.02f);
		float[] samples = Enumerable.Range(0, 200).Select(i => noise.BrownianMotion(i * 0.173f, i * 0.291f)).ToArray();
		Assert.All(samples, v => Assert.InRange(v, -3f, 3f));
		Assert.All(samples.Select((v, i) => noise.RigdedMultifractal(i * 0.173f, i * 0.291f)), v => Assert.True(v >= 0f));
		Assert.True(noise.HybridMultifractal(0f, 0f) >= 0.7f);
	}

	[Fact]
	public void BoundingBoxOfAChildLeavesItWhereItWas()
	{
		Game.Start(GameGlobals.LevelMainScene, -1, "--editor");
		GameObject barn = GameObject.Find("FernerHof/scheune");
		EditorUtil.CalcOBB(barn, out Vector3 center, out Vector3 extents);
		Assert.Equal(Vector3.zero, center);
		Assert.Equal(new Vector3(10f, 4f, 6f), extents);
		Assert.Same(GameObject.Find("FernerHof").transform, barn.transform.parent);
		Assert.Equal(new Vector3(0f, 4f, 0f), barn.transform.localPosition);
	}

	[Fact]
	public void ScreenshotIsSavedOnPInTheEditor()
	{
		Game.Start(GameGlobals.LevelMainScene, -1, "--editor", "MainCamera.m_width=8", "MainCamera.m_height=4");
		Commands.Run("press P");
		string line = Game.lines.Single(l => l.Contains("Saved screenshot to: "));
		string file = line.Substring(line.IndexOf("Saved screenshot to: ") + 21);
		Assert.StartsWith("screen_8x4_", Path.GetFileName(file));
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(file).Take(4).ToArray());
		File.Delete(file);
	}

	[Fact]
	public void PTakesNoScreenshotOutsideTheEditor()
	{
		Game.Start(GameGlobals.LevelMainScene);
		Commands.Run("press P");
		Assert.False(Game.Printed("Saved screenshot"));
	}

	[Fact]
	public void TheRainVolumeMovesWithThePlayerAndKeepsItsHeight()
	{
		Game.Start(GameGlobals.LevelMainScene);
		Stand(-25f, -15f);
		Assert.Equal(Scenes.houseOffset + new Vector3(-25f, 15f, -15f), GameObject.Find("Regenvolumen").transform.position);
	}
}
