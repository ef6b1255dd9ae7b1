// Tests of the things the player takes or uses in the house (chapter 1, its counters reset): pickups to the HUD's
// counters and the inventory, notes, cans, fireworks and the objects that only sound; then the rules of full counters,
// chapters and achievements.
using System;
using HighlightingSystem;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class PickupTests
{
	// in reach to the player's front left (the chapter's level-end note lies straight ahead)
	static readonly Vector3 spot = new Vector3(1f, 1.5f, 0.8f);

	// an object the player can target, with the parts the scripts find and a save id, its script set up, then shown
	static T Place<T>(string name, Action<T> setup = null, int itemID = 100) where T : MonoBehaviour
	{
		GameObject go = Game.Place(name, spot);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<HighlightableObject>();
		go.AddComponent<BoxCollider>();
		go.AddComponent<ItemID>().itemID = itemID;
		T script = go.AddComponent<T>();
		setup?.Invoke(script);
		go.SetActive(true);
		return script;
	}

	static GameObject Hud(string path)
	{
		return GameGlobals.uiRoot.transform.Find(path).gameObject;
	}

	// chapter 2 once its start texts have gone (pickups refused with a line only when no text shows; chapter 1's
	// introduction texts last long); chapter 2 loaded without its savegame keeps the counters and the player's place of
	// before: the test sets the counters, the player goes to the start
	static void PlayQuiet()
	{
		Game.Play(1);
		GameGlobals.player.transform.position = new Vector3(2f, 0f, 0f);
		Assert.True(Game.WaitFor(() => GameGlobals.chapterController.mode == 6 && !GameGlobals.hudDisplay.showQuestText, 30f));
	}

	// the taken object's sound, its save flag, and the object gone
	static void AssertTaken(string name, string sound, int itemID = 100)
	{
		Assert.True(Game.Printed("[sound] " + sound));
		Assert.True(GameGlobals.itemCollected[itemID]);
		Assert.Null(GameObject.Find(name));
	}

	[Fact]
	public void TakingACandleCountsItAndShowsItsIconAndText()
	{
		Game.Play(0);
		Place<ObjectCandles>("Candle");

		Game.Use("Candle");
		Commands.Wait(Commands.FrameStep);

		Assert.Equal(1, GameGlobals.candles);
		AssertTaken("Candle", "takeCandle");
		Assert.True(Game.Printed("[text] ID_INTRODUCTION_15"));
		Assert.True(Hud("AnchorPickups/itemCandles").activeSelf);
	}

	[Fact]
	public void TakingAMatchboxAddsFiveMatches()
	{
		Game.Play(0);
		Place<ObjectMatchbox>("Matchbox");

		Game.Use("Matchbox");
		Commands.Wait(Commands.FrameStep);

		Assert.Equal(5, GameGlobals.matches);
		AssertTaken("Matchbox", "takeMatchbox");
		Assert.True(Game.Printed("[text] ID_INTRODUCTION_13"));
		Assert.True(Hud("AnchorPickups/itemMatches").activeSelf);
	}

	[Fact]
	public void TakingAKeyMarksItsIdAndShowsTheKeyIcon()
	{
		Game.Play(0);
		Place<ObjectKey>("Key", k => k.keyID = 5);

		Game.Use("Key");
		Commands.Wait(Commands.FrameStep);

		Assert.True(GameGlobals.collectedKeyList[5]);
		Assert.Equal(1, GameGlobals.keysCollected);
		AssertTaken("Key", "takeKey");
		Assert.True(Hud("AnchorPickups/itemKey").activeSelf);
	}

	[Fact]
	public void TakingAPhotoShowsThePaperIcon()
	{
		Game.Play(0);
		Place<ObjectFoto>("Foto");

		Game.Use("Foto");
		Commands.Wait(Commands.FrameStep);

		AssertTaken("Foto", "takePaper");
		Assert.True(Hud("AnchorPickups/itemPaper").activeSelf);
	}

	[Fact]
	public void TakingTheAxeRemovesIt()
	{
		Game.Play(0);
		Place<ObjectAxe>("Axe");

		Game.Use("Axe");

		AssertTaken("Axe", "takeAxe");
	}

	[Fact]
	public void TakingTheRagPutsItInTheInventoryWithTheFirstTimeHint()
	{
		Game.Play(0);
		Place<ObjectLappen>("Lappen");

		Game.Use("Lappen");
		Commands.Wait(Commands.FrameStep);

		AssertTaken("Lappen", "takeObject");
		Assert.True(GameGlobals.itemInInventory[(int)InventoryController.InventoryIcon.Lappen]);
		Assert.Equal((int)InventoryController.InventoryIcon.Lappen, GameGlobals.currentSelectedInventoryItem);
		Assert.True(Game.Printed("[text] ID_INTRODUCTION_20"));
	}

	[Fact]
	public void TheSpinningTopStaysHiddenInItsChapterTillShownThenGoesIntoTheInventory()
	{
		Game.Play(0);
		ObjectKreisel top = Place<ObjectKreisel>("Kreisel", k => k.chapterToAppear = ObjectKreisel.FirstAppearanceInChapter.Chapter1);
		Commands.Wait(Commands.FrameStep);
		Assert.False(top.gameObject.activeSelf);

		top.gameObject.SetActive(true);
		Game.Use("Kreisel");

		AssertTaken("Kreisel", "takeObject");
		Assert.True(GameGlobals.itemInInventory[(int)InventoryController.InventoryIcon.Kreisel]);
	}

	[Fact]
	public void TheMusicBoxStaysHiddenInItsChapterTillShownThenGoesIntoTheInventory()
	{
		Game.Play(0);
		ObjectSpieluhr box = Place<ObjectSpieluhr>("Spieluhr", s => s.chapterToAppear = ObjectSpieluhr.FirstAppearanceInChapter.Chapter1);
		Commands.Wait(Commands.FrameStep);
		Assert.False(box.gameObject.activeSelf);

		box.gameObject.SetActive(true);
		Game.Use("Spieluhr");

		AssertTaken("Spieluhr", "takeObject");
		Assert.True(GameGlobals.itemInInventory[(int)InventoryController.InventoryIcon.Spieluhr]);
	}

	[Fact]
	public void TakingAnEggPutsItsKindInTheInventory()
	{
		Game.Play(0);
		Place<Egg>("Egg", e => e.eggtype = Egg.EggType.White02);

		Game.Use("Egg");

		AssertTaken("Egg", "takeEgg");
		Assert.True(GameGlobals.itemInInventory[(int)InventoryController.InventoryIcon.Egg05White]);
		Assert.False(GameGlobals.itemInInventory[(int)InventoryController.InventoryIcon.Egg02Brown]);
	}

	[Fact]
	public void TheHamsterIdlesOrEatsAndIsTakenByItsBody()
	{
		Game.Play(0);
		GameObject hamster = Game.Place("Hamster", spot, "hamster_mesh");
		hamster.AddComponent<Animation>();
		hamster.AddComponent<ItemID>().itemID = 100;
		hamster.transform.Find("hamster_mesh").gameObject.AddComponent<HighlightableObject>();
		hamster.AddComponent<ObjectHamster>();
		hamster.SetActive(true);
		Animation animation = hamster.GetComponent<Animation>();

		Commands.Wait(Commands.FrameStep);
		Assert.True(animation.IsPlaying("idle") || animation.IsPlaying("eat"));

		Game.Use("Hamster");
		AssertTaken("Hamster", "takeHamster");
		Assert.True(GameGlobals.itemInInventory[(int)InventoryController.InventoryIcon.Hamster]);
	}

	[Fact]
	public void TheCagedHamsterPlaysIdleAndEatClipsAtRandom()
	{
		Game.Play(0);
		GameObject hamster = Game.Place("hamster", spot);
		Animation animation = hamster.AddComponent<Animation>();
		animation["idle"].speed = 20f;
		animation["eat"].speed = 20f;
		hamster.AddComponent<HamsterAnimation>();
		hamster.SetActive(true);

		bool idle = false, eat = false;
		Assert.True(Game.WaitFor(() => (idle |= animation.IsPlaying("idle")) & (eat |= animation.IsPlaying("eat")), 3f));
	}

	[Fact]
	public void ReadingANoteFreezesThePlayerSpeaksItsTextsAndRevealsAnObjectAndInteractStopsItsRereading()
	{
		Game.Play(0);
		GameObject revealed = Game.Place("revealed", Vector3.zero);
		ObjectLetter letter = Place<ObjectLetter>("Letter", l =>
		{
			l.chapterToAppear = ObjectLetter.FirstAppearanceInChapter.Chapter1;
			l.autoReadText = true;
			l.hasHeadline = true;
			l.headlineText = "ID_NOTIZ_HEADLINE";
			l.textIDs = new[] { "ID_NOTIZ_02_2", "ID_NOTIZ_02_3" };
			l.activeObjectAfterReading = true;
			l.objectToActivate = revealed;
		});
		Commands.Wait(Commands.FrameStep);
		Assert.False(letter.gameObject.activeSelf);
		letter.gameObject.SetActive(true);

		Game.Use("Letter");
		Commands.Wait(Commands.FrameStep);
		Assert.True(GameGlobals.playerDisabled);
		Assert.True(Game.Printed("[sound] ID_NOTIZ_02_2"));
		Assert.True(Game.Printed("[text] ID_NOTIZ_HEADLINE"));
		Assert.True(Hud("AnchorPickups/itemPaper").activeSelf);

		Assert.True(Game.WaitFor(() => !GameGlobals.playerDisabled, 15f));
		Assert.True(Game.Printed("[text] ID_NOTIZ_02_2"));
		Assert.True(Game.Printed("[sound] ID_NOTIZ_02_3"));
		Assert.True(Game.Printed("[text] ID_NOTIZ_02_3"));
		Assert.True(revealed.activeSelf);
		Assert.Equal(0, letter.mode);
		Assert.True(letter.GetComponent<Renderer>().enabled);

		Game.Use("Letter");
		Commands.Wait(Commands.FrameStep);
		Assert.Equal(2, letter.mode);
		Commands.Run("press E");
		Assert.False(GameGlobals.playerDisabled);
		Assert.Equal(0, letter.mode);
	}

	[Fact]
	public void DrinkingACanQuenchesThirst()
	{
		Game.Play(0);
		GameGlobals.durst = 0.6f;
		Place<ObjectCan>("Can");

		Game.Use("Can");

		Assert.Equal(0.1f, GameGlobals.durst, 3);
		Assert.Equal(1, GameGlobals.cansDrunken);
		AssertTaken("Can", "takeCan");
	}

	// a rocket in the garden (room 0, where its sounds belong) with the player beside it; its burst: the flare that
	// lights up and bangs, and the coloured balls and rings
	static ObjectFeuerwerk Rocket(int itemID = 100)
	{
		GameGlobals.roomInfo.useStaticValues = true;
		GameGlobals.roomInfo.staticRoomID = 0;
		GameObject go = Game.Place("Feuerwerk", spot, "particlesStart");
		go.AddComponent<MeshRenderer>();
		go.AddComponent<HighlightableObject>();
		go.AddComponent<BoxCollider>();
		go.AddComponent<ItemID>().itemID = itemID;
		ObjectFeuerwerk rocket = go.AddComponent<ObjectFeuerwerk>();
		rocket.transform.Find("particlesStart").gameObject.SetActive(false);
		GameObject flare = Game.Place("flare", Vector3.zero, "light");
		flare.AddComponent<MeshRenderer>();
		flare.transform.Find("light").gameObject.AddComponent<Light>();
		flare.AddComponent<FireworkExplosionFlare>();
		rocket.explosionLight = flare;
		rocket.feuerwehrBallBlue = rocket.feuerwehrBallRed = rocket.feuerwehrBallGreen = Game.Place("ball", Vector3.zero);
		rocket.feuerwehrRingBlue = rocket.feuerwehrRingRed = rocket.feuerwehrRingGreen = Game.Place("ring", Vector3.zero);
		go.SetActive(true);
		return rocket;
	}

	[Fact]
	public void AFireworkLitWithAMatchFliesAndBursts()
	{
		Game.Play(0);
		GameGlobals.matches = 1;
		GameObject go = Rocket().gameObject;

		Game.Use("Feuerwerk");
		Assert.Equal(0, GameGlobals.matches);
		Assert.Equal(1, GameGlobals.firedRockets);
		Assert.True(go.transform.Find("particlesStart").gameObject.activeSelf);
		Assert.False(go.GetComponent<BoxCollider>().enabled);
		Assert.True(Game.Printed("[sound] fireworkStart"));

		Commands.Wait(1f);
		Assert.True(go.transform.position.y > spot.y + 2f);
		Assert.True(Game.WaitFor(() => go == null, 5f));
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] fireworkExplode"), 1f));
		Assert.True(GameGlobals.itemCollected[100]);
	}

	// an object that only sounds when used (in the bathroom, where the duck's sound belongs): once, and again when
	// its sound has ended
	static void PlaysOnceTillItsSoundHasEnded<T>(string sound, Action<T> setup = null) where T : MonoBehaviour
	{
		Game.Play(0);
		GameGlobals.roomInfo.useStaticValues = true;
		GameGlobals.roomInfo.staticRoomID = RoomInfo.Room.BADEZIMMER;
		BoxCollider collider = Place<T>("Thing", setup).GetComponent<BoxCollider>();

		Game.Use("Thing");
		Game.Use("Thing");
		Assert.Single(Game.lines.FindAll(l => l == "[sound] " + sound));
		Assert.False(collider.enabled);

		Assert.True(Game.WaitFor(() => collider.enabled, 3f));
		Game.Use("Thing");
		Assert.Equal(2, Game.lines.FindAll(l => l == "[sound] " + sound).Count);
	}

	[Fact]
	public void ThePianoPlaysOnceTillItsSoundHasEnded() { PlaysOnceTillItsSoundHasEnded<ObjectKlavier>("playPiano"); }

	[Fact]
	public void TheGuitarPlaysOnceTillItsSoundHasEnded() { PlaysOnceTillItsSoundHasEnded<ObjectGitarre>("playGuitar"); }

	[Fact]
	public void TheRubberDuckSqueaksOnceTillItsSoundHasEnded() { PlaysOnceTillItsSoundHasEnded<ObjectGummiente>("clownNose"); }

	[Fact]
	public void TheSoapDispenserSoundsOnceTillItsSoundHasEnded() { PlaysOnceTillItsSoundHasEnded<ObjectSeifenspender>("seifenspender", s => s.roomID = RoomInfo.Room.BADEZIMMER); }

	[Fact]
	public void TheSprayCanHissesOnceTillItsSoundHasEnded() { PlaysOnceTillItsSoundHasEnded<ObjectSpraydose>("spraydose", s => s.roomID = RoomInfo.Room.BADEZIMMER); }

	[Fact]
	public void TheVibratorGetsTheWifesLinesInTurn()
	{
		Game.Play(0);
		Place<ObjectVibrator>("Vibrator");

		Game.Use("Vibrator");
		string first = Game.lines.Find(l => l.StartsWith("[sound] ID_WIFE_4"));
		Commands.Wait(Commands.FrameStep);
		Assert.False(GameObject.Find("Vibrator").GetComponent<BoxCollider>().enabled);
		Assert.True(Game.WaitFor(() => GameObject.Find("Vibrator").GetComponent<BoxCollider>().enabled, 5f));
		Game.Use("Vibrator");
		Commands.Wait(Commands.FrameStep);

		int n = first[first.Length - 1] - '0';
		Assert.True(Game.Printed("[sound] ID_WIFE_4" + (n == 6 ? 3 : n + 1)));
		Assert.Equal(2, GameGlobals.numVibratorUsage);
	}

	[Fact]
	public void AFullCounterRefusesThePickupWithTheWifesLine()
	{
		PlayQuiet();
		GameGlobals.flashlightCollected = true;
		GameGlobals.batteries = 5;
		GameGlobals.candles = 5;
		GameGlobals.matches = 8;

		Place<ObjectBattery>("Battery5");
		Game.Use("Battery5");
		Assert.True(Game.Printed("[sound] ID_WIFE_27"));
		Assert.Equal(5, GameGlobals.batteries);
		Assert.NotNull(GameObject.Find("Battery5"));
		Object.Destroy(GameObject.Find("Battery5"));
		Assert.True(Game.WaitFor(() => !GameGlobals.hudDisplay.showQuestText, 6f));

		Place<ObjectCandles>("Candle5");
		Game.Use("Candle5");
		Assert.True(Game.Printed("[sound] ID_WIFE_28"));
		Assert.Equal(5, GameGlobals.candles);
		Object.Destroy(GameObject.Find("Candle5"));
		Assert.True(Game.WaitFor(() => !GameGlobals.hudDisplay.showQuestText, 6f));

		Place<ObjectMatchbox>("Matchbox10", m => m.dontDestroyOnCollect = true);
		Game.Use("Matchbox10");
		Assert.Equal(10, GameGlobals.matches);
		Assert.True(Game.WaitFor(() => !GameGlobals.hudDisplay.showQuestText, 6f));
		Game.Use("Matchbox10");
		Assert.True(Game.Printed("[sound] ID_WIFE_26"));
		Assert.Equal(10, GameGlobals.matches);
	}

	[Fact]
	public void ItemsOfOtherChaptersOrAlreadyCollectedAreRemoved()
	{
		Game.Play(0);
		GameGlobals.itemCollected[101] = true;
		Place<ObjectKreisel>("Kreisel19", k => k.chapterToAppear = ObjectKreisel.FirstAppearanceInChapter.Chapter19);
		Place<ObjectSpieluhr>("Spieluhr20", s => s.chapterToAppear = ObjectSpieluhr.FirstAppearanceInChapter.Chapter20);
		Place<ObjectLetter>("Letter5", l => l.chapterToAppear = ObjectLetter.FirstAppearanceInChapter.Chapter5);
		Place<ObjectAxe>("AxeOfChapter2", a => a.GetComponent<ItemID>().appearInChapter = MainGame.Chapter.chapter_02);
		Place<ObjectAxe>("AxeTaken", null, 101);
		Place<ObjectAxe>("AxeHere", a => a.GetComponent<ItemID>().appearInChapter = MainGame.Chapter.chapter_01, 102);
		Commands.Wait(Commands.FrameStep);

		foreach (string name in new[] { "Kreisel19", "Spieluhr20", "Letter5", "AxeOfChapter2", "AxeTaken" })
			Assert.Null(GameObject.Find(name));
		Assert.NotNull(GameObject.Find("AxeHere"));
	}

	[Fact]
	public void AFullOrBeerCanIsRefusedWithTheWifesLine()
	{
		Game.Play(0);
		GameGlobals.durst = 0.2f;
		Place<ObjectCan>("Can");
		Game.Use("Can");
		Assert.True(Game.Printed("[sound] ID_WIFE_11"));
		Commands.Wait(Commands.FrameStep);
		Assert.False(GameObject.Find("Can").GetComponent<BoxCollider>().enabled);
		Assert.Equal(0, GameGlobals.cansDrunken);

		GameGlobals.durst = 0.6f;
		Object.Destroy(GameObject.Find("Can"));
		Assert.True(Game.WaitFor(() => GameGlobals.vocalDrinking == null, 5f));
		Place<ObjectCan>("Beer", c => c.isBeer = true);
		Game.Use("Beer");
		Assert.True(Game.Printed("[sound] ID_WIFE_12"));
		Assert.Equal(0, GameGlobals.cansDrunken);
		Assert.NotNull(GameObject.Find("Beer"));
	}

	[Fact]
	public void AFireworkWithoutMatchesIsRefusedTillTheLineHasEnded()
	{
		PlayQuiet();
		GameGlobals.matches = 0;
		GameGlobals.firedRockets = 0;
		ObjectFeuerwerk rocket = Rocket();

		Game.Use("Feuerwerk");
		Assert.True(Game.Printed("[sound] ID_WIFE_05"));
		Assert.Equal(0, GameGlobals.firedRockets);
		Assert.Equal(1, rocket.mode);
		Assert.False(rocket.GetComponent<BoxCollider>().enabled);
		Assert.True(Game.WaitFor(() => rocket.mode == 0 && rocket.GetComponent<BoxCollider>().enabled, 6f));
	}

	[Fact]
	public void AchievementsComeAtTheCansDrunkTheRocketsFiredAndTheVibratorsUses()
	{
		Game.Play(0);
		GameGlobals.durst = 0.6f;
		GameGlobals.cansDrunken = 25;
		GameGlobals.matches = 1;
		GameGlobals.firedRockets = 9;
		GameGlobals.numVibratorUsage = 24;

		Place<ObjectCan>("Can");
		Game.Use("Can");
		Assert.True(Game.Printed("[achievement] ACH_0011_THIRSTY"));

		Rocket(101);
		Game.Use("Feuerwerk");
		Assert.True(Game.Printed("[achievement] ACH_0007_FIREWORK"));
		Assert.True(Game.Printed("[sound] ID_WIFE_29"));

		Place<ObjectVibrator>("Vibrator", null, 102);
		Game.Use("Vibrator");
		Assert.True(Game.Printed("[achievement] ACH_0016_VIBRATOR"));
	}
}
