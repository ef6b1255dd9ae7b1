// Tests of the level, rendering and weather helpers in the main scene: rooms, LOD, reflections, texture animators,
// terrain and trees, lamps and lights, background houses, ride sparks, moving parts, maths, and the editor tools.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	static readonly Vector3 ahead = new Vector3(2f, 1f, 2f);

	static GameObject WithRenderer(GameObject go, int materials = 1)
	{
		MeshRenderer renderer = go.AddComponent<MeshRenderer>();
		renderer.materials = Enumerable.Range(0, materials).Select(i => new Material()).ToArray();
		return go;
	}

	static Texture[] Textures(int count)
	{
		return Enumerable.Range(0, count).Select(i => (Texture)new Texture2D(1, 1) { name = "frame" + i }).ToArray();
	}

	[Fact]
	public void RoomAndGroundTypeFollowThePlayerOverTheMaps()
	{
		Game.Start(GameGlobals.LevelMainScene);
		Assert.Equal(1, GameGlobals.roomInfo.roomID);
		Assert.Equal(RoomInfo.GROUNDTYPE.WOOD, GameGlobals.roomInfo.groundType);
		GameGlobals.player.transform.position = new Vector3(-5f, 0f, 3f);
		Commands.Wait(Commands.FrameStep);
		Assert.Equal(RoomInfo.Room.KUECHE, GameGlobals.roomInfo.roomID);
		Assert.Equal(RoomInfo.GROUNDTYPE.TILE, GameGlobals.roomInfo.groundType);
		Assert.Equal(1, GameGlobals.roomInfo.getRoomIDForPosition(new Vector3(6f, 0f, -4f)));
	}

	[Fact]
	public void InsideLodHandsItsRenderersToTheManagerWhichCullsThemByDistance()
	{
		Game.Start(GameGlobals.LevelMainScene);
		GameObject house = Game.Place("house", new Vector3(0f, 0f, 1500f), "wall", "lamp");
		GameObject wall = WithRenderer(house.transform.Find("wall").gameObject);
		GameObject lamp = WithRenderer(house.transform.Find("lamp").gameObject);
		lamp.AddComponent<LODDynamics>();
		house.AddComponent<LODInside>();
		house.SetActive(true);
		Commands.Wait(3 * Commands.FrameStep);
		Assert.Null(wall.GetComponent<LOD>());
		Assert.False(wall.GetComponent<Renderer>().enabled);
		Assert.False(lamp.GetComponent<Renderer>().enabled);
		house.transform.position = new Vector3(0f, 0f, 900f);
		Commands.Wait(Commands.FrameStep);
		Assert.True(wall.GetComponent<Renderer>().enabled);
		Assert.False(lamp.GetComponent<Renderer>().enabled);
		house.transform.position = new Vector3(0f, 0f, 1500f);
		LODManager.instance.lodManagerActive = false;
		Commands.Wait(Commands.FrameStep);
		Assert.True(wall.GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void DynamicLodRangeShrinksAtLowerObjectDetail()
	{
		Game.Start(GameGlobals.LevelMainScene);
		Settings.objectDetail = ObjectDetail.Medium;
		GameObject lamp = WithRenderer(Game.Place("lamp", new Vector3(2f, 0f, 600f)));
		lamp.AddComponent<LODDynamics>();
		lamp.SetActive(true);
		Commands.Wait(2 * Commands.FrameStep);
		// 800 m / 1.5
		Assert.False(lamp.GetComponent<Renderer>().enabled);
		lamp.transform.position = new Vector3(2f, 0f, 520f);
		Commands.Wait(Commands.FrameStep);
		Assert.True(lamp.GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void LodByPositionShowsTheRendererWhileItsReferenceIsNearTheCamera()
	{
		Game.Start(GameGlobals.LevelMainScene);
		GameObject reference = new GameObject("reference");
		reference.transform.position = new Vector3(0f, 0f, 50f);
		GameObject sign = WithRenderer(Game.Place("sign", new Vector3(0f, 0f, 500f)));
		LODByPosition lod = sign.AddComponent<LODByPosition>();
		lod.refTransform = reference.transform;
		lod.dist_far = 100f;
		sign.SetActive(true);
		Commands.Wait(2 * Commands.FrameStep);
		Assert.True(sign.GetComponent<Renderer>().enabled);
		reference.transform.position = new Vector3(0f, 0f, 150f);
		Commands.Wait(Commands.FrameStep);
		Assert.False(sign.GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void ReflectionsCrossFadeToTheRoomEnteredAndOnARefresh()
	{
		Game.Start(GameGlobals.LevelMainScene);
		GameObject probes = Game.Place("ReflectionProbeController", Vector3.zero);
		ReflectionProbeController controller = probes.AddComponent<ReflectionProbeController>();
		controller.cubemapsLightOff = Enumerable.Range(0, 19).Select(i => new Cubemap()).ToArray();
		controller.cubemapsLightOn = Enumerable.Range(0, 19).Select(i => new Cubemap()).ToArray();
		probes.SetActive(true);
		Commands.Wait(2 * Commands.FrameStep);
		Assert.Same(controller, GameGlobals.reflectionProbeController);
		Assert.Equal(1, controller.currentRoom);
		GameGlobals.player.transform.position = new Vector3(-5f, 0f, 0f);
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
		Game.Start(GameGlobals.LevelMainScene);
		EngineHost.isEditor = true;
		try
		{
			GameObject creator = Game.Place("ReflectionProbeCreator", Vector3.zero, "ReflectionCamera", "Probes/probeKitchen", "Probes/probeHall");
			Camera camera = creator.transform.Find("ReflectionCamera").gameObject.AddComponent<Camera>();
			Transform hall = creator.transform.Find("Probes/probeHall");
			hall.position = new Vector3(5f, 1f, 0f);
			hall.gameObject.AddComponent<MIVEZOReflectionProbe>().roomID = 1;
			creator.transform.Find("Probes/probeKitchen").gameObject.AddComponent<MIVEZOReflectionProbe>().roomID = 0;
			ReflectionProbeCreator script = creator.AddComponent<ReflectionProbeCreator>();
			script.cubemapsLightsOff = new[] { new Cubemap(), new Cubemap() };
			script.cubemapsLightsOn = new[] { new Cubemap(), new Cubemap() };
			script.roomID = 1;
			creator.SetActive(true);
			Commands.Wait(Commands.FrameStep);
			script.createLightOnNow = true;
			Commands.Wait(2 * Commands.FrameStep);
			Assert.True(Game.Printed("LOD Manager is Active! Should be inactive while baking Lightprobes!!"));
			Assert.False(Game.Printed("generated!"));
			LODManager.instance.lodManagerActive = false;
			LODManager.instance.lodManagerInsideActive = false;
			script.createLightOnNow = true;
			Commands.Wait(2 * Commands.FrameStep);
			Assert.True(Game.Printed("ReflectionProbe for lights on for current Room generated!"));
			Assert.Equal(hall.position, camera.transform.position);
			Assert.False(camera.enabled);
		}
		finally
		{
			EngineHost.isEditor = false;
		}
	}

	[Fact]
	public void ReflectionProbesRenderOnRequestOnce()
	{
		Game.Start(GameGlobals.LevelMainScene);
		GameObject updater = Game.Place("UpdateReflectionProbes", Vector3.zero, "probe");
		updater.transform.Find("probe").gameObject.AddComponent<ReflectionProbe>();
		UpdateReflectionProbes script = updater.AddComponent<UpdateReflectionProbes>();
		script.reflectionProbes = new[] { updater.transform.Find("probe").gameObject };
		updater.SetActive(true);
		Assert.Same(script, GameGlobals.updateReflectionProbes);
		script.updateReflectionProbesNow = true;
		Commands.Wait(Commands.FrameStep);
		Assert.False(script.updateReflectionProbesNow);
	}

	[Fact]
	public void SkyboxCameraRendersFromTheMainCamerasPlace()
	{
		Game.Start(GameGlobals.LevelMainScene);
		GameObject sky = Game.Place("SkyboxCamera", new Vector3(0f, 100f, 0f));
		Camera camera = sky.AddComponent<Camera>();
		sky.AddComponent<RenderSkybox>().cubemap = new Cubemap();
		sky.SetActive(true);
		Commands.Wait(2 * Commands.FrameStep);
		Assert.Equal(GameGlobals.mainCameraTransform.position, sky.transform.position);
		Assert.False(camera.enabled);
	}

	[Fact]
	public void BillboardYawsTowardTheCamera()
	{
		Game.Play(0);
		GameObject billboard = Game.Place("billboard", ahead);
		billboard.transform.localEulerAngles = new Vector3(10f, 0f, 5f);
		billboard.AddComponent<RotateToCam>();
		billboard.SetActive(true);
		new GameObject("east").transform.position = new Vector3(20f, 1.6f, 0f);
		Commands.Run("look east");
		Commands.Wait(Commands.FrameStep);
		Assert.Equal(90f, billboard.transform.localEulerAngles.y, 0);
		Assert.Equal(10f, billboard.transform.localEulerAngles.x, 2);
		Assert.Equal(5f, billboard.transform.localEulerAngles.z, 2);
	}

	[Fact]
	public void LightTexturesCycleThroughBothMaterialsInTheirColours()
	{
		Game.Start(GameGlobals.LevelMainScene);
		GameObject lamp = WithRenderer(Game.Place("lamp", ahead), 2);
		TextureAnimatorSTDLights animator = lamp.AddComponent<TextureAnimatorSTDLights>();
		animator.textures = Textures(3);
		animator.speed = 2f;
		animator.color1 = new Color(1f, 0f, 0f);
		animator.color2 = new Color(0f, 0f, 1f);
		lamp.SetActive(true);
		Commands.Wait(1.2f);
		Material[] materials = lamp.GetComponent<Renderer>().materials;
		Assert.Equal("frame2", materials[0].GetTexture("_LightMap").name);
		Assert.Equal("frame2", materials[1].GetTexture("_LightMap").name);
		Assert.Equal(new Color(0f, 0f, 1f), materials[1].color);
		Commands.Wait(0.5f);
		Assert.Equal("frame0", materials[0].GetTexture("_LightMap").name);
	}

	[Fact]
	public void SelfIlluminationCyclesItsTextures()
	{
		Game.Start(GameGlobals.LevelMainScene);
		GameObject sign = Game.Place("sign", ahead);
		TextureAnimatorSelfIllum animator = sign.AddComponent<TextureAnimatorSelfIllum>();
		animator.material = new Material();
		animator.textures = Textures(4);
		animator.speed = 3f;
		sign.SetActive(true);
		Commands.Wait(1.2f);
		Assert.Equal("frame3", animator.material.GetTexture("_Illum").name);
		Commands.Wait(0.2f);
		Assert.Equal("frame0", animator.material.GetTexture("_Illum").name);
	}

	[Fact]
	public void SpriteSheetLoopsFramesOnItsMaterial()
	{
		Game.Start(GameGlobals.LevelMainScene);
		GameObject fire = WithRenderer(Game.Place("fire", ahead), 2);
		TextureOffsetAnimator animator = fire.AddComponent<TextureOffsetAnimator>();
		animator.xFrames = animator.yFrames = 2;
		animator.totalFrames = 4;
		animator.speed = 4f;
		animator.matIndex = 1;
		fire.SetActive(true);
		Commands.Wait(0.6f);
		Material material = fire.GetComponent<Renderer>().materials[1];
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
		Game.Start(GameGlobals.LevelMainScene);
		GameObject hit = WithRenderer(Game.Place("hit", ahead));
		TextureOffsetAnimatorBump animator = hit.AddComponent<TextureOffsetAnimatorBump>();
		animator.xFrames = animator.yFrames = 2;
		animator.totalFrames = 4;
		animator.speed = 4f;
		animator.loop = false;
		hit.SetActive(true);
		Commands.Wait(0.3f);
		Assert.Equal(new Vector2(0.5f, 0.5f), hit.GetComponent<Renderer>().materials[0].mainTextureOffset);
		Assert.True(Game.WaitFor(() => hit == null, 1f));
	}

	[Fact]
	public void TreesGrowOnlyWhereTheMaskAllowsThem()
	{
		Game.Start(GameGlobals.LevelMainScene);
		// the mask runs from east to west: its second column is the east half
		Texture2D mask = new Texture2D(2, 1);
		mask.SetPixel(1, 0, new Color(0f, 0f, 0f, 1f));
		GameObject creator = Game.Place("TreeCreator", Vector3.zero);
		TreeCreator script = creator.AddComponent<TreeCreator>();
		script.plant_position_map = mask;
		script.treePrefabs = new[] { Resources.Load<GameObject>("pine") };
		script.terrain = new GameObject("Terrain").AddComponent<Terrain>();
		script.MAX_TREES = 5;
		creator.SetActive(true);
		Transform[] trees = GameObject.Find("Trees").transform.Cast<Transform>().ToArray();
		Assert.Equal(5, trees.Length);
		Assert.All(trees, t => Assert.InRange(t.position.x, 0f, 500f));
		Assert.All(trees, t => Assert.InRange(t.localScale.x, 1f, 2f));
		Assert.All(trees, t => Assert.Equal("pine", t.name));
		Commands.Wait(Commands.FrameStep);
		Assert.Null(creator.GetComponent<TreeCreator>());
	}

	[Fact]
	public void TerrainDetailFollowsTheObjectDetailOption()
	{
		Game.Start(GameGlobals.LevelMainScene);
		Settings.objectDetail = ObjectDetail.Medium;
		GameObject ground = Game.Place("Terrain", Vector3.zero);
		Terrain terrain = ground.AddComponent<Terrain>();
		ground.AddComponent<SetTerrainDetailLevel>();
		ground.SetActive(true);
		Commands.Wait(Commands.FrameStep);
		Assert.Equal(0.75f, terrain.detailObjectDensity);
		Assert.Equal(75f, terrain.detailObjectDistance);
		Settings.objectDetail = ObjectDetail.Low;
		Commands.Wait(Commands.FrameStep);
		Assert.Equal(0.5f, terrain.detailObjectDensity);
		Assert.Equal(50f, terrain.detailObjectDistance);
	}

	[Fact]
	public void PowerFailureRemovesItsLights()
	{
		Game.Start(GameGlobals.LevelMainScene);
		GameObject lamp = Game.Place("lamp", ahead);
		lamp.AddComponent<LightDisableOnPowerfail>();
		lamp.SetActive(true);
		Commands.Wait(Commands.FrameStep);
		Assert.True(lamp != null);
		GameGlobals.electricalLightEnabled = false;
		Commands.Wait(Commands.FrameStep);
		Assert.True(lamp == null);
	}

	[Fact]
	public void LightIntensityScalesWithTheUsersBrightness()
	{
		Game.Start(GameGlobals.LevelMainScene);
		GameObject lamp = Game.Place("lamp", ahead);
		Light light = lamp.AddComponent<Light>();
		light.intensity = 2f;
		lamp.AddComponent<SetLightIntesityByUser>();
		lamp.SetActive(true);
		Settings.brightness = 0.8f;
		Commands.Wait(Commands.FrameStep);
		Assert.Equal(2f / 2f + 2f * 0.8f, light.intensity, 3);
	}

	[Fact]
	public void FlasherPulsesInItsColourAndHidesWhileThePlayerIsUnderPressure()
	{
		Game.Start(GameGlobals.LevelMainScene);
		GameObject flasher = WithRenderer(Game.Place("flasher", ahead));
		flasher.AddComponent<ObjectFlasher>().flashColor = new Color(1f, 0f, 0f);
		flasher.SetActive(true);
		Commands.Wait(Commands.FrameStep);
		Renderer renderer = flasher.GetComponent<Renderer>();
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
	public void FireworkFlareFlashesWithItsBangThenGoes()
	{
		Game.Start(GameGlobals.LevelMainScene);
		GameGlobals.roomInfo.useStaticValues = true;
		GameObject flare = WithRenderer(Game.Place("flare", ahead, "light"));
		Light light = flare.transform.Find("light").gameObject.AddComponent<Light>();
		flare.AddComponent<FireworkExplosionFlare>();
		flare.SetActive(true);
		Commands.Wait(0.2f);
		Assert.True(Game.Printed("[sound] fireworkExplode"));
		Assert.InRange(light.intensity, 2.5f, 3.5f);
		Assert.True(flare.transform.localScale.x > 4f);
		Assert.True(Game.WaitFor(() => flare == null, 0.4f));
	}

	[Fact]
	public void SparkLightFlashesUpAndFadesEachTimeItIsEnabled()
	{
		Game.Start(GameGlobals.LevelMainScene);
		GameObject spark = Game.Place("spark", ahead);
		Light light = spark.AddComponent<Light>();
		spark.AddComponent<RiesenradFunkenLight>();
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
		Game.Start(GameGlobals.LevelMainScene);
		GameObject ride = Game.Place("scooter", new Vector3(12f, 0f, 0f), "funkenObjs/funken1", "funkenObjs/funken2", "activationPos", "deactivationPos");
		ride.transform.Find("deactivationPos").localPosition = new Vector3(0f, 0f, 40f);
		foreach (Transform funken in ride.transform.Find("funkenObjs"))
			funken.gameObject.AddComponent<ParticleSystem>();
		RiesenradScooterFunken script = ride.AddComponent<RiesenradScooterFunken>();
		script.minDelay = script.maxDelay = 0.1f;
		ride.SetActive(true);
		Commands.Wait(0.2f);
		Assert.Equal(2, script.mode);
		Assert.True(Game.Printed("[sound] electroshock"));
		Assert.Single(ride.transform.Find("funkenObjs").Cast<Transform>(), t => t.gameObject.activeSelf);
		GameGlobals.player.transform.position = new Vector3(12f, 0f, 38f);
		Commands.Wait(Commands.FrameStep);
		Assert.Equal(-1, script.mode);
	}

	[Fact]
	public void BackgroundHouseWindowsAreLitAsTheirRoomsAre()
	{
		Game.Start(GameGlobals.LevelMainScene);
		string[] children = { "fenster", "lightRoom1", "lightRoom2", "lightRoom3", "lightRoom4", "lightRoom5", "lightRoom6" };
		GameObject house = Game.Place("house", new Vector3(0f, 0f, 80f), children);
		WithRenderer(house.transform.Find("fenster").gameObject, 3);
		BgHousesLight script = house.AddComponent<BgHousesLight>();
		script.matLightsOn = new Material();
		script.matLightsOff = new Material();
		script.matIndexRoom1 = 0;
		script.matIndexRoom2 = 1;
		script.matIndexRoom3 = 2;
		script.isMenu = true;
		house.SetActive(true);
		Commands.Wait(Commands.FrameStep);
		Material[] windows = house.transform.Find("fenster").GetComponent<Renderer>().materials;
		Assert.Same(script.lightStatusRoom1 ? script.matLightsOn : script.matLightsOff, windows[0]);
		Assert.Same(script.lightStatusRoom2 ? script.matLightsOn : script.matLightsOff, windows[1]);
		Assert.Same(script.lightStatusRoom3 ? script.matLightsOn : script.matLightsOff, windows[2]);
		Assert.Equal(script.lightStatusRoom2, house.transform.Find("lightRoom2").gameObject.activeSelf);
		// in the game (not the menu) the lights are the shader's only
		GameObject other = Object.Instantiate(house);
		other.GetComponent<BgHousesLight>().isMenu = false;
		Commands.Wait(2 * Commands.FrameStep);
		Assert.Null(other.transform.Find("lightRoom1"));
	}

	[Fact]
	public void GearTurnsAroundZAtItsSpeed()
	{
		Game.Start(GameGlobals.LevelMainScene);
		GameObject gear = Game.Place("gear", ahead);
		gear.AddComponent<GearWorking>().speed = 30f;
		gear.SetActive(true);
		Commands.Wait(1f);
		Assert.Equal(-30f, Mathf.DeltaAngle(0f, gear.transform.localEulerAngles.z), 0);
	}

	[Fact]
	public void FanSpinsAroundYAtItsSpeed()
	{
		Game.Start(GameGlobals.LevelMainScene);
		GameObject fan = Game.Place("fan", ahead);
		fan.AddComponent<ObjectFan>().speed = 90f;
		fan.SetActive(true);
		Commands.Wait(1f);
		Assert.Equal(90f, fan.transform.localEulerAngles.y, 0);
	}

	[Fact]
	public void GateSwingsWithinItsAngles()
	{
		Game.Start(GameGlobals.LevelMainScene);
		GameObject gate = Game.Place("gate", ahead);
		MovingGate script = gate.AddComponent<MovingGate>();
		script.minAngle = 10f;
		script.maxAngle = 50f;
		gate.SetActive(true);
		Commands.Wait(Commands.FrameStep);
		float min = 360f, max = 0f;
		Game.WaitFor(() =>
		{
			min = Mathf.Min(min, gate.transform.localEulerAngles.y);
			max = Mathf.Max(max, gate.transform.localEulerAngles.y);
			return false;
		}, 6f);
		Assert.InRange(min, 10f, 30f);
		Assert.InRange(max, 30f, 50f);
	}

	[Fact]
	public void TrailerClownWalksItsLineAtItsAnimationSpeedThenLeaves()
	{
		Game.Start(GameGlobals.LevelMainScene);
		GameObject clown = Game.Place("clown", new Vector3(0f, 0f, 10f));
		clown.AddComponent<Animation>();
		TrailerClownMove move = clown.AddComponent<TrailerClownMove>();
		move.moveX = 2f;
		move.moveTime = 1f;
		clown.SetActive(true);
		Commands.Wait(0.5f);
		Assert.Equal(1f, clown.transform.position.x, 3);
		Assert.Equal(0.5f, clown.GetComponent<Animation>()["mixamo.com"].speed);
		Assert.True(Game.WaitFor(() => !clown.activeSelf, 0.7f));
	}

	[Fact]
	public void ClownAnimationPlaysAtItsSetSpeed()
	{
		Game.Start(GameGlobals.LevelMainScene);
		GameObject clown = Game.Place("clown", ahead);
		clown.AddComponent<Animation>();
		clown.AddComponent<SetClownAnimSpeed>().speed = 1.5f;
		clown.SetActive(true);
		Assert.Equal(1.5f, clown.GetComponent<Animation>()["mixamo.com"].speed);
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
		Game.Start(GameGlobals.LevelMainScene);
		EngineHost.isEditor = true;
		try
		{
			GameObject parent = new GameObject("shelf");
			parent.transform.position = new Vector3(10f, 0f, 0f);
			GameObject box = WithRenderer(Scenes.Make("box", parent.transform));
			box.transform.localPosition = new Vector3(1f, 0f, 0f);
			box.transform.localScale = new Vector3(2f, 4f, 6f);
			EditorUtil.CalcOBB(box, out Vector3 center, out Vector3 extents);
			Assert.Equal(Vector3.zero, center);
			Assert.Equal(new Vector3(1f, 2f, 3f), extents);
			Assert.Same(parent.transform, box.transform.parent);
			Assert.Equal(new Vector3(1f, 0f, 0f), box.transform.localPosition);
		}
		finally
		{
			EngineHost.isEditor = false;
		}
	}

	[Fact]
	public void ScreenshotIsSavedOnPOnlyInTheEditor()
	{
		Game.Start(GameGlobals.LevelMainScene);
		string folder = Path.Combine(Application.dataPath, "Screenshots");
		Directory.CreateDirectory(folder);
		foreach (string file in Directory.GetFiles(folder))
			File.Delete(file);
		GameObject cam = new GameObject("ScreenshotCamera");
		cam.AddComponent<Camera>();
		Screenshot shot = cam.AddComponent<Screenshot>();
		shot.m_width = 8;
		shot.m_height = 4;
		Commands.Run("press P");
		Assert.Empty(Directory.GetFiles(folder));
		EngineHost.isEditor = true;
		try
		{
			Commands.Run("press P");
			string[] files = Directory.GetFiles(folder);
			Assert.Single(files);
			Assert.True(Game.Printed("Saved screenshot to: " + files[0]));
			Assert.StartsWith("screen_8x4_", Path.GetFileName(files[0]));
			Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(files[0]).Take(4).ToArray());
			File.Delete(files[0]);
		}
		finally
		{
			EngineHost.isEditor = false;
		}
	}

	[Fact]
	public void AVolumeMovingWithThePlayerKeepsItsHeight()
	{
		Game.Play(0);
		GameObject rain = Game.Place("RainVolume", new Vector3(0f, 5f, 0f));
		rain.AddComponent<MoveWithPlayer>();
		rain.SetActive(true);
		Commands.Run("hold D 1");
		Commands.Wait(Commands.FrameStep);
		Vector3 player = GameGlobals.player.transform.position;
		Assert.Equal(new Vector3(player.x, 5f, player.z), rain.transform.position);
	}
}
