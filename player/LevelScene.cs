// The main scene: the level and rendering helpers, none of them usable, each where its code expects it and away from
// the hall and the kitchen: the reflections and the editor's tools, the land round the house (terrain, trees, a far
// farmstead, the neighbours' houses, the street lamps), the fair south of the garden, animated lights and moving parts.
using UnityEngine;

public static partial class Scenes
{
	static void BuildLevelHelpers()
	{
		// the reflections: a cubemap per room, lights off and on, cross-faded to the player's room
		ReflectionProbeController probes = Make("ReflectionProbeController").AddComponent<ReflectionProbeController>();
		probes.cubemapsLightOff = Cubemaps(grounds.Length);
		probes.cubemapsLightOn = Cubemaps(grounds.Length);

		// the editor's tool that bakes them: a camera and a probe in the middle of each room
		GameObject creator = Make("ReflectionProbeCreator");
		Make("ReflectionCamera", creator.transform).AddComponent<Camera>();
		for (int room = 0; room < grounds.Length; room++)
		{
			GameObject probe = Make("Probes/probe_" + room.ToString("00"), creator.transform);
			probe.transform.position = RoomCentre(room) + Vector3.up * 1.5f;
			probe.AddComponent<MIVEZOReflectionProbe>().roomID = room;
		}
		ReflectionProbeCreator bake = creator.AddComponent<ReflectionProbeCreator>();
		bake.cubemapsLightsOff = Cubemaps(grounds.Length);
		bake.cubemapsLightsOn = Cubemaps(grounds.Length);
		bake.roomID = 1;

		// the real-time probes of the hall and the kitchen, rendered at the start and on request
		GameObject updater = Make("UpdateReflectionProbes");
		Make("reflectionProbes/probeHalle", updater.transform).AddComponent<ReflectionProbe>().transform.position = RoomCentre(1) + Vector3.up * 1.5f;
		Make("reflectionProbes/probeKueche", updater.transform).AddComponent<ReflectionProbe>().transform.position = RoomCentre(3) + Vector3.up * 1.5f;
		Inspect(updater.AddComponent<UpdateReflectionProbes>());

		// the sky's reflection cubemap, rendered from the main camera's place
		GameObject sky = Make("SkyboxCamera");
		sky.transform.position = new Vector3(0f, 100f, 0f);
		sky.AddComponent<Camera>();
		sky.AddComponent<RenderSkybox>().cubemap = new Cubemap();

		// the editor's screenshot key (P) on the main camera
		GameObject.Find("MainCamera").AddComponent<Screenshot>();

		// the ground, its grass as dense as the object detail option; trees on it all round, none within 100 m of the
		// house (the mask runs from east to west and from north to south, 100 m a pixel)
		GameObject terrain = Make("Terrain");
		Terrain ground = terrain.AddComponent<Terrain>();
		terrain.AddComponent<SetTerrainDetailLevel>();
		Texture2D mask = new Texture2D(10, 10);
		for (int x = 0; x < 10; x++)
			for (int y = 0; y < 10; y++)
				mask.SetPixel(x, y, new Color(0f, 0f, 0f, (x == 5 || x == 6) && (y == 5 || y == 6) ? 0f : 1f));
		TreeCreator trees = Make("TreeCreator").AddComponent<TreeCreator>();
		trees.plant_position_map = mask;
		trees.treePrefabs = new[] { Resources.Load<GameObject>("tanne"), Resources.Load<GameObject>("birke") };
		trees.terrain = ground;

		// a farmstead far to the north: its barn handed to the LOD manager, its yard lamp culled by itself
		GameObject hof = Place("FernerHof", new Vector3(0f, 0f, 1200f), "scheune:renderer hoflampe:renderer");
		hof.transform.Find("scheune").localPosition = new Vector3(0f, 4f, 0f);
		hof.transform.Find("scheune").localScale = new Vector3(20f, 8f, 12f);
		hof.transform.Find("hoflampe").gameObject.AddComponent<LODDynamics>();
		hof.AddComponent<LODInside>();

		// the neighbours' houses across the street, their windows lit by the shader alone
		BuildBgHouses().transform.position = new Vector3(0f, 0f, 150f);
		GameObject streetLamp = Make("Strassenlaterne");
		streetLamp.transform.position = new Vector3(0f, 4f, 35f);
		streetLamp.AddComponent<Light>().intensity = 2f;
		streetLamp.AddComponent<SetLightIntesityByUser>();
		// the garden lamp on the house's power
		GameObject gardenLamp = Make("Gartenlaterne");
		gardenLamp.transform.position = new Vector3(-45f, 2f, -10f);
		gardenLamp.AddComponent<Light>();
		gardenLamp.AddComponent<LightDisableOnPowerfail>();
		GameObject gate = Make("Gartentor");
		gate.transform.position = new Vector3(5f, 0f, -32f);
		MovingGate swing = gate.AddComponent<MovingGate>();
		swing.minAngle = 10f;
		swing.maxAngle = 50f;
		// the rain and fog above the player
		GameObject rain = Make("Regenvolumen");
		rain.transform.position = new Vector3(0f, 15f, 0f);
		rain.AddComponent<MoveWithPlayer>();
		GameObject moon = Make("Mond");
		moon.transform.position = new Vector3(400f, 120f, 0f);
		moon.transform.localEulerAngles = new Vector3(10f, 0f, 5f);
		moon.AddComponent<RotateToCam>();
		// a fire barrel in the garden, smoke above it
		GameObject fire = Make("Feuertonne");
		fire.transform.position = new Vector3(-45f, 1f, 5f);
		fire.AddComponent<MeshRenderer>().materials = NewMaterials(2);
		TextureOffsetAnimator flames = fire.AddComponent<TextureOffsetAnimator>();
		flames.xFrames = flames.yFrames = 2;
		flames.totalFrames = 4;
		flames.speed = 4f;
		flames.matIndex = 1;
		GameObject smoke = Make("Rauchschwade");
		smoke.transform.position = new Vector3(-45f, 3f, 5f);
		smoke.AddComponent<MeshRenderer>().materials = NewMaterials(1);
		TextureOffsetAnimatorBump wisp = smoke.AddComponent<TextureOffsetAnimatorBump>();
		wisp.xFrames = wisp.yFrames = 2;
		wisp.totalFrames = 4;
		wisp.speed = 4f;

		// the fair: the Ferris wheel, drawn only while its hub is near the camera; the bumper cars, sparks flying (each
		// with its flash) while the player walks past them, until he reaches the end of the way
		GameObject wheel = Place("Riesenrad", new Vector3(-20f, 0f, -90f), ":renderer nabe");
		wheel.transform.Find("nabe").localPosition = new Vector3(0f, 20f, 0f);
		LODByPosition lod = wheel.AddComponent<LODByPosition>();
		lod.refTransform = wheel.transform.Find("nabe");
		lod.dist_far = 150f;
		GameObject scooter = Place("Autoscooter", new Vector3(10f, 0f, -70f), "funkenObjs/funken1/licht:light funkenObjs/funken2/licht:light activationPos deactivationPos");
		scooter.transform.Find("deactivationPos").localPosition = new Vector3(0f, 0f, -40f);
		foreach (Transform funken in scooter.transform.Find("funkenObjs"))
		{
			funken.gameObject.AddComponent<ParticleSystem>();
			funken.Find("licht").gameObject.AddComponent<RiesenradFunkenLight>();
		}
		scooter.AddComponent<RiesenradScooterFunken>();
		GameObject flasher = Make("Blinklicht");
		flasher.transform.position = new Vector3(10f, 3f, -64f);
		flasher.AddComponent<MeshRenderer>().materials = NewMaterials(1);
		flasher.AddComponent<ObjectFlasher>().flashColor = new Color(1f, 0f, 0f);
		GameObject lights = Make("Kirmeslichter");
		lights.transform.position = new Vector3(-20f, 5f, -80f);
		lights.AddComponent<MeshRenderer>().materials = NewMaterials(2);
		TextureAnimatorSTDLights chase = lights.AddComponent<TextureAnimatorSTDLights>();
		chase.textures = Frames("kirmeslicht", 3);
		chase.speed = 2f;
		chase.color1 = new Color(1f, 0f, 0f);
		chase.color2 = new Color(0f, 0f, 1f);
		GameObject sign = Make("Leuchtschild");
		sign.transform.position = new Vector3(10f, 4f, -60f);
		TextureAnimatorSelfIllum glow = sign.AddComponent<TextureAnimatorSelfIllum>();
		glow.material = new Material();
		glow.textures = Frames("leuchtschild", 4);
		glow.speed = 3f;
		GameObject clown = Make("Jahrmarktclown");
		clown.transform.position = new Vector3(0f, 0f, -60f);
		clown.AddComponent<Animation>();
		clown.AddComponent<SetClownAnimSpeed>().speed = 1.5f;
		// the trailer's clown, walking along the fair for two minutes
		GameObject walker = Make("TrailerClown");
		walker.transform.position = new Vector3(-30f, 0f, -65f);
		walker.AddComponent<Animation>();
		TrailerClownMove move = walker.AddComponent<TrailerClownMove>();
		move.moveX = 1f;
		move.moveTime = 120f;

		// a gear in the cellar, a fan under the bedroom's ceiling
		GameObject gear = Make("Zahnrad");
		gear.transform.position = RoomCentre(11) + Vector3.up;
		gear.AddComponent<GearWorking>().speed = 30f;
		GameObject fan = Make("Ventilator");
		fan.transform.position = RoomCentre(RoomInfo.Room.SCHLAFZIMMER) + Vector3.up * 2.5f;
		fan.AddComponent<ObjectFan>().speed = 90f;
	}

