// The start's main scene: the house's systems as MainGame.Awake and the scripts it starts find them (camera, player,
// HUD, pause menu, inventory, weather, the four music devices, the flashlight and a battery), without the level.
using HighlightingSystem;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public static partial class Scenes
{
	public static void BuildMainScene()
	{
		BuildAudio();
		Make("Steamworks").AddComponent<Steamworks>();
		GameObject[] atOrigin = EngineHost.SceneRoots();

		GameObject main = Make("Main");
		MainGame mainGame = main.AddComponent<MainGame>();
		BuildRoomInfo(main);

		BuildMainCamera();
		BuildPlayer();
		BuildHud();
		BuildPauseMenu();
		BuildInventory();
		Make("SceneObjectDeactivateIfPause");
		BuildWeather();
		Make("LODManager").AddComponent<LODManager>();

		mainGame.objectC64 = BuildC64(new Vector3(8f, 1f, 8f));
		mainGame.objectAtari2600 = BuildAtari2600(new Vector3(6f, 1f, 8f));
		mainGame.objectRadio = BuildRadio(new Vector3(-4f, 1f, 8f));
		mainGame.objectTapedeck = BuildTapedeck(new Vector3(-2f, 1f, 8f));

		// the pickups of chapter 1, within reach to the player's front and right
		BuildPickup("Flashlight", new Vector3(2f, 1f, 1.2f), 0).AddComponent<ObjectFlashlight>();
		BuildPickup("Battery", new Vector3(3.2f, 1f, 0.6f), 1).AddComponent<ObjectBattery>();
		// behind them, by the fireplace: a matchbox, and what chapters 19 and 20 burn (their note shows it, each is gone
		// outside its chapter)
		BuildPickup("FireplaceMatchbox", new Vector3(3.3f, 1f, -0.4f), 2).AddComponent<ObjectMatchbox>();
		BuildPickup("Kreisel", new Vector3(2.4f, 1f, -1.3f), 3).AddComponent<ObjectKreisel>().chapterToAppear = ObjectKreisel.FirstAppearanceInChapter.Chapter19;
		BuildPickup("Spieluhr", new Vector3(2.4f, 1f, -1.3f), 4).AddComponent<ObjectSpieluhr>().chapterToAppear = ObjectSpieluhr.FirstAppearanceInChapter.Chapter20;

		BuildKitchen();
		BuildHouse();
		ConnectRooms();
		BuildAppliances();
		BuildItems();
		BuildChapters();
		BuildLevelScares();
		BuildLevelHelpers();
		// the house as a whole where the level's fixed places expect it (ShockLeichensaecke's lies in the dining room);
		// the audio stays at the origin, from where it plays sounds at world positions
		foreach (GameObject root in EngineHost.SceneRoots())
			if (System.Array.IndexOf(atOrigin, root) < 0)
				root.transform.position += houseOffset;
	}

	// where the ground plan's middle stands in the level
	public static readonly Vector3 houseOffset = new Vector3(-55f, 0f, 5f);

	// the kitchen's cooker, microwave and fridge door, beyond reach of the kitchen's middle (-2, 0, 0); ShockHamster
	// hides the hamster on the oven's tray or in the fridge
	static void BuildKitchen()
	{
		GameObject herd = Make("Herd");
		herd.transform.position = new Vector3(-2f, 1.2f, 3f);
		string[] switches = { "backofen", "herdplatte1", "herdplatte2", "herdplatte3", "herdplatte4" };
		for (int i = 0; i < switches.Length; i++)
		{
			Build(herd, switches[i] + "_lampe_an " + switches[i] + "_lampe_aus schalter_" + switches[i] + ":highlight");
			herd.transform.Find("schalter_" + switches[i]).localPosition = new Vector3(-0.6f + 0.3f * i, 0.3f, 0f);
		}
		Build(herd, ":audio pizza_unfertig pizza_fertig pizza_verbrannt backofenLicht backofen_tuere/griff_backofen:highlight+box backblech:highlight+box backblech/hamsterPos");
		herd.transform.Find("backblech").localPosition = new Vector3(0f, -0.3f, 0f);
		herd.AddComponent<ObjectHerd>();

		GameObject microwave = Make("Mikrowelle");
		microwave.transform.position = new Vector3(-3.5f, 1.2f, 3f);
		Build(microwave, "tuere:highlight+box eggPos hamsterExploded");
		microwave.transform.Find("eggPos").localPosition = new Vector3(0.6f, 0f, 0.3f);
		microwave.AddComponent<ObjectMikrowelle>();

		GameObject fridge = Make("Kuehlschrank");
		fridge.transform.position = new Vector3(-5f, 1.6f, 3f);
		Build(fridge, "kuehlschrank_tuere_oben/griff:highlight+box hamsterPos");
		fridge.transform.Find("hamsterPos").localPosition = new Vector3(0f, -0.3f, 0.3f);
		fridge.transform.Find("kuehlschrank_tuere_oben").gameObject.AddComponent<ObjectFridgeDoor>().Highlight_Object_Name = "griff";
	}

	// the house's ground plan, one stage of 10 m cells from the north-west corner (x -40, z 30) eastwards and
	// southwards: the kitchen (3) and the hall (1, where the player starts) in the middle, the other rooms around
	// them, outside (0) all round
	static readonly int[,] groundPlan =
	{
		{ 0, 0, 0, 0, 0, 0, 0, 0 },
		{ 0, 15, 16, 2, 4, 5, 17, 0 },
		{ 0, 13, 12, 3, 1, 7, 9, 0 },
		{ 0, 14, 6, 3, 1, 8, 10, 0 },
		{ 0, 11, 18, 0, 0, 0, 0, 0 },
		{ 0, 0, 0, 0, 0, 0, 0, 0 },
	};

	// each room's floor, by room number
	static readonly RoomInfo.GROUNDTYPE[] grounds =
	{
		RoomInfo.GROUNDTYPE.GRASS, RoomInfo.GROUNDTYPE.WOOD, RoomInfo.GROUNDTYPE.WOOD, RoomInfo.GROUNDTYPE.TILE,
		RoomInfo.GROUNDTYPE.CARPET_MEDIUM, RoomInfo.GROUNDTYPE.CARPET_THIN, RoomInfo.GROUNDTYPE.TILE, RoomInfo.GROUNDTYPE.WOOD,
		RoomInfo.GROUNDTYPE.WOOD, RoomInfo.GROUNDTYPE.CARPET_WOOD, RoomInfo.GROUNDTYPE.WOOD, RoomInfo.GROUNDTYPE.CONCRETE,
		RoomInfo.GROUNDTYPE.WOOD_HOLLOW, RoomInfo.GROUNDTYPE.CONCRETE, RoomInfo.GROUNDTYPE.CARPET_THIN, RoomInfo.GROUNDTYPE.CARPET_MEDIUM,
		RoomInfo.GROUNDTYPE.WOOD, RoomInfo.GROUNDTYPE.TILE, RoomInfo.GROUNDTYPE.WOOD,
	};

	// the middle of a room's first cell on the ground plan, at floor height
	public static Vector3 RoomCentre(int room)
	{
		for (int row = 0; row < groundPlan.GetLength(0); row++)
			for (int column = 0; column < groundPlan.GetLength(1); column++)
				if (groundPlan[row, column] == room)
					return new Vector3(-35f + 10f * column, 0f, 25f - 10f * row);
		return Vector3.zero;
	}

	// the ground plan as the level's maps hold it: 2.5 m a pixel, running from east (x = 0) to west and from south
	// (y = height, which wraps to 0) to north, room and ground type in the alpha channel
	static void BuildRoomInfo(GameObject main)
	{
		RoomInfo roomInfo = main.AddComponent<RoomInfo>();
		roomInfo.xMin = -40f + houseOffset.x;
		roomInfo.xMax = 40f + houseOffset.x;
		roomInfo.zMin = -30f + houseOffset.z;
		roomInfo.zMax = 30f + houseOffset.z;
		roomInfo.yStartMaps = new[] { -1f };
		roomInfo.StageRoomBaseID = new[] { 0 };
		Texture2D rooms = new Texture2D(32, 24);
		Texture2D ground = new Texture2D(32, 24);
		for (int x = 0; x < 32; x++)
			for (int y = 0; y < 24; y++)
			{
				int room = groundPlan[(y + 23) % 24 / 4, 7 - x / 4];
				rooms.SetPixel(x, y, new Color(0f, 0f, 0f, room * roomInfo.roomFactor / 256f));
				ground.SetPixel(x, y, new Color(0f, 0f, 0f, (int)grounds[room] * 16 / 256f));
			}
		roomInfo.roomIdMaps = new[] { rooms };
		roomInfo.undergroundMaps = new[] { ground };
		// each room is seen from inside it
		for (int room = 0; room < grounds.Length; room++)
			typeof(RoomInfo).GetField("roomlist_" + room.ToString("00")).SetValue(roomInfo, new[] { room });
	}

	static void BuildMainCamera()
	{
		GameObject cam = Make("MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<HighlightingEffect>();
		cam.AddComponent<CameraTargeting>();
		cam.AddComponent<CameraFreeflight>();
		cam.AddComponent<CameraInside>();
		cam.AddComponent<LensDirtiness>();
		cam.AddComponent<MotionBlur>();
		cam.AddComponent<CameraFilterPack_Distortion_Dissipation>();
		cam.AddComponent<CameraFilterPack_Film_Grain>();
		cam.AddComponent<CameraFilterPack_TV_ARCADE>();
		cam.AddComponent<CameraFilterPack_Real_VHS>();
		Make("Null/Flashlight", cam.transform).AddComponent<Light>();
		Make("playerAmbientLight", cam.transform).AddComponent<Light>().intensity = 0.5f;
	}

	static void BuildPlayer()
	{
		GameObject player = Make("Player");
		player.transform.position = new Vector3(2f, 0f, 0f);
		player.AddComponent<CharacterController>();
		player.AddComponent<CharacterMotor>();
		player.AddComponent<FPSInputController>();
		player.AddComponent<WhereIsObjectToPlayer>();
		player.AddComponent<Footsteps>();
		player.AddComponent<ScareDetection>();
		player.AddComponent<MouseLook>().axes = MouseLook.RotationAxes.MouseX;
		string[] refs = { "refLeft", "refRight", "refFront", "refBack", "refBackLeft", "refBackRight", "refFrontLeft", "refFrontRight" };
		Vector3[] places = { new Vector3(-1f, 0f, 0f), Vector3.right, Vector3.forward, new Vector3(0f, 0f, -1f), new Vector3(-1f, 0f, -1f), new Vector3(1f, 0f, -1f), new Vector3(-1f, 0f, 1f), new Vector3(1f, 0f, 1f) };
		for (int i = 0; i < refs.Length; i++)
			Make(refs[i], player.transform).transform.localPosition = places[i];
		GameObject camPos = Make("camPos", player.transform);
		camPos.transform.localPosition = new Vector3(0f, 1.6f, 0f);
		camPos.AddComponent<FirstPersonCamSet>();
		camPos.AddComponent<MouseLook>().axes = MouseLook.RotationAxes.MouseY;
		// the player's own body, Sarah, whose clips follow what the player does
		Make("sarah", player.transform).AddComponent<Animation>();
		player.AddComponent<SarahController>();
	}

	static void BuildHud()
	{
		GameObject ui = Make("UIRoot");
		foreach (string texture in new[] { "AnchorHealth/bar", "ChapterEndScreen/plane", "ChapterEndScreen/zeigerMinute", "ChapterEndScreen/zeigerStunde",
			"LoadingScreen/plane", "LoadingScreenSpider/plane", "ScreenFader/fadeplane", "ScreenFlash/fadeplane", "AnchorInventoryIcon/icon", "AnchorLock/lock" })
			Make(texture, ui.transform).AddComponent<UITexture>();
		foreach (string item in new[] { "itemBatteries", "itemFlashlight", "itemPaper", "itemKey", "itemMatches", "itemCandles" })
			Make("AnchorPickups/" + item, ui.transform).AddComponent<UITexture>();
		for (int i = 1; i <= 5; i++)
		{
			Make("AnchorBattery/battery_0" + i, ui.transform);
			Make("AnchorBattery/flashlight_0" + i + "_on", ui.transform);
			Make("AnchorBattery/flashlight_0" + i + "_off", ui.transform);
			Make("AnchorKeys/key_0" + i, ui.transform);
			Make("AnchorCandles/candle_0" + i, ui.transform);
		}
		for (int i = 1; i <= 10; i++)
			Make("AnchorMatches/matches_" + i.ToString("00"), ui.transform);
		Make("AnchorQuesttext/questText", ui.transform).AddComponent<UILabel>();
		Make("AnchorQuestHeadline/questHeadline", ui.transform).AddComponent<UILabel>();
		Make("EroticScare", ui.transform);
		HudDisplay hud = ui.AddComponent<HudDisplay>();
		hud.fakeLoadingMovieTexture = Resources.Load<MovieTexture>("loading_spider");
		hud.eroticScareMovie = Resources.Load<MovieTexture>("erotic_scare");
		hud.healthBarColors = new[] { new Color(1f, 0f, 0f), new Color(1f, 0.5f, 0f), new Color(1f, 1f, 0f), new Color(0f, 1f, 0f) };
	}

	static void BuildPauseMenu()
	{
		GameObject pause = Make("UIRootPause");
		GameObject pauseDialog = Make("AnchorCenter/PanelPauseDialog", pause.transform);
		pauseDialog.AddComponent<UIPanel>();
		pauseDialog.AddComponent<PauseDialog>();
		GameObject options = Make("AnchorCenter/PanelOptionsDialog", pause.transform);
		options.SetActive(false);
		options.AddComponent<UIPanel>();
		OptionsWidgets(options);
		pause.AddComponent<IngameMenu>();
	}

	static void BuildInventory()
	{
		GameObject inventory = Make("InventoryController");
		GameObject axis = Make("inventoryCamera/center/axis", inventory.transform);
		for (int i = 0; i <= 10; i++)
			Make("obj_pos_" + i.ToString("00"), axis.transform).transform.localPosition = new Vector3((i - 5) * 0.2f, 0f, 0f);
		InventoryController controller = inventory.AddComponent<InventoryController>();
		int icons = (int)InventoryController.InventoryIcon.NONE;
		controller.inventoryIconTexture = new Texture2D[icons];
		controller.inventoryObject = new GameObject[icons];
		for (int i = 0; i < icons; i++)
		{
			string name = ((InventoryController.InventoryIcon)i).ToString();
			controller.inventoryIconTexture[i] = new Texture2D(1, 1);
			controller.inventoryIconTexture[i].name = "icon_" + name;
			controller.inventoryObject[i] = Resources.Load<GameObject>("inventory_" + name);
		}
	}

	// what WeatherController finds: a placeholder sound in each of its sound groups, the lightnings with their flash, the rain
	static void BuildWeather()
	{
		GameObject weather = Make("WeatherController");
		foreach (string group in new[] { "rainSounds", "thunderstormSoundNear", "thunderstormSoundMed", "thunderstormSoundFar", "softWind" })
		{
			MIVEZOAudioSource sound = Make(group + "/" + group, weather.transform).AddComponent<MIVEZOAudioSource>();
			sound.soundFile = Resources.Load<AudioClip>(group);
			sound.loopSound = true;
			sound.bus = MasterAudio.BUSNAME.WEATHER;
		}
		for (int i = 1; i <= 4; i++)
			Make("lightning_0" + i, weather.transform).AddComponent<Lightning>().gameObject.SetActive(false);
		Make("rain_particles", weather.transform).AddComponent<ParticleSystem>();
		Make("RainSlideTexGen", weather.transform).AddComponent<RainSlideTexGen>();
		Make("WindZone", weather.transform).AddComponent<WindZoneController>();
		weather.AddComponent<WeatherController>();
	}

	// the C64 with its floppy drive beside it (apart enough to be looked at alone), the 14 demo diskettes in the house
	// and their prefabs that the drive takes from the inventory
	static C64 BuildC64(Vector3 position)
	{
		GameObject c64 = Make("C64");
		c64.transform.position = position;
		c64.AddComponent<HighlightableObject>();
		c64.AddComponent<MIVEZOAudioSource>();
		c64.AddComponent<MeshRenderer>().materials = NewMaterials(2);
		GameObject floppy = Make("floppyDrive", c64.transform);
		floppy.transform.localPosition = new Vector3(0.4f, 0f, 0f);
		floppy.AddComponent<HighlightableObject>();
		floppy.AddComponent<BoxCollider>();
		floppy.AddComponent<MeshRenderer>().materials = NewMaterials(3);
		Make("monitor", c64.transform).AddComponent<MeshRenderer>().materials = NewMaterials(3);
		Make("diskPos", c64.transform).transform.localPosition = floppy.transform.localPosition;
		Make("floppySwitch", c64.transform);
		C64 script = c64.AddComponent<C64>();
		script.monitorScreenOff = new Material();
		script.monitorScreenOn = new Material();
		script.monitorLedOff = new Material();
		script.monitorLedOn = new Material();
		int disks = (int)C64.Diskette.C64Disk14Outbreak;
		script.demoSoundtracks = new AudioClip[disks];
		script.demoVideos = new MovieTexture[disks];
		script.itemDiskette = new GameObject[disks];
		for (int i = 0; i < disks; i++)
		{
			string name = ((C64.Diskette)(i + 1)).ToString();
			script.demoSoundtracks[i] = Resources.Load<AudioClip>("demo_" + name);
			script.demoVideos[i] = Resources.Load<MovieTexture>("demo_" + name);
			script.itemDiskette[i] = Resources.Load<GameObject>("item_" + name);
			DeviceItem<C64_Diskette>(script.itemDiskette[i], 10 + i).diskette = (C64_Diskette.Diskette)i;
			GameObject disk = Make("item_" + name);
			disk.transform.position = new Vector3(1f + 0.5f * i, 1f, 9.5f);
			DeviceItem<C64_Diskette>(disk, 10 + i).diskette = (C64_Diskette.Diskette)i;
		}
		return script;
	}

	// the console with its TV and the cartridge slot beside it; AtariGames (made after the console, which switches them
	// off in its Awake) holds the digits the games copy for their score and the three games; the cartridges lie in the
	// house, their prefabs go into the slot; Nightfall's safe key waits hidden beside the console
	static Atari2600 BuildAtari2600(Vector3 position)
	{
		GameObject atari = Make("Atari2600");
		atari.transform.position = position;
		atari.AddComponent<HighlightableObject>();
		atari.AddComponent<BoxCollider>();
		Make("cardridgePos", atari.transform).transform.localPosition = new Vector3(0.3f, 0.1f, 0f);
		Atari2600 script = atari.AddComponent<Atari2600>();
		script.tv = Make("tv", atari.transform);
		script.tv.AddComponent<MeshRenderer>();
		script.materialTVOff = new Material();
		script.materialTVOn = new Material();
		string[] names = { "item_00_atari_cardridge_01_nightfall", "item_00_atari_cardridge_02_fragman", "item_00_atari_cardridge_03_pheenyx" };
		GameObject[] prefabs = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			prefabs[i] = Resources.Load<GameObject>(names[i]);
			DeviceItem<Atari2600_Cardridge>(prefabs[i], 30 + i).cardridge = (Atari2600_Cardridge.AtariCardridge)i;
			GameObject cartridge = Make(names[i]);
			cartridge.transform.position = new Vector3(3f + 0.5f * i, 1f, 6f);
			DeviceItem<Atari2600_Cardridge>(cartridge, 30 + i).cardridge = (Atari2600_Cardridge.AtariCardridge)i;
		}
		script.itemCardridge01Nightfall = prefabs[0];
		script.itemCardridge02Fragman = prefabs[1];
		script.itemCardridge03Pheenyx = prefabs[2];

		GameObject games = Make("AtariGames");
		for (int i = 0; i < 10; i++)
			Make("font/" + i, games.transform);
		const string screens = "titleScreen gameOver life1 life2 life3 bgImage gameMusic:audio ";

		GameObject key = Make("tresorSchluessel");
		key.transform.position = position + new Vector3(-1.5f, 0f, 0f);
		key.SetActive(false);
		DeviceItem<ObjectKey>(key, 33).keyID = 10;
		GameObject nightfall = Make("Game01Nightfall", games.transform);
		Build(nightfall, screens);
		Atari2600Game01Nightfall game01 = nightfall.AddComponent<Atari2600Game01Nightfall>();
		game01.atari2600 = atari;
		game01.tresorSchluessel = key;

		GameObject fragman = Make("Game02Fragman", games.transform);
		Build(fragman, screens + "score pill1 pill2 pill3 pill4 fragmanPlayer:renderer fragmanPlayerKill:renderer");
		for (int i = 1; i <= 4; i++)
			Build(fragman, "ghost" + i + ":renderer ghost" + i + "blue:renderer ghostKill" + i + ":renderer");
		Atari2600Game02Fragman game02 = fragman.AddComponent<Atari2600Game02Fragman>();
		game02.atari2600 = atari;
		game02.levelMap = FragmanLevel(fragman.transform);

		GameObject pheenyx = Make("Game03Pheenyx", games.transform);
		Build(pheenyx, screens + "score pheenyxPlayer:renderer shot_player shot_enemy shot_blue shot_red enemy:renderer");
		foreach (string bird in new[] { "bird_blue", "bird_red" })
			Build(pheenyx, bird + ":renderer " + bird + "/explode:renderer " + bird + "/" + bird + "_left:renderer " + bird + "/" + bird + "_left/explode:renderer "
				+ bird + "/" + bird + "_right:renderer " + bird + "/" + bird + "_right/explode:renderer");
		pheenyx.AddComponent<Atari2600Game03Pheenyx>().atari2600 = atari;
		return script;
	}

	// Fragman's maze, a placeholder: a ring of corridors 8 pixels wide (the sprites' size) with the player's start
	// (76, 22) in the top one and a shaft down from the ghosts' base (76, 42) to the bottom one; opaque pixels are
	// walls; cookies along the long corridors and a pill in each corner, placed where the game draws its sprites
	static Texture2D FragmanLevel(Transform fragman)
	{
		Texture2D map = new Texture2D(168, 92);
		for (int x = 0; x < 168; x++)
			for (int y = 0; y < 92; y++)
			{
				bool ring = x >= 20 && x < 148 && y >= 22 && y < 70 && (x < 28 || x >= 140 || y < 30 || y >= 62);
				bool shaft = x >= 76 && x < 84 && y >= 42 && y < 70;
				map.SetPixel(x, y, new Color(0f, 0f, 0f, ring || shaft ? 0f : 1f));
			}
		int[] cookieX = { 36, 52, 100, 116 };
		for (int i = 0; i < 8; i++)
			FragmanSprite(Make("cookies/cookie" + i, fragman), cookieX[i % 4], i < 4 ? 22 : 62);
		for (int i = 0; i < 4; i++)
			FragmanSprite(fragman.Find("pill" + (i + 1)).gameObject, i % 2 == 0 ? 20 : 140, i < 2 ? 22 : 62);
		return map;
	}

	static void FragmanSprite(GameObject sprite, int x, int y)
	{
		sprite.transform.localPosition = new Vector3(-4.75f + x * 0.0625f, 2.875f - y * 0.0625f, 4.649f);
	}

	// a cartridge, diskette, tape or key: usable, saved as collected under its item id, with the script that takes it
	static T DeviceItem<T>(GameObject item, int itemID) where T : MonoBehaviour
	{
		item.AddComponent<HighlightableObject>();
		item.AddComponent<BoxCollider>();
		item.AddComponent<ItemID>().itemID = itemID;
		return item.AddComponent<T>();
	}

	static ObjectRadio BuildRadio(Vector3 position)
	{
		GameObject radio = Make("Radio");
		radio.transform.position = position;
		radio.AddComponent<HighlightableObject>();
		radio.AddComponent<MeshRenderer>().materials = NewMaterials(2);
		Make("light", radio.transform).AddComponent<Light>();
		return radio.AddComponent<ObjectRadio>();
	}

	// the tape deck with its five tapes lying behind it
	static Tapedeck BuildTapedeck(Vector3 position)
	{
		GameObject tapedeck = Make("Tapedeck");
		tapedeck.transform.position = position;
		tapedeck.AddComponent<HighlightableObject>();
		for (int i = 0; i < 5; i++)
		{
			GameObject tape = Make("item_" + (Tapedeck_Tape.Tape)i);
			tape.transform.position = position + new Vector3(-1f + 0.5f * i, 0f, 1.5f);
			DeviceItem<Tapedeck_Tape>(tape, 50 + i).tape = (Tapedeck_Tape.Tape)i;
		}
		return tapedeck.AddComponent<Tapedeck>();
	}

	// a usable object lying in the house, saved as collected under its item id
	static GameObject BuildPickup(string name, Vector3 position, int itemID)
	{
		GameObject pickup = Make(name);
		pickup.transform.position = position;
		pickup.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
		pickup.AddComponent<MeshRenderer>();
		pickup.AddComponent<HighlightableObject>();
		pickup.AddComponent<ItemID>().itemID = itemID;
		return pickup;
	}

	static Material[] NewMaterials(int count)
	{
		Material[] materials = new Material[count];
		for (int i = 0; i < count; i++)
			materials[i] = new Material();
		return materials;
	}
}
