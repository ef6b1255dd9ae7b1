// Tests of the doors, windows and furniture the player uses in the main scene (chapter 1): doors and their keys,
// drawers, cupboards, the fridge, the steel cabinet, the swing door, windows, toilets, taps and the cooker hood.
using System.Linq;
using UnityEngine;
using Xunit;

public class DoorsAndFurnitureTests
{
	// the player stood 1.2 m north of the named part of the house (whose furniture faces north), within its room
	internal static void Before(string name)
	{
		Vector3 at = GameObject.Find(name).transform.position;
		GameGlobals.player.transform.position = new Vector3(at.x, 0f, at.z + 1.2f);
	}

	internal static void Use(string name)
	{
		Before(name);
		Game.Use(name);
	}

	static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	static void WalkAway()
	{
		GameGlobals.player.transform.position = Scenes.houseOffset + new Vector3(6f, 0f, -6f);
	}

	static int Count(string line)
	{
		return Game.lines.FindAll(l => l == line).Count;
	}

	[Fact]
	public void DoorOpensOnInteractAndClosesOnceThePlayerHasLeft()
	{
		Game.Play(0);
		ObjectDoor door = Find<ObjectDoor>("Wohnzimmertuer");

		Use("Wohnzimmertuer/griff_vorne");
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
		ObjectDoor door = Find<ObjectDoor>("Kellertuer");

		Use("Kellertuer/griff_vorne");
		Assert.True(Game.Printed("[sound] doorWoodLocked"));
		Assert.True(GameGlobals.hudDisplay.showLockSymbol);
		Assert.True(Game.WaitFor(() => door.doorMode == 0, 1f));
		Assert.True(door.doorIsClosed);
		Assert.True(GameGlobals.doorIsLockedStatus[22]);

		GameGlobals.collectedKeyList[1] = true;
		GameGlobals.keysCollected = 1;
		Use("Kellertuer/griff_vorne");
		Assert.True(Game.Printed("[sound] doorWoodUnlock"));
		Assert.False(GameGlobals.collectedKeyList[1]);
		Assert.Equal(0, GameGlobals.keysCollected);
		Assert.False(GameGlobals.doorIsLockedStatus[22]);
		Assert.True(Game.WaitFor(() => door.doorMode == 3, 3f));
	}

	[Fact]
	public void DoorWithoutAKeyIDNeverOpens()
	{
		Game.Play(0);
		ObjectDoor door = Find<ObjectDoor>("Haustuer");
		GameGlobals.collectedKeyList[0] = true;

		Use("Haustuer/griff_vorne");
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
		ObjectDoor door = Find<ObjectDoor>("Garagentor_links");
		ObjectDoor second = door.secondDoor;

		Use("Garagentor_links/griff_vorne");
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
		ObjectDrawer drawer = Find<ObjectDrawer>("Schublade");
		float z = drawer.transform.position.z;

		Use("Schublade");
		Assert.True(Game.Printed("[sound] drawerOpen"));
		Assert.True(Game.WaitFor(() => drawer.mode == 2, 2f));
		Assert.Equal(z + 0.3f, drawer.transform.position.z, 3);

		Use("Schublade");
		Assert.True(Game.Printed("[sound] drawerClose"));
		Assert.True(Game.WaitFor(() => drawer.mode == 0, 2f));
		Assert.Equal(z, drawer.transform.position.z, 3);
	}

	[Fact]
	public void CupboardDoorSwingsOpenAndShut()
	{
		Game.Play(0);
		ObectCupboardDoor cupboard = Find<ObectCupboardDoor>("Kuechenschrank");

		Use("Kuechenschrank");
		Assert.True(Game.Printed("[sound] cupboardOpen"));
		Assert.True(Game.WaitFor(() => cupboard.mode == 2, 2f));
		Assert.Equal(90f, cupboard.transform.localEulerAngles.y, 1);

		Use("Kuechenschrank");
		Assert.True(Game.Printed("[sound] cupboardClose"));
		Assert.True(Game.WaitFor(() => cupboard.mode == 0, 2f));
		Assert.Equal(0f, cupboard.transform.localEulerAngles.y, 1);
	}

