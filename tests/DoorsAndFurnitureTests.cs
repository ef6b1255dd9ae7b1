// Tests of the doors, windows and furniture the player uses in the main scene (chapter 1): doors and their keys,
// drawers, cupboards, the fridge, the steel cabinet, the swing door, windows, toilets, taps and the cooker hood.
using HighlightingSystem;
using UnityEngine;
using Xunit;

public class DoorsAndFurnitureTests
{
	// within reach to the player's left (the player stands at x = 2, eyes 1.6 m high, facing chapter 1's note and pickups)
	static readonly Vector3 spot = new Vector3(0.8f, 1.2f, 0f);

	// a part the camera can mark: outline and collider, at a local position
	static GameObject Usable(GameObject root, string path, Vector3 local)
	{
		GameObject part = root.transform.Find(path).gameObject;
		part.transform.localPosition = local;
		part.AddComponent<HighlightableObject>();
		part.AddComponent<BoxCollider>();
		return part;
	}

	// a door hinged at the floor 0.8 m beside its handles, which are at the spot
	static ObjectDoor Door(string name, int itemDoorID, ObjectDoor.DoorTyp typ = ObjectDoor.DoorTyp.WOOD, bool locked = false, int keyID = -1)
	{
		GameObject go = Game.Place(name, new Vector3(0f, 0f, 0f), "griff_vorne", "griff_hinten", "tuere");
		Usable(go, "griff_vorne", new Vector3(0.8f, 1f, -0.05f));
		Usable(go, "griff_hinten", new Vector3(0.8f, 1f, 0.05f));
		go.transform.Find("tuere").gameObject.AddComponent<BoxCollider>();
		ObjectDoor door = go.AddComponent<ObjectDoor>();
		door.itemDoorID = itemDoorID;
		door.doorTyp = typ;
		door.doorIsLocked = locked;
		door.keyID = keyID;
		go.SetActive(true);
		return door;
	}

	static void WalkAway()
	{
		GameGlobals.player.transform.position = new Vector3(6f, 0f, -6f);
	}

	static int Count(string line)
	{
		return Game.lines.FindAll(l => l == line).Count;
	}

	[Fact]
	public void DoorOpensOnInteractAndClosesOnceThePlayerHasLeft()
	{
		Game.Play(0);
		ObjectDoor door = Door("Door", 0);

		Game.Use("Door/griff_vorne");
		Assert.True(Game.Printed("[sound] doorWoodOpen"));
		Assert.True(Game.WaitFor(() => door.doorMode == 3, 2f));
		Assert.InRange(door.transform.localEulerAngles.y, 90f, 93f);

		Commands.Wait(1.5f);
		Assert.Equal(3, door.doorMode);
		WalkAway();
		Assert.True(Game.WaitFor(() => door.doorIsClosed && door.doorMode == 0, 3f));
		Assert.True(Game.Printed("[sound] doorWoodClose"));
		Assert.Equal(0f, door.transform.localEulerAngles.y, 0);
	}

	[Fact]
	public void LockedDoorRattlesWithoutItsKeyAndOpensWithIt()
	{
		Game.Play(0);
		ObjectDoor door = Door("Door", 2, locked: true, keyID: 4);

		Game.Use("Door/griff_vorne");
		Assert.True(Game.Printed("[sound] doorWoodLocked"));
		Assert.True(GameGlobals.hudDisplay.showLockSymbol);
		Assert.True(Game.WaitFor(() => door.doorMode == 0, 1f));
		Assert.True(door.doorIsClosed);
		Assert.True(GameGlobals.doorIsLockedStatus[2]);

		GameGlobals.collectedKeyList[4] = true;
		GameGlobals.keysCollected = 1;
		Game.Use("Door/griff_vorne");
		Assert.True(Game.Printed("[sound] doorWoodUnlock"));
		Assert.False(GameGlobals.collectedKeyList[4]);
		Assert.Equal(0, GameGlobals.keysCollected);
		Assert.False(GameGlobals.doorIsLockedStatus[2]);
		Assert.True(Game.WaitFor(() => door.doorMode == 3, 3f));
	}

