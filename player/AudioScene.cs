// The start's audio system, as MasterAudio's users find it: the controller with its managers and buses, the room
// culling, and a sound group with a placeholder clip for every sound group name the code plays.
using System;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	// every group name the code plays ("group" or "group:clip,clip" where a clip is asked for by name); made once by a
	// script from the first arguments of MasterAudio.sound* in src/ (and Tapedeck's tape names)
	static readonly string[] soundGroups =
	{
		"atariEnemyKill01", "atariGameOver01", "atariItem01", "atariItem02", "atariLevelDone01", "atariOff", "atariOn",
		"atariPlayerKill01", "babyDollLaugh", "backofenAuf", "backofenZu", "ballon:balloon_inflate,balloon_pop",
		"c64Floppy", "c64Power", "candleBlowout", "chapterEnd",
		"chapterInit:init_01,init_02,init_03,init_04,init_05,init_06,init_07,init_08,init_09,init_10,init_11,init_12,init_13,init_14,init_15,init_16,init_17,init_18,init_19,init_20",
		"childCryInside", "childCryOutside", "churchbell", "clownDiggingDown", "clownDiggingUp", "clownHorn",
		"clownLaughLong:nf_clown_laugh_01", "clownLaughShort", "clownNose", "crowsTakeoff", "cupboardClose",
		"cupboardOpen", "demonicLaugh", "demonicNeckEnd", "demonicNeckStart", "dollBoyLaugh", "dollHeadMove",
		"doorGetLocked", "doorHardClose", "doorKnock", "doorMetalClose", "doorMetalLocked",
		"doorMetalOpen:door_metal_open_03", "doorMetalUnlock", "doorSlowOpen", "doorWoodClose", "doorWoodLocked",
		"doorWoodOpen", "doorWoodUnlock", "doorbellDouble", "doorbellSingle", "doorbellTripple", "drawerClose",
		"drawerOpen", "eggExplosion", "eiswagen:motor_start,motor_stop", "electricAnomaly", "electroshock", "eroticScare", "fensterladen",
		"fireworkExplode", "fireworkStart", "flashlightSwitchOff", "flashlightSwitchOn", "foliageMove",
		"footstepCarpetMediumFast", "footstepCarpetMediumSlow", "footstepCarpetThinFast", "footstepCarpetThinSlow",
		"footstepCarpetWoodFast", "footstepCarpetWoodSlow", "footstepConcreteFast", "footstepConcreteSlow",
		"footstepDirtFast", "footstepDirtSlow", "footstepFoliageFast", "footstepFoliageSlow", "footstepGrassDryFast",
		"footstepGrassDrySlow", "footstepGravel", "footstepGravelFast", "footstepGravelJump", "footstepGravelSlow",
		"footstepLayerBranch", "footstepLayerFoliage", "footstepLayerGrass", "footstepLayerGravel",
		"footstepLayerMovement", "footstepLayerWoodCreak", "footstepMud", "footstepTileFast", "footstepTileSlow",
		"footstepWater", "footstepWaterDeep", "footstepWoodFast", "footstepWoodHollowFast", "footstepWoodHollowSlow",
		"footstepWoodOutsideFast", "footstepWoodOutsideSlow", "footstepWoodSlow", "footstepsRodentFast", "fridgeClose",
		"fridgeOpen", "ghostBreath", "halloweenLaugh1", "halloweenLaugh2", "hamsterExplosion", "hamsterkaefigTuere",
		"heartbeat", "herdSchalter", "insertCardridge", "insertTape", "jackBackToToilette", "jackBox", "jackMusic",
		"jackScare", "jumpCarpetMedium", "jumpCarpetThin", "jumpCarpetWood", "jumpConcrete", "jumpDirt", "jumpFoliage",
		"jumpGrassDry", "jumpTile", "jumpWood", "jumpWoodOutside", "kaffeemaschine", "laughingDollLaugh",
		"lightswitchDeadOff", "lightswitchDeadOn", "lightswitchOff", "lightswitchOn", "matchIgnite", "mikrowelleAuf",
		"mikrowelleRun", "mikrowelleZu", "mirrorDown", "mirrorUp", "monkeyCymbals", "monkeyLaugh", "morsezeichenKnocking",
		"owl", "owlWingFlap", "phoneBusy", "phoneDial", "phoneHangUp", "phoneRepair", "phoneRing", "placeCandle",
		"placeHamster", "placePizzaOven", "playGuitar", "playPiano", "psst", "radio", "randomNoiseCreak",
		"randomNoiseRattle", "randomNoiseRumble", "randomNoiseSqueak", "randomNoiseTock", "randomNoiseWinch", "ratSqueak",
		"rumble", "seifenspender",
		"sensoButtonBroken:senso_blue_broken,senso_green_broken,senso_red_broken,senso_yellow_broken",
		"sensoButtonNormal:senso_blue,senso_green,senso_red,senso_yellow",
		"sensoButtonSuperbroken:senso_blue_superbroken,senso_green_superbroken,senso_red_superbroken,senso_yellow_superbroken",
		"sensoFail:senso_fail,senso_fail_broken,senso_fail_superbroken", "shockAnounceChange",
		"shockInstant:shock_instant_01,shock_instant_02,shock_instant_03,shock_instant_04,shock_instant_05,shock_instant_06,shock_instant_07,shock_instant_09,shock_instant_11,shock_instant_12",
		"shockPiano", "shockPianoHit",
		"shockRiser:shock_riser_05,shock_riser_1s_01,shock_riser_2s_03,shock_riser_500ms_01,shock_riser_500ms_05",
		"shockSubtle:shock_subtle_01,shock_subtle_03,shock_subtle_05,shock_subtle_06", "smallDog", "smallDogAgressive",
		"smallDogKill:nf_dog_outdoor_die_01,nf_dog_outdoor_die_02", "spraydose", "stahlschrankClose", "stahlschrankLocked",
		"stahlschrankOpen", "stahlschrankUnlock", "statueMove", "stinger:event_stinger_01,event_stinger_06,stinger_01",
		"swingBack", "swingForth", "takeAxe", "takeBattery", "takeCan", "takeCandle", "takeCardridge", "takeDisk",
		"takeEgg", "takeFlashlight", "takeHamster", "takeKey", "takeMatchbox", "takeObject", "takePaper",
		"tape01Northpolyptica", "tape02Nightwatch", "tape03Rock", "tape04Markus", "tape05SyntheticSounds", "toaster",
		"toiletteAuf", "toiletteSpuelung", "toiletteZu", "toyTrainAppear", "voiceboxBeep", "wallclockTick",
		"wallclockTock", "wasserhahnAuf", "wasserhahnTropft", "wasserhahnZu", "windGust", "windowBretter", "windowClose",
		"windowLocked", "windowOpen", "windowSlamOpen"
	};

	public static void BuildAudio()
	{
		GameObject root = new GameObject("MasterAudio");
		MasterAudioController controller = root.AddComponent<MasterAudioController>();
		controller.masterVolume = 1f;
		controller.musicMasterVolume = 1f;
		controller.soundFXMasterVolume = 1f;
		controller.vocalMasterVolume = 1f;
		BusControl busControl = root.AddComponent<BusControl>();
		busControl.busVolumeDefinition = new BusVolume[(int)MasterAudio.BUSNAME.NONE];
		for (int i = 0; i < busControl.busVolumeDefinition.Length; i++)
			busControl.busVolumeDefinition[i] = new BusVolume { busId = (MasterAudio.BUSNAME)i, busVolume = 1f };

		GameObject vocals = Make("VocalManager", root.transform);
		VocalManager vocalManager = vocals.AddComponent<VocalManager>();
		vocalManager.vocalFilesPathDE = "Vocals/DE";
		vocalManager.vocalFilesPathEN = "Vocals/EN";
		vocalManager.vocalFilesPathFR = "Vocals/FR";
		GameObject vocal = Template("_vocal", vocals);
		vocal.AddComponent<AudioSource>();
		vocal.AddComponent<VocalPlay>();
		Template("_vocalList", vocals).AddComponent<VocalListPlay>();

		GameObject music = Make("MusicManager", root.transform);
		MusicManager musicManager = music.AddComponent<MusicManager>();
		musicManager.soundtracks = new AudioClip[(int)MusicManager.SoundTrackName.TRACK_LOADING_SCARE + 1];
		for (int i = 0; i < musicManager.soundtracks.Length; i++)
			musicManager.soundtracks[i] = AudioClip.Create(((MusicManager.SoundTrackName)i).ToString(), 180 * 8000, 1, 8000, false);	// three minutes of placeholder music
		Template("_audioTrack", music).AddComponent<AudioSource>();

		GameObject sfx = Make("SoundFXManager", root.transform);
		sfx.AddComponent<SoundFXManager>();
		GameObject soundfx = Template("_soundfx", sfx);
		soundfx.AddComponent<AudioSource>();
		soundfx.AddComponent<AudioLowPassFilter>();
		soundfx.AddComponent<SoundFXPlay>();
		Template("_mivezoAudioSource", sfx).AddComponent<MIVEZOAudioSource>();
		foreach (string entry in soundGroups)
		{
			string[] parts = entry.Split(':');
			SoundFXGroup group = Make(parts[0], sfx.transform).AddComponent<SoundFXGroup>();
			group.groupname = parts[0];
			group.bus = MasterAudio.BUSNAME.EFFECTS;
			string[] clips = parts.Length > 1 ? parts[1].Split(',') : new[] { parts[0] };
			group.sounds = new AudioClip[clips.Length];
			for (int i = 0; i < clips.Length; i++)
				group.sounds[i] = Resources.Load<AudioClip>(clips[i]);
		}

		// the house's rooms 0..18 (RoomInfo); the main scene connects them (ConnectRooms)
		GameObject rooms = Make("RoomCullingSystem", root.transform);
		rooms.AddComponent<RoomCullingSystem>();
		for (int i = 0; i <= RoomInfo.Room.ENDING; i++)
		{
			RoomAudioDefinition room = Make("roomID_" + i.ToString("000"), rooms.transform).AddComponent<RoomAudioDefinition>();
			room.roomConnection = new RoomAudioDefinition.RoomConnection[0];
		}
	}

	// the house's doors and windows in its walls (HouseScene); the swing door, no ObjectDoor, makes its wall an open door
	static readonly string[] openings = { "Haustuer", "Fenster_Flur_01", "Fenster_Flur_02", "Fenster_Flur_03", "Fenster_Esszimmer",
		"Hintertuer", "Wohnzimmertuer", "Kellertuer", "Garagentor_links", "Garagentor_rechts", "Badezimmertuer", "Schwingtuer" };

	// each room's RoomAudioDefinition lists the rooms that touch it on the ground plan: through a wall, or through a door
	// with the doors and windows that stand in the wall between them (each in a wall running east-west, in build coordinates)
	static void ConnectRooms()
	{
		RoomAudioDefinition[] rooms = GameObject.Find("RoomCullingSystem").GetComponentsInChildren<RoomAudioDefinition>();
		for (int row = 0; row < groundPlan.GetLength(0); row++)
			for (int column = 0; column < groundPlan.GetLength(1); column++)
			{
				if (column + 1 < groundPlan.GetLength(1))
					Connect(rooms, groundPlan[row, column], groundPlan[row, column + 1], null);
				if (row + 1 < groundPlan.GetLength(0))
					Connect(rooms, groundPlan[row, column], groundPlan[row + 1, column], null);
			}
		foreach (string name in openings)
		{
			GameObject opening = GameObject.Find(name);
			Vector3 at = opening.transform.position;
			int north = groundPlan[(int)((29.5f - at.z) / 10f), (int)((at.x + 40f) / 10f)];
			int south = groundPlan[(int)((30.5f - at.z) / 10f), (int)((at.x + 40f) / 10f)];
			Connect(rooms, north, south, opening);
		}
	}

	// the two rooms' connection, both ways: a wall, or a door once an opening stands in it
	static void Connect(RoomAudioDefinition[] rooms, int room, int other, GameObject opening)
	{
		if (room != other)
		{
			Join(rooms[room], other, opening);
			Join(rooms[other], room, opening);
		}
	}

	static void Join(RoomAudioDefinition room, int other, GameObject opening)
	{
		int i = Array.FindIndex(room.roomConnection, c => c.connectedRoom == other);
		if (i < 0)
		{
			i = room.roomConnection.Length;
			room.roomConnection = room.roomConnection.Append(new RoomAudioDefinition.RoomConnection { connectedRoom = other,
				connectionType = RoomAudioDefinition.ConnectionType.WALL, doors = new ObjectDoor[0], windows = new ObjectWindow[0] }).ToArray();
		}
		if (opening != null)
		{
			room.roomConnection[i].connectionType = RoomAudioDefinition.ConnectionType.DOOR;
			room.roomConnection[i].doors = room.roomConnection[i].doors.Concat(opening.GetComponentsInChildren<ObjectDoor>()).ToArray();
			room.roomConnection[i].windows = room.roomConnection[i].windows.Concat(opening.GetComponentsInChildren<ObjectWindow>()).ToArray();
		}
	}

	// an inactive child that a manager clones, as a prefab
	static GameObject Template(string name, GameObject parent)
	{
		GameObject go = Make(name, parent.transform);
		go.SetActive(false);
		return go;
	}
}