	// houses in the background, their six windows lit and unlit at random (isMenu: with real lights)
	static BgHousesLight BuildBgHouses()
	{
		GameObject houses = Make("BgHouses");
		Make("fenster", houses.transform).AddComponent<MeshRenderer>().materials = NewMaterials(7);
		for (int i = 1; i <= 6; i++)
			Make("lightRoom" + i, houses.transform).AddComponent<Light>();
		BgHousesLight housesLight = houses.AddComponent<BgHousesLight>();
		housesLight.matLightsOff = new Material();
		housesLight.matLightsOn = new Material();
		housesLight.matIndexRoom1 = 1;
		housesLight.matIndexRoom2 = 2;
		housesLight.matIndexRoom3 = 3;
		housesLight.matIndexRoom4 = 4;
		housesLight.matIndexRoom5 = 5;
		housesLight.matIndexRoom6 = 6;
		return housesLight;
	}

	static Cubemap[] Cubemaps(int count)
	{
		Cubemap[] cubemaps = new Cubemap[count];
		for (int i = 0; i < count; i++)
			cubemaps[i] = new Cubemap();
		return cubemaps;
	}

	// an animation's textures, named name_0, name_1, ...
	static Texture[] Frames(string name, int count)
	{
		Texture[] frames = new Texture[count];
		for (int i = 0; i < count; i++)
			frames[i] = new Texture2D(1, 1) { name = name + "_" + i };
		return frames;
	}
}