	[Fact]
	public void DoorWithoutAKeyIDNeverOpens()
	{
		Game.Play(0);
		ObjectDoor door = Door("Door", 1, locked: true);
		GameGlobals.collectedKeyList[0] = true;

		Game.Use("Door/griff_vorne");
		Assert.True(Game.Printed("[sound] doorWoodLocked"));
		Assert.True(GameGlobals.collectedKeyList[0]);
		Commands.Wait(1f);
		Assert.True(door.doorIsLocked);
		Assert.True(door.doorIsClosed);
	}

	[Fact]
	public void LinkedMetalDoorOpensAndClosesWithTheOneUsedAndSoundsOnce()
	{
		Game.Play(0);
		ObjectDoor door = Door("Door", 0, ObjectDoor.DoorTyp.METAL);
		ObjectDoor second = Door("OtherDoor", 1, ObjectDoor.DoorTyp.METAL);
		second.transform.position = new Vector3(-1.6f, 0f, 0f);
		second.doorLeftSide = false;
		door.secondDoor = second;

		Game.Use("Door/griff_vorne");
		Assert.True(Game.WaitFor(() => second.doorMode == 3, 2f));
		Assert.Equal(1, Count("[sound] door_metal_open_03"));
		WalkAway();
		Assert.True(Game.WaitFor(() => door.doorIsClosed && second.doorIsClosed && door.doorMode == 0 && second.doorMode == 0, 4f));
		Assert.Equal(1, Count("[sound] doorMetalClose"));
	}

	[Fact]
	public void DrawerSlidesOutAndBackIn()
	{
		Game.Play(0);
		GameObject go = Game.Place("Drawer", spot);
		go.AddComponent<HighlightableObject>();
		go.AddComponent<BoxCollider>();
		ObjectDrawer drawer = go.AddComponent<ObjectDrawer>();
		go.SetActive(true);

		Game.Use("Drawer");
		Assert.True(Game.Printed("[sound] drawerOpen"));
		Assert.True(Game.WaitFor(() => drawer.mode == 2, 2f));
		Assert.Equal(spot.z + 0.3f, go.transform.position.z, 3);

		Game.Use("Drawer");
		Assert.True(Game.Printed("[sound] drawerClose"));
		Assert.True(Game.WaitFor(() => drawer.mode == 0, 2f));
		Assert.Equal(spot.z, go.transform.position.z, 3);
	}

	[Fact]
	public void CupboardDoorSwingsOpenAndShut()
	{
		Game.Play(0);
		GameObject go = Game.Place("Cupboard", spot);
		go.transform.localEulerAngles = new Vector3(0f, 30f, 0f);
		go.AddComponent<HighlightableObject>();
		go.AddComponent<BoxCollider>();
		ObectCupboardDoor cupboard = go.AddComponent<ObectCupboardDoor>();
		cupboard.leftSided = true;
		go.SetActive(true);

		Game.Use("Cupboard");
		Assert.True(Game.Printed("[sound] cupboardOpen"));
		Assert.True(Game.WaitFor(() => cupboard.mode == 2, 2f));
		Assert.Equal(120f, go.transform.localEulerAngles.y, 1);

		Game.Use("Cupboard");
		Assert.True(Game.Printed("[sound] cupboardClose"));
		Assert.True(Game.WaitFor(() => cupboard.mode == 0, 2f));
		Assert.Equal(30f, go.transform.localEulerAngles.y, 1);
	}

	// a fridge with its upper door turned to face the room (yaw 180), the door's handle at the spot
	static ObjectKuehlschrank Fridge()
	{
		GameObject go = Game.Place("Fridge", new Vector3(spot.x, 0f, spot.z), "kuehlschrank_tuere_oben/griff", "light");
		go.transform.Find("kuehlschrank_tuere_oben").localPosition = new Vector3(0f, spot.y, 0f);
		go.transform.Find("kuehlschrank_tuere_oben").localEulerAngles = new Vector3(0f, 180f, 0f);
		Usable(go, "kuehlschrank_tuere_oben/griff", Vector3.zero);
		go.transform.Find("kuehlschrank_tuere_oben").gameObject.AddComponent<ObjectFridgeDoor>().Highlight_Object_Name = "griff";
		ObjectKuehlschrank fridge = go.AddComponent<ObjectKuehlschrank>();
		go.SetActive(true);
		return fridge;
	}

