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

		mainGame.objectC64 = BuildC64(new Vector3(-8f, 1f, 8f));
		mainGame.objectAtari2600 = BuildAtari2600(new Vector3(-6f, 1f, 8f));
		mainGame.objectRadio = BuildRadio(new Vector3(-4f, 1f, 8f));
		mainGame.objectTapedeck = BuildTapedeck(new Vector3(-2f, 1f, 8f));

		// the pickups of chapter 1, within reach to the player's front and right
		BuildPickup("Flashlight", new Vector3(2f, 1f, 1.2f), 0).AddComponent<ObjectFlashlight>();
		BuildPickup("Battery", new Vector3(3.2f, 1f, 0.6f), 1).AddComponent<ObjectBattery>();

		BuildChapters();
	}

	// the house's ground plan, one stage: x from -10 to 10, the kitchen (tiles) west of x = 0, the hall (room 1, wood)
	// east of it; 8x8 pixel maps with room and ground type in the alpha channel, as the level's maps hold them
	static void BuildRoomInfo(GameObject main)
	{
		const int hall = 1;
		RoomInfo roomInfo = main.AddComponent<RoomInfo>();
		roomInfo.xMin = -10f;
		roomInfo.xMax = 10f;
		roomInfo.zMin = -10f;
		roomInfo.zMax = 10f;
		roomInfo.yStartMaps = new[] { -1f };
		roomInfo.StageRoomBaseID = new[] { 0 };
		Texture2D rooms = new Texture2D(8, 8);
		Texture2D ground = new Texture2D(8, 8);
		for (int x = 0; x < 8; x++)
			for (int y = 0; y < 8; y++)
			{
				// the maps run from east (x = 0) to west
				bool west = x >= 4;
				rooms.SetPixel(x, y, new Color(0f, 0f, 0f, (west ? RoomInfo.Room.KUECHE : hall) * roomInfo.roomFactor / 256f));
				ground.SetPixel(x, y, new Color(0f, 0f, 0f, (int)(west ? RoomInfo.GROUNDTYPE.TILE : RoomInfo.GROUNDTYPE.WOOD) * 16 / 256f));
			}
		roomInfo.roomIdMaps = new[] { rooms };
		roomInfo.undergroundMaps = new[] { ground };
		Inspect(roomInfo);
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
		foreach (string slider in new[] { "SliderBrightness", "SliderVolume", "SliderMouseSensitivity" })
			Make(slider, options.transform).AddComponent<UISlider>();
		foreach (string list in new[] { "PopupListLanguage", "PopupListSpeakerMode", "PopupListGraphicsQuality", "PopupListShadowQuality", "PopupListObjectDetail", "PopupListReflectionsQuality" })
			Make(list, options.transform).AddComponent<UIPopupList>();
		Make("ToggleInvertMouse", options.transform).AddComponent<UIToggle>();
		Make("WarningQuality", options.transform).AddComponent<UILabel>();
		options.AddComponent<OptionsDialog>();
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

	// what WeatherController finds: a placeholder sound in each of its sound groups, the lightnings, the rain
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
			Make("lightning_0" + i, weather.transform).SetActive(false);
		Make("rain_particles", weather.transform).AddComponent<ParticleSystem>();
		Make("RainSlideTexGen", weather.transform).AddComponent<RainSlideTexGen>();
		Make("WindZone", weather.transform).AddComponent<WindZoneController>();
		weather.AddComponent<WeatherController>();
	}

	static C64 BuildC64(Vector3 position)
	{
		GameObject c64 = Make("C64");
		c64.transform.position = position;
		c64.AddComponent<HighlightableObject>();
		c64.AddComponent<MIVEZOAudioSource>();
		c64.AddComponent<MeshRenderer>().materials = NewMaterials(2);
		GameObject floppy = Make("floppyDrive", c64.transform);
		floppy.AddComponent<HighlightableObject>();
		floppy.AddComponent<BoxCollider>();
		floppy.AddComponent<MeshRenderer>().materials = NewMaterials(3);
		Make("monitor", c64.transform).AddComponent<MeshRenderer>().materials = NewMaterials(3);
		Make("diskPos", c64.transform);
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
			script.itemDiskette[i] = DeviceItem("item_" + name, 10 + i);
		}
		return script;
	}

	static Atari2600 BuildAtari2600(Vector3 position)
	{
		GameObject games = Make("AtariGames");
		foreach (string game in new[] { "Game01Nightfall", "Game02Fragman", "Game03Pheenyx" })
			Make(game, games.transform);
		GameObject atari = Make("Atari2600");
		atari.transform.position = position;
		atari.AddComponent<HighlightableObject>();
		Make("cardridgePos", atari.transform);
		Atari2600 script = atari.AddComponent<Atari2600>();
		script.tv = Make("tv", atari.transform);
		script.tv.AddComponent<MeshRenderer>();
		script.materialTVOff = new Material();
		script.materialTVOn = new Material();
		script.itemCardridge01Nightfall = DeviceItem("item_00_atari_cardridge_01_nightfall", 30);
		script.itemCardridge02Fragman = DeviceItem("item_00_atari_cardridge_02_fragman", 31);
		script.itemCardridge03Pheenyx = DeviceItem("item_00_atari_cardridge_03_pheenyx", 32);
		return script;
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

	static Tapedeck BuildTapedeck(Vector3 position)
	{
		GameObject tapedeck = Make("Tapedeck");
		tapedeck.transform.position = position;
		tapedeck.AddComponent<HighlightableObject>();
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

	// a prefab of an item that a device takes from the inventory
	static GameObject DeviceItem(string name, int itemID)
	{
		GameObject item = Resources.Load<GameObject>(name);
		item.AddComponent<ItemID>().itemID = itemID;
		return item;
	}

	static Material[] NewMaterials(int count)
	{
		Material[] materials = new Material[count];
		for (int i = 0; i < count; i++)
			materials[i] = new Material();
		return materials;
	}
}