	[Fact]
	public void FridgeDoorSwingsNinetyDegreesFromWhereItStands()
	{
		Game.Play(0);
		ObjectFridgeDoor door = Find<ObjectFridgeDoor>("Kuehlschrank/kuehlschrank_tuere_oben");

		Use("Kuehlschrank/kuehlschrank_tuere_oben/griff");
		Assert.True(Game.Printed("[sound] fridgeOpen"));
		Assert.True(Game.WaitFor(() => door.mode == 2, 2f));
		Assert.Equal(-90f, Mathf.DeltaAngle(0f, door.transform.localEulerAngles.y), 1);

		Use("Kuehlschrank/kuehlschrank_tuere_oben/griff");
		Assert.True(Game.Printed("[sound] fridgeClose"));
		Assert.True(Game.WaitFor(() => door.mode == 0, 2f));
		Assert.InRange(Mathf.DeltaAngle(0f, door.transform.localEulerAngles.y), -3f, 1f);
	}

	[Fact]
	public void FridgeLightIsOnWhileTheUpperDoorIsOpenAndThereIsPower()
	{
		Game.Play(0);
		GameObject light = GameObject.Find("Kuehlschrank").transform.Find("light").gameObject;
		Assert.False(light.activeSelf);

		Use("Kuehlschrank/kuehlschrank_tuere_oben/griff");
		Commands.Wait(Commands.FrameStep);
		Assert.True(light.activeSelf);

		GameGlobals.electricalLightEnabled = false;
		Commands.Wait(Commands.FrameStep);
		Assert.False(light.activeSelf);
	}

	[Fact]
	public void SteelCabinetOpensAndCloses()
	{
		Game.Play(0);
		ObjectStahlschrank cabinet = Find<ObjectStahlschrank>("Stahlschrank");

		Use("Stahlschrank/tuere");
		Assert.True(Game.Printed("[sound] stahlschrankOpen"));
		Assert.True(Game.WaitFor(() => cabinet.mode == 2, 2f));
		Assert.Equal(95f, cabinet.transform.Find("tuere").localEulerAngles.y, 1);

		Use("Stahlschrank/tuere");
		Assert.True(Game.WaitFor(() => cabinet.mode == 0, 2f));
		Assert.True(Game.Printed("[sound] stahlschrankClose"));
	}

	[Fact]
	public void LockedSteelCabinetNeedsItsKey()
	{
		Game.Play(0, "Stahlschrank.doorIsLocked=true");
		ObjectStahlschrank cabinet = Find<ObjectStahlschrank>("Stahlschrank");

		Use("Stahlschrank/tuere");
		Assert.True(Game.Printed("[sound] stahlschrankLocked"));
		Assert.True(GameGlobals.hudDisplay.showLockSymbol);
		Assert.Equal(4, cabinet.mode);
		Assert.True(Game.WaitFor(() => cabinet.mode == 0, 3f));

		GameGlobals.collectedKeyList[2] = true;
		Use("Stahlschrank/tuere");
		Assert.True(Game.Printed("[sound] stahlschrankUnlock"));
		Assert.False(GameGlobals.doorIsLockedStatus[25]);
		Assert.False(GameGlobals.collectedKeyList[2]);
		Assert.True(Game.WaitFor(() => cabinet.mode == 2, 5f));
	}