	[Fact]
	public void FridgeDoorSwingsNinetyDegreesFromWhereItStands()
	{
		Game.Play(0);
		Fridge();
		ObjectFridgeDoor door = GameObject.Find("Fridge/kuehlschrank_tuere_oben").GetComponent<ObjectFridgeDoor>();

		Game.Use("Fridge/kuehlschrank_tuere_oben/griff");
		Assert.True(Game.Printed("[sound] fridgeOpen"));
		Assert.True(Game.WaitFor(() => door.mode == 2, 2f));
		Assert.Equal(90f, door.transform.localEulerAngles.y, 1);

		Game.Use("Fridge/kuehlschrank_tuere_oben/griff");
		Assert.True(Game.Printed("[sound] fridgeClose"));
		Assert.True(Game.WaitFor(() => door.mode == 0, 2f));
		Assert.InRange(door.transform.localEulerAngles.y, 177f, 181f);
	}

	[Fact]
	public void FridgeLightIsOnWhileTheUpperDoorIsOpenAndThereIsPower()
	{
		Game.Play(0);
		Fridge();
		GameObject light = GameObject.Find("Fridge/light");
		Commands.Wait(Commands.FrameStep);
		Assert.False(light.activeSelf);

		Game.Use("Fridge/kuehlschrank_tuere_oben/griff");
		Commands.Wait(Commands.FrameStep);
		Assert.True(light.activeSelf);

		GameGlobals.electricalLightEnabled = false;
		Commands.Wait(Commands.FrameStep);
		Assert.False(light.activeSelf);
	}

	static ObjectStahlschrank SteelCabinet(bool locked, int keyID)
	{
		GameObject go = Game.Place("SteelCabinet", spot, "tuere");
		Usable(go, "tuere", Vector3.zero);
		ObjectStahlschrank cabinet = go.AddComponent<ObjectStahlschrank>();
		cabinet.itemDoorID = 5;
		cabinet.doorIsLocked = locked;
		cabinet.keyID = keyID;
		go.SetActive(true);
		return cabinet;
	}

	[Fact]
	public void SteelCabinetOpensAndCloses()
	{
		Game.Play(0);
		ObjectStahlschrank cabinet = SteelCabinet(false, 0);

		Game.Use("SteelCabinet/tuere");
		Assert.True(Game.Printed("[sound] stahlschrankOpen"));
		Assert.True(Game.WaitFor(() => cabinet.mode == 2, 2f));
		Assert.Equal(95f, cabinet.transform.Find("tuere").localEulerAngles.y, 1);

		Game.Use("SteelCabinet/tuere");
		Assert.True(Game.WaitFor(() => cabinet.mode == 0, 2f));
		Assert.True(Game.Printed("[sound] stahlschrankClose"));
	}

	[Fact]
	public void LockedSteelCabinetNeedsItsKey()
	{
		Game.Play(0);
		ObjectStahlschrank cabinet = SteelCabinet(true, 2);

		Game.Use("SteelCabinet/tuere");
		Assert.True(Game.Printed("[sound] stahlschrankLocked"));
		Assert.True(GameGlobals.hudDisplay.showLockSymbol);
		Assert.Equal(4, cabinet.mode);
		Assert.True(Game.WaitFor(() => cabinet.mode == 0, 3f));

		GameGlobals.collectedKeyList[2] = true;
		Game.Use("SteelCabinet/tuere");
		Assert.True(Game.Printed("[sound] stahlschrankUnlock"));
		Assert.False(GameGlobals.doorIsLockedStatus[5]);
		Assert.False(GameGlobals.collectedKeyList[2]);
		Assert.True(Game.WaitFor(() => cabinet.mode == 2, 5f));
	}

	static ObjectSwingDoor SwingDoor(bool locked, int keyID)
	{
		GameObject go = Game.Place("SwingDoor", new Vector3(0.4f, 0f, 0f), "griff1", "griff2");
		Usable(go, "griff1", new Vector3(0.4f, 1.2f, -0.05f));
		Usable(go, "griff2", new Vector3(0.4f, 1.2f, 0.05f));
		ObjectSwingDoor door = go.AddComponent<ObjectSwingDoor>();
		door.doorIsLocked = locked;
		door.keyID = keyID;
		go.SetActive(true);
		return door;
	}

