// The main scene: the house's doors, windows and furniture (cupboards, drawers, toilets, taps, curtains), each in its room,
// facing north (a player uses it from its north side, within its room); the reverb zone of the house's rooms.
using UnityEngine;

public static partial class Scenes
{
	static void BuildHouse()
	{
		// the hall's south wall, to the garden: three windows (the fireplace's draught), the double one with its curtain, and
		// the front door, which no key opens
		ObjectWindow[] hallWindows =
		{
			HouseWindow("Fenster_Flur_01", new Vector3(1f, 1.2f, -9.9f), ObjectWindow.WINDOW_TYPE.NORMAL, 0, 1),
			HouseWindow("Fenster_Flur_02", new Vector3(6.5f, 1.2f, -9.9f), ObjectWindow.WINDOW_TYPE.DOUBLE, 1, 1),
			HouseWindow("Fenster_Flur_03", new Vector3(9.4f, 1.2f, -9.9f), ObjectWindow.WINDOW_TYPE.SMALL, 2, 1),
		};
		Kamin().windows = hallWindows;
		GameObject curtain = Make("Vorhang");
		curtain.transform.position = new Vector3(6.8f, 1.6f, -9.8f);
		curtain.AddComponent<Cloth>();
		CurtainController curtainController = curtain.AddComponent<CurtainController>();
		curtainController.window = hallWindows[1];
		curtainController.negateZ = true;
		HouseDoor("Haustuer", new Vector3(3.6f, 0f, -9.9f), 20).doorIsLocked = true;
		// the dining room's (2) window, through which the dog is seen, and room 5's back door to the garden
		HouseWindow("Fenster_Esszimmer", new Vector3(-5f, 1.2f, 19.9f), ObjectWindow.WINDOW_TYPE.NORMAL, 3, 2);
		HouseDoor("Hintertuer", new Vector3(14f, 0f, 19.9f), 27);

		// from the hall into room 4; the cellar's (13), locked, opened by key 1; the bathroom's (6); the garage's (9) gate,
		// two linked metal doors, and its steel cabinet (key 2 would open it locked); the weather's lightning shows through
		// the bathroom's and the garage's doors
		HouseDoor("Wohnzimmertuer", new Vector3(8.8f, 0f, 10.1f), 21);
		ObjectDoor cellar = HouseDoor("Kellertuer", new Vector3(-25f, 0f, 0.1f), 22);
		cellar.doorIsLocked = true;
		cellar.keyID = 1;
		ObjectDoor garage = HouseDoor("Garagentor_links", new Vector3(24f, 0f, 0.1f), 23, ObjectDoor.DoorTyp.METAL);
		garage.secondDoor = HouseDoor("Garagentor_rechts", new Vector3(22.4f, 0f, 0.1f), 24, ObjectDoor.DoorTyp.METAL);
		garage.secondDoor.doorLeftSide = false;
		WeatherController weather = GameObject.Find("WeatherController").GetComponent<WeatherController>();
		weather.garagenTuere = garage;
		weather.badezimmerTuere = HouseDoor("Badezimmertuer", new Vector3(-12f, 0f, -0.1f), 26);

		GameObject cabinet = Place("Stahlschrank", new Vector3(27f, 1f, 5f), "tuere:highlight+box");
		ObjectStahlschrank stahlschrank = cabinet.AddComponent<ObjectStahlschrank>();
		stahlschrank.itemDoorID = 25;
		stahlschrank.keyID = 2;

		// the kitchen: the swing door to the dining room (2; key 3 would open it locked), the sink, a drawer, a cupboard,
		// the cooker hood above the cooker, the fridge's light
		GameObject swingDoor = Place("Schwingtuer", new Vector3(-8f, 0f, 10.1f), "griff1:highlight+box griff2:highlight+box");
		swingDoor.transform.Find("griff1").localPosition = new Vector3(0.4f, 1.2f, -0.05f);
		swingDoor.transform.Find("griff2").localPosition = new Vector3(0.4f, 1.2f, 0.05f);
		swingDoor.AddComponent<ObjectSwingDoor>().keyID = 3;

		Tap("Spuele", new Vector3(-8f, 1f, 0f), "hahn_main/particlesWasserhahn", "hebel1", "hebel2", 3, ObjectWasserhahn.WaschbeckenType.KUECHE);

		GameObject drawer = Place("Schublade", new Vector3(-8f, 0.9f, -4f), ":highlight+box");
		drawer.AddComponent<ObjectDrawer>();

		GameObject cupboard = Place("Kuechenschrank", new Vector3(-5f, 1.6f, -4f), ":highlight+box");
		cupboard.AddComponent<ObectCupboardDoor>().leftSided = true;

		GameObject hood = Place("Dunstabzug", new Vector3(-2f, 2.3f, 3f), "light:light dunstabzug_schalter:highlight dunstabzug_lampe_an dunstabzug_lampe_aus");
		hood.AddComponent<ObjectDunstabzug>();

		GameObject fridge = GameObject.Find("Kuehlschrank");
		Build(fridge, "light:light");
		fridge.AddComponent<ObjectKuehlschrank>();

		// the bathroom (6): the toilet with its flush handle
		GameObject toiletDown = Place("ToiletteUnten", new Vector3(-15f, 0.5f, -9f), "deckel:highlight+box spuelung_halterung/null/spuelung_griff:highlight+box");
		toiletDown.transform.Find("spuelung_halterung").localPosition = new Vector3(0.4f, 0.5f, 0f);
		toiletDown.AddComponent<ObjectToiletteUnten>();

		// the upstairs bathroom (17): the toilet and the basin
		GameObject toiletUp = Place("ToiletteOben", new Vector3(23f, 0.5f, 11f), "deckel:highlight+box");
		toiletUp.AddComponent<ObjectToiletteOben>();
		Tap("Waschbecken", new Vector3(26f, 1f, 11f), "particlesWasserhahn", "wasserhahn_01", "wasserhahn_02", 17, ObjectWasserhahn.WaschbeckenType.BAD_OBEN);

		// the reverb zone with one definition a room (0 .. 18), which it fades to as the player goes from room to room
		GameObject reverb = Make("ReverbZone");
		reverb.AddComponent<AudioReverbZone>();
		for (int room = 0; room <= RoomInfo.Room.ENDING; room++)
			Make("room" + room.ToString("00"), reverb.transform).AddComponent<ReverbZoneDefinition>().roomID = room;
		reverb.AddComponent<ReverbZoneController>();
	}