	[Fact]
	public void SwingDoorOpensAHundredDegreesAndSwingsBackOnceThePlayerHasGone()
	{
		Game.Play(0);
		ObjectSwingDoor door = Find<ObjectSwingDoor>("Schwingtuer");

		Use("Schwingtuer/griff1");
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
		Game.Play(0, "Schwingtuer.doorIsLocked=true");
		ObjectSwingDoor door = Find<ObjectSwingDoor>("Schwingtuer");

		Before("Schwingtuer/griff1");
		Commands.Run("look Schwingtuer/griff1");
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

	[Fact]
	public void WindowSashOpensAndClosesOnItsHandle()
	{
		Game.Play(0);
		ObjectWindow window = Find<ObjectWindow>("Fenster_Flur_01");

		Use("Fenster_Flur_01/fensterfluegel_links/griff");
		Assert.True(Game.Printed("[sound] windowOpen"));
		Assert.True(Game.WaitFor(() => window.windowModeLeft1 == ObjectWindow.WINDOW_MODE.WINDOW_IS_OPEN, 2f));
		Assert.Equal(ObjectWindow.WINDOW_MODE.WINDOW_IS_CLOSED, window.windowModeRight1);
		Assert.Equal(0.5f, window.windowOpenValue, 3);
		Assert.Equal((int)ObjectWindow.WINDOW_MODE.WINDOW_IS_OPEN, GameGlobals.windowLeft1Status[0]);

		Use("Fenster_Flur_01/fensterfluegel_links/griff");
		Assert.True(Game.Printed("[sound] windowClose"));
		Assert.True(Game.WaitFor(() => window.windowModeLeft1 == ObjectWindow.WINDOW_MODE.WINDOW_IS_CLOSED, 2f));
		Assert.Equal(0f, window.windowOpenValue);
	}

	[Fact]
	public void DoubleWindowSlammedOpenIsFullyOpen()
	{
		Game.Play(0);
		ObjectWindow window = Find<ObjectWindow>("Fenster_Flur_02");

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
		ObjectWindow window = Find<ObjectWindow>("Fenster_Flur_01");
		Use("Fenster_Flur_01/fensterfluegel_links/griff");
		Commands.Wait(0.5f);

		window.windowSlamClose = true;
		Assert.True(Game.WaitFor(() => window.windowModeLeft1 == ObjectWindow.WINDOW_MODE.WINDOW_LOCKED, 2f));
		Assert.True(Game.Printed("[sound] doorHardClose"));
		Assert.Equal(0f, window.windowOpenValue);
		Game.Use("Fenster_Flur_01/fensterfluegel_links/griff");
		Assert.True(Game.Printed("[sound] windowLocked"));
		Assert.Equal(ObjectWindow.WINDOW_MODE.WINDOW_LOCKED, window.windowModeLeft1);

		window.windowLocked = false;
		Commands.Wait(Commands.FrameStep);
		Game.Use("Fenster_Flur_01/fensterfluegel_links/griff");
		Assert.Equal(ObjectWindow.WINDOW_MODE.WINDOW_IS_OPENING, window.windowModeLeft1);
	}

	[Fact]
	public void AWindowInThePlayersRoomSlamsOpen()
	{
		Game.Play(1, "chapter_02.effectWindowSlamEnabled=true", "chapter_02.windowSlamMinDelay=0.3", "chapter_02.windowSlamMaxDelay=0.3");
		ObjectWindow[] windows = Object.FindObjectsOfType<ObjectWindow>();
		Game.Room(3);
		Commands.Wait(1f);
		Assert.DoesNotContain(windows, w => w.windowModeLeft1 != ObjectWindow.WINDOW_MODE.WINDOW_IS_CLOSED);
		Game.Room(1);
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] windowSlamOpen"), 1f));
		Assert.Contains(windows, w => w.roomID == 1 && w.windowModeLeft1 == ObjectWindow.WINDOW_MODE.WINDOW_SLAM_OPEN);
	}

	[Fact]
	public void UpstairsToiletLidOpensOnInteractAndShutsWhenAsked()
	{
		Game.Play(0);
		ObjectToiletteOben toilet = Find<ObjectToiletteOben>("ToiletteOben");

		Use("ToiletteOben/deckel");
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
		ObjectToiletteUnten toilet = Find<ObjectToiletteUnten>("ToiletteUnten");

		Use("ToiletteUnten/deckel");
		Assert.True(Game.Printed("[sound] toiletteAuf"));
		Assert.True(Game.WaitFor(() => GameGlobals.toiletteUntenOffen, 2f));

		Use("ToiletteUnten/spuelung_halterung/null/spuelung_griff");
		Assert.True(Game.Printed("[sound] toiletteSpuelung"));
		Assert.Equal(1, toilet.griffMode);
		Assert.True(Game.WaitFor(() => toilet.griffMode == 0, 5f));
	}

	[Fact]
	public void TapLeverTurnsTheWaterOnAndOff()
	{
		Game.Play(0);
		ObjectWasserhahn tap = Find<ObjectWasserhahn>("Spuele");
		GameObject water = tap.transform.Find("hahn_main/particlesWasserhahn").gameObject;

		Use("Spuele/hebel1");
		Assert.True(Game.Printed("[sound] wasserhahnAuf"));
		Assert.True(Game.WaitFor(() => water.activeSelf, 2f));
		Commands.Wait(0.1f);
		Assert.True(Game.Printed("[sound] wasserhahnLaeuft"));
		// heard in the kitchen, muffled in the hall, not in room 4
		MIVEZOAudioSource sound = tap.GetComponent<MIVEZOAudioSource>();
		Assert.Equal(1f, sound.roomVolume);
		Commands.Run("go Flashlight");
		Assert.Equal(0.25f, sound.roomVolume);
		Commands.Run("go Wanduhr");
		Assert.Equal(0f, sound.roomVolume);

		Use("Spuele/hebel1");
		Assert.True(Game.Printed("[sound] wasserhahnZu"));
		Assert.True(Game.WaitFor(() => !water.activeSelf, 2f));
		Assert.Equal(0, tap.modeHebel1);
	}