	[Fact]
	public void SwingDoorOpensAHundredDegreesAndSwingsBackOnceThePlayerHasGone()
	{
		Game.Play(0);
		ObjectSwingDoor door = SwingDoor(false, -1);

		Game.Use("SwingDoor/griff1");
		Assert.True(Game.Printed("[sound] door_metal_open_03"));
		Assert.True(Game.WaitFor(() => door.mode == 2, 2f));
		Assert.Equal(100f, door.transform.localEulerAngles.y, 1);

		WalkAway();
		Assert.True(Game.WaitFor(() => door.mode == 0, 3f));
		Assert.True(Game.Printed("[sound] doorMetalClose"));
		Assert.Equal(0f, door.transform.localEulerAngles.y, 1);
	}

	[Fact]
	public void LockedSwingDoorOpensOnALeftClickOnlyWithItsKey()
	{
		Game.Play(0);
		ObjectSwingDoor door = SwingDoor(true, 3);

		Commands.Run("look SwingDoor/griff1");
		Commands.Run("press Mouse0");
		Assert.True(Game.Printed("[sound] doorMetalLocked"));
		Assert.True(Game.WaitFor(() => door.mode == 0, 3f));
		Assert.True(door.doorIsLocked);

		GameGlobals.collectedKeyList[3] = true;
		GameGlobals.keysCollected = 1;
		Commands.Run("press Mouse0");
		Assert.True(Game.Printed("[sound] doorMetalUnlock"));
		Assert.Equal(0, GameGlobals.keysCollected);
		Assert.True(Game.WaitFor(() => door.mode == 2, 5f));
	}

	static ObjectWindow Window(string name, ObjectWindow.WINDOW_TYPE type, int itemWindowID)
	{
		bool two = type == ObjectWindow.WINDOW_TYPE.DOUBLE;
		string left = two ? "fensterfluegel_links_01" : "fensterfluegel_links";
		string right = two ? "fensterfluegel_rechts_01" : "fensterfluegel_rechts";
		GameObject go = Game.Place(name, spot, left + "/griff", right + "/griff", "fensterfluegel_links_02/griff", "fensterfluegel_rechts_02/griff",
			"fensterladen_links", "fensterladen_rechts");
		Usable(go, left + "/griff", Vector3.zero);
		Usable(go, right + "/griff", new Vector3(0.6f, 0f, 0f));
		Usable(go, "fensterfluegel_links_02/griff", new Vector3(0f, 0.8f, 0f));
		Usable(go, "fensterfluegel_rechts_02/griff", new Vector3(0.6f, 0.8f, 0f));
		ObjectWindow window = go.AddComponent<ObjectWindow>();
		window.windowType = type;
		window.itemWindowID = itemWindowID;
		go.SetActive(true);
		return window;
	}

	[Fact]
	public void WindowSashOpensAndClosesOnItsHandle()
	{
		Game.Play(0);
		ObjectWindow window = Window("Window", ObjectWindow.WINDOW_TYPE.NORMAL, 0);

		Game.Use("Window/fensterfluegel_links/griff");
		Assert.True(Game.Printed("[sound] windowOpen"));
		Assert.True(Game.WaitFor(() => window.windowModeLeft1 == ObjectWindow.WINDOW_MODE.WINDOW_IS_OPEN, 2f));
		Assert.Equal(ObjectWindow.WINDOW_MODE.WINDOW_IS_CLOSED, window.windowModeRight1);
		Assert.Equal(0.5f, window.windowOpenValue, 3);
		Assert.Equal((int)ObjectWindow.WINDOW_MODE.WINDOW_IS_OPEN, GameGlobals.windowLeft1Status[0]);

		Game.Use("Window/fensterfluegel_links/griff");
		Assert.True(Game.Printed("[sound] windowClose"));
		Assert.True(Game.WaitFor(() => window.windowModeLeft1 == ObjectWindow.WINDOW_MODE.WINDOW_IS_CLOSED, 2f));
		Assert.Equal(0f, window.windowOpenValue);
	}