	// a door hinged at position, its handles 0.8 m beside the hinge at 1 m height, saved under itemDoorID
	static ObjectDoor HouseDoor(string name, Vector3 position, int itemDoorID, ObjectDoor.DoorTyp typ = ObjectDoor.DoorTyp.WOOD)
	{
		GameObject go = Place(name, position, ":door griff_vorne:highlight+box griff_hinten:highlight+box tuere:box");
		go.transform.Find("griff_vorne").localPosition = new Vector3(0.8f, 1f, -0.05f);
		go.transform.Find("griff_hinten").localPosition = new Vector3(0.8f, 1f, 0.05f);
		ObjectDoor door = go.GetComponent<ObjectDoor>();
		door.itemDoorID = itemDoorID;
		door.doorTyp = typ;
		return door;
	}

	// a window of a room with the sashes its type has (their handles 0.6 m apart, a double window's upper ones 0.8 m
	// higher) and its shutters, saved under itemWindowID
	static ObjectWindow HouseWindow(string name, Vector3 position, ObjectWindow.WINDOW_TYPE type, int itemWindowID, int roomID)
	{
		GameObject go = Make(name);
		go.transform.position = position;
		string[] sashes = type == ObjectWindow.WINDOW_TYPE.DOUBLE
			? new[] { "fensterfluegel_links_01", "fensterfluegel_rechts_01", "fensterfluegel_links_02", "fensterfluegel_rechts_02" }
			: new[] { "fensterfluegel_links", "fensterfluegel_rechts" };
		for (int i = 0; i < (type == ObjectWindow.WINDOW_TYPE.SMALL ? 1 : sashes.Length); i++)
		{
			Build(go, sashes[i] + "/griff:highlight");
			go.transform.Find(sashes[i]).localPosition = new Vector3(0.6f * (i % 2), 0.8f * (i / 2), 0f);
		}
		Build(go, "fensterladen_links fensterladen_rechts");
		ObjectWindow window = go.AddComponent<ObjectWindow>();
		window.windowType = type;
		window.itemWindowID = itemWindowID;
		window.roomID = roomID;
		return window;
	}

	// a tap of the type that names its parts: its water, its two levers 0.2 m apart, the running water's sound heard in
	// its room, muffled in the rooms next to it
	static void Tap(string name, Vector3 position, string water, string lever1, string lever2, int roomID, ObjectWasserhahn.WaschbeckenType type)
	{
		GameObject go = Place(name, position, water + " " + lever1 + ":highlight+box " + lever2 + ":highlight+box");
		go.transform.Find(lever1).localPosition = new Vector3(-0.1f, 0f, 0f);
		go.transform.Find(lever2).localPosition = new Vector3(0.1f, 0f, 0f);
		MIVEZOAudioSource sound = go.AddComponent<MIVEZOAudioSource>();
		sound.soundFile = Resources.Load<AudioClip>("wasserhahnLaeuft");
		sound.loopSound = true;
		sound.roomID = roomID;
		sound.playBasedOnRooms = true;
		go.AddComponent<ObjectWasserhahn>().waschbeckenType = type;
	}

	// ShockWindowSlam's windows and ShockWasserhahnTropfen's taps: the house's
	static ShockWindowSlam HouseWindows(ShockWindowSlam shock)
	{
		shock.windows = Object.FindObjectsOfType<ObjectWindow>();
		return shock;
	}

	static ShockWasserhahnTropfen HouseTaps(ShockWasserhahnTropfen shock)
	{
		shock.wasserhaehne = Object.FindObjectsOfType<ObjectWasserhahn>();
		return shock;
	}
}