	[Fact]
	public void DrippingTapDripsUntilALeverIsUsed()
	{
		Game.Play(0);
		ObjectWasserhahn tap = Find<ObjectWasserhahn>("Spuele");
		Before("Spuele/hebel2");

		tap.doDripping = true;
		Assert.True(Game.WaitFor(() => Count("[sound] wasserhahnTropft") >= 2, 4f));
		Game.Use("Spuele/hebel2");
		Assert.True(Game.WaitFor(() => !tap.doDripping, 2f));
	}

	[Fact]
	public void ATapStartsDripping()
	{
		Game.Play(1, "chapter_02.effectWasserhahnTropftEnabled=true", "chapter_02.wasserhahnMinTime=0.5", "chapter_02.wasserhahnMaxTime=0.5");
		ObjectWasserhahn tap = null;
		Assert.True(Game.WaitFor(() => (tap = Object.FindObjectsOfType<ObjectWasserhahn>().FirstOrDefault(t => t.doDripping)) != null, 1f));
		Game.Room(tap.GetComponent<MIVEZOAudioSource>().roomID);
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] wasserhahnTropft"), 4f));
	}

	[Fact]
	public void HoodSwitchTurnsItsLampOnAndOff()
	{
		Game.Play(0);
		ObjectDunstabzug hood = Find<ObjectDunstabzug>("Dunstabzug");
		Transform switchTransform = hood.transform.Find("dunstabzug_schalter");
		Assert.Equal(5f, Mathf.DeltaAngle(0f, switchTransform.localEulerAngles.y), 1);

		Use("Dunstabzug/dunstabzug_schalter");
		Assert.True(Game.Printed("[sound] lightswitchOn"));
		Assert.True(hood.transform.Find("light").gameObject.activeSelf);
		Assert.True(hood.transform.Find("dunstabzug_lampe_an").gameObject.activeSelf);
		Assert.True(GameGlobals.statusDunstabzug);
		Assert.Equal(-5f, Mathf.DeltaAngle(0f, switchTransform.localEulerAngles.y), 1);

		Use("Dunstabzug/dunstabzug_schalter");
		Assert.True(Game.Printed("[sound] lightswitchOff"));
		Assert.False(hood.transform.Find("light").gameObject.activeSelf);
		Assert.False(GameGlobals.statusDunstabzug);
	}

	[Fact]
	public void HoodLampGoesOutInAPowerFailureAndItsSwitchClicksDead()
	{
		Game.Play(0);
		ObjectDunstabzug hood = Find<ObjectDunstabzug>("Dunstabzug");
		GameObject light = hood.transform.Find("light").gameObject;
		Use("Dunstabzug/dunstabzug_schalter");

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

	// what MainGame does at a chapter's end: saves for the next chapter and loads the main scene, which loads the
	// savegame; the next chapter's front door built unlocked, so that its lock is the savegame's
	[Fact]
	public void DoorLocksWindowToiletsAndHoodComeBackFromTheSavegameInTheNextChapter()
	{
		Game.Play(0);
		Find<ObjectWindow>("Fenster_Flur_01").windowSlamOpen = true;
		GameGlobals.collectedKeyList[1] = true;
		Use("ToiletteOben/deckel");
		Use("Dunstabzug/dunstabzug_schalter");
		Use("Kellertuer/griff_vorne");
		Commands.Wait(1f);

		GameGlobals.chapterIndex = 1;
		Assert.Equal(0, Savegames.Save(1));
		Scenes.Arguments(new[] { "Haustuer.doorIsLocked=false" });
		EngineHost.LoadScene(GameGlobals.LevelMainScene);
		Assert.True(Game.WaitFor(() => GameGlobals.mainGameState == GameGlobals.MainGameState.MAIN, 5f));
		ObjectWindow window = Find<ObjectWindow>("Fenster_Flur_01");
		ObjectDunstabzug hood = Find<ObjectDunstabzug>("Dunstabzug");
		Assert.Equal(ObjectWindow.WINDOW_MODE.WINDOW_IS_OPEN, window.windowModeLeft1);
		Assert.Equal(ObjectWindow.WINDOW_MODE.WINDOW_IS_OPEN, window.windowModeRight1);
		Assert.Equal(2, Find<ObjectToiletteOben>("ToiletteOben").deckelMode);
		Assert.Equal(0, Find<ObjectToiletteUnten>("ToiletteUnten").deckelMode);
		Assert.Equal(1, hood.mode);
		Assert.True(hood.transform.Find("light").gameObject.activeSelf);
		Assert.Equal(-5f, Mathf.DeltaAngle(0f, hood.transform.Find("dunstabzug_schalter").localEulerAngles.y), 1);
		Assert.False(Find<ObjectDoor>("Kellertuer").doorIsLocked);
		Assert.True(Find<ObjectDoor>("Haustuer").doorIsLocked);
	}
}