	[Fact]
	public void DoubleWindowSlammedOpenIsFullyOpen()
	{
		Game.Play(0);
		ObjectWindow window = Window("Window", ObjectWindow.WINDOW_TYPE.DOUBLE, 1);

		window.windowSlamOpen = true;
		Commands.Wait(Commands.FrameStep);
		Assert.True(Game.Printed("[sound] windowSlamOpen"));
		Assert.True(Game.WaitFor(() => window.windowModeRight2 == ObjectWindow.WINDOW_MODE.WINDOW_IS_OPEN && window.windowModeLeft1 == ObjectWindow.WINDOW_MODE.WINDOW_IS_OPEN, 2f));
		Assert.Equal(1f, window.windowOpenValue, 3);
	}

	[Fact]
	public void WindowSlammedShutStaysLockedUntilReleased()
	{
		Game.Play(0);
		ObjectWindow window = Window("Window", ObjectWindow.WINDOW_TYPE.NORMAL, 0);
		Game.Use("Window/fensterfluegel_links/griff");
		Commands.Wait(0.5f);

		window.windowSlamClose = true;
		Assert.True(Game.WaitFor(() => window.windowModeLeft1 == ObjectWindow.WINDOW_MODE.WINDOW_LOCKED, 2f));
		Assert.True(Game.Printed("[sound] doorHardClose"));
		Assert.Equal(0f, window.windowOpenValue);
		Game.Use("Window/fensterfluegel_links/griff");
		Assert.True(Game.Printed("[sound] windowLocked"));
		Assert.Equal(ObjectWindow.WINDOW_MODE.WINDOW_LOCKED, window.windowModeLeft1);

		window.windowLocked = false;
		Commands.Wait(Commands.FrameStep);
		Game.Use("Window/fensterfluegel_links/griff");
		Assert.Equal(ObjectWindow.WINDOW_MODE.WINDOW_IS_OPENING, window.windowModeLeft1);
	}

	// the player's room as RoomInfo reads it from its map: the hall's pixels counted from another base id
	static void InRoom(int room)
	{
		GameGlobals.roomInfo.StageRoomBaseID[0] = room - 1;
		Commands.Wait(Commands.FrameStep);
		Assert.Equal(room, GameGlobals.roomInfo.roomID);
	}

	static GameObject ToiletUpstairs()
	{
		GameObject go = Game.Place("ToiletUpstairs", spot, "deckel");
		Usable(go, "deckel", Vector3.zero);
		go.AddComponent<ObjectToiletteOben>();
		go.SetActive(true);
		return go;
	}

	static GameObject ToiletDownstairs()
	{
		GameObject go = Game.Place("ToiletDownstairs", spot, "deckel", "spuelung_halterung/null/spuelung_griff");
		Usable(go, "deckel", Vector3.zero);
		Usable(go, "spuelung_halterung/null/spuelung_griff", Vector3.zero);
		go.transform.Find("spuelung_halterung").localPosition = new Vector3(0.4f, 0.5f, 0f);
		go.AddComponent<ObjectToiletteUnten>();
		go.SetActive(true);
		return go;
	}

	[Fact]
	public void UpstairsToiletLidOpensOnInteractAndShutsWhenAsked()
	{
		Game.Play(0);
		ObjectToiletteOben toilet = ToiletUpstairs().GetComponent<ObjectToiletteOben>();
		InRoom(17);

		Game.Use("ToiletUpstairs/deckel");
		Assert.True(Game.Printed("[sound] toiletteAuf"));
		Assert.True(Game.WaitFor(() => toilet.deckelMode == 2, 2f));
		Assert.True(GameGlobals.toiletteObenOffen);
		Assert.Equal(-85f, Mathf.DeltaAngle(0f, toilet.transform.Find("deckel").localEulerAngles.x), 1);

		toilet.closeWcNow = true;
		Assert.True(Game.WaitFor(() => toilet.deckelMode == 0, 2f));
		Assert.True(Game.Printed("[sound] toiletteZu"));
		Assert.False(GameGlobals.toiletteObenOffen);
	}

	[Fact]
	public void DownstairsToiletLidOpensAndItsHandleFlushes()
	{
		Game.Play(0);
		ObjectToiletteUnten toilet = ToiletDownstairs().GetComponent<ObjectToiletteUnten>();
		InRoom(RoomInfo.Room.BADEZIMMER);

		Game.Use("ToiletDownstairs/deckel");
		Assert.True(Game.Printed("[sound] toiletteAuf"));
		Assert.True(Game.WaitFor(() => GameGlobals.toiletteUntenOffen, 2f));

		Game.Use("ToiletDownstairs/spuelung_halterung/null/spuelung_griff");
		Assert.True(Game.Printed("[sound] toiletteSpuelung"));
		Assert.Equal(1, toilet.griffMode);
		Assert.True(Game.WaitFor(() => toilet.griffMode == 0, 5f));
	}

	static ObjectWasserhahn KitchenTap()
	{
		GameObject go = Game.Place("KitchenTap", spot, "hahn_main/particlesWasserhahn", "hebel1", "hebel2");
		Usable(go, "hebel1", new Vector3(-0.1f, 0f, 0f));
		Usable(go, "hebel2", new Vector3(0.1f, 0f, 0f));
		MIVEZOAudioSource water = go.AddComponent<MIVEZOAudioSource>();
		water.soundFile = Resources.Load<AudioClip>("wasserhahnLaeuft");
		water.loopSound = true;
		ObjectWasserhahn tap = go.AddComponent<ObjectWasserhahn>();
		tap.waschbeckenType = ObjectWasserhahn.WaschbeckenType.KUECHE;
		go.SetActive(true);
		return tap;
	}

	[Fact]
	public void TapLeverTurnsTheWaterOnAndOff()
	{
		Game.Play(0);
		ObjectWasserhahn tap = KitchenTap();
		GameObject water = GameObject.Find("KitchenTap/hahn_main/particlesWasserhahn");

		Game.Use("KitchenTap/hebel1");
		Assert.True(Game.Printed("[sound] wasserhahnAuf"));
		Assert.True(Game.WaitFor(() => water.activeSelf, 2f));
		Commands.Wait(0.1f);
		Assert.True(Game.Printed("[sound] wasserhahnLaeuft"));

		Game.Use("KitchenTap/hebel1");
		Assert.True(Game.Printed("[sound] wasserhahnZu"));
		Assert.True(Game.WaitFor(() => !water.activeSelf, 2f));
		Assert.Equal(0, tap.modeHebel1);
	}

	[Fact]
	public void DrippingTapDripsUntilALeverIsUsed()
	{
		Game.Play(0);
		ObjectWasserhahn tap = KitchenTap();
		Commands.Wait(Commands.FrameStep);

		tap.doDripping = true;
		Assert.True(Game.WaitFor(() => Count("[sound] wasserhahnTropft") >= 2, 4f));
		Game.Use("KitchenTap/hebel2");
		Assert.True(Game.WaitFor(() => !tap.doDripping, 2f));
	}

	static ObjectDunstabzug Hood()
	{
		GameObject go = Game.Place("Hood", spot, "light", "dunstabzug_schalter", "dunstabzug_lampe_an", "dunstabzug_lampe_aus");
		go.transform.Find("dunstabzug_schalter").gameObject.AddComponent<HighlightableObject>();
		ObjectDunstabzug hood = go.AddComponent<ObjectDunstabzug>();
		go.SetActive(true);
		return hood;
	}

	[Fact]
	public void HoodSwitchTurnsItsLampOnAndOff()
	{
		Game.Play(0);
		ObjectDunstabzug hood = Hood();
		Transform switchTransform = hood.transform.Find("dunstabzug_schalter");
		Commands.Wait(Commands.FrameStep);
		Assert.Equal(5f, Mathf.DeltaAngle(0f, switchTransform.localEulerAngles.y), 1);

		Game.Use("Hood/dunstabzug_schalter");
		Assert.True(Game.Printed("[sound] lightswitchOn"));
		Assert.True(hood.transform.Find("light").gameObject.activeSelf);
		Assert.True(hood.transform.Find("dunstabzug_lampe_an").gameObject.activeSelf);
		Assert.True(GameGlobals.statusDunstabzug);
		Assert.Equal(-5f, Mathf.DeltaAngle(0f, switchTransform.localEulerAngles.y), 1);

		Game.Use("Hood/dunstabzug_schalter");
		Assert.True(Game.Printed("[sound] lightswitchOff"));
		Assert.False(hood.transform.Find("light").gameObject.activeSelf);
		Assert.False(GameGlobals.statusDunstabzug);
	}

	[Fact]
	public void HoodLampGoesOutInAPowerFailureAndItsSwitchClicksDead()
	{
		Game.Play(0);
		ObjectDunstabzug hood = Hood();
		GameObject light = hood.transform.Find("light").gameObject;
		Game.Use("Hood/dunstabzug_schalter");

		GameGlobals.electricalLightEnabled = false;
		Commands.Wait(Commands.FrameStep);
		Assert.False(light.activeSelf);
		Assert.True(hood.transform.Find("dunstabzug_lampe_aus").gameObject.activeSelf);

		Commands.Run("press E");
		Assert.True(Game.Printed("[sound] lightswitchDeadOff"));
		Commands.Run("press E");
		Assert.True(Game.Printed("[sound] lightswitchDeadOn"));
		Assert.False(light.activeSelf);
	}

	// what MainGame does at a chapter's end: saves for the next chapter and loads the main scene, which loads the savegame
	static void NextChapter()
	{
		GameGlobals.chapterIndex = 1;
		Assert.Equal(0, Savegames.Save(1));
		EngineHost.LoadScene(GameGlobals.LevelMainScene);
		Assert.True(Game.WaitFor(() => GameGlobals.mainGameState == GameGlobals.MainGameState.MAIN, 5f));
	}

	[Fact]
	public void DoorLocksWindowToiletsAndHoodComeBackFromTheSavegameInTheNextChapter()
	{
		Game.Play(0);
		ObjectWindow slammed = Window("Window", ObjectWindow.WINDOW_TYPE.NORMAL, 2);
		slammed.transform.position = new Vector3(-5f, 1f, -5f);
		slammed.windowSlamOpen = true;
		ToiletUpstairs().transform.position = spot + new Vector3(0f, 0f, -0.8f);
		Hood().transform.position = spot + new Vector3(0f, 0.6f, 0f);
		Door("Door", 2, locked: true, keyID: 4).transform.position = new Vector3(0f, 0f, 0.8f);
		Door("Cellar", 3, locked: true).transform.position = new Vector3(-5f, 0f, 5f);
		GameGlobals.collectedKeyList[4] = true;
		Game.Use("ToiletUpstairs/deckel");
		Game.Use("Hood/dunstabzug_schalter");
		Game.Use("Door/griff_vorne");
		Commands.Wait(1f);

		NextChapter();
		ObjectWindow window = Window("Window", ObjectWindow.WINDOW_TYPE.NORMAL, 2);
		ObjectToiletteOben toilet = ToiletUpstairs().GetComponent<ObjectToiletteOben>();
		ObjectToiletteUnten toiletDown = ToiletDownstairs().GetComponent<ObjectToiletteUnten>();
		ObjectDunstabzug hood = Hood();
		ObjectDoor door = Door("Door", 2, locked: true, keyID: 4);
		ObjectDoor cellar = Door("Cellar", 3, locked: false);
		Commands.Wait(Commands.FrameStep);
		Assert.Equal(ObjectWindow.WINDOW_MODE.WINDOW_IS_OPEN, window.windowModeLeft1);
		Assert.Equal(ObjectWindow.WINDOW_MODE.WINDOW_IS_OPEN, window.windowModeRight1);
		Assert.Equal(2, toilet.deckelMode);
		Assert.Equal(0, toiletDown.deckelMode);
		Assert.Equal(1, hood.mode);
		Assert.True(hood.transform.Find("light").gameObject.activeSelf);
		Assert.Equal(-5f, Mathf.DeltaAngle(0f, hood.transform.Find("dunstabzug_schalter").localEulerAngles.y), 1);
		Assert.False(door.doorIsLocked);
		Assert.True(cellar.doorIsLocked);
	}
}
