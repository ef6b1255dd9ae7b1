// Tests of the things the player takes or uses in the house (the main scene's, each in its room): pickups to the HUD's
// counters and the inventory, notes, cans, fireworks and the objects that only sound; then the rules of full counters,
// chapters and achievements.
using UnityEngine;
using Xunit;

public class PickupTests
{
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
		GameGlobals.player.transform.position = Scenes.houseOffset + new Vector3(2f, 0f, 0f);
		Assert.True(Game.WaitFor(() => GameGlobals.chapterController.mode == 6 && !GameGlobals.hudDisplay.showQuestText, 30f));
	}

	// the player takes the object: its sound, its save flag, and the object gone
	static void Take(string name, string sound)
	{
		int itemID = GameObject.Find(name).GetComponent<ItemID>().itemID;
		MinigameTests.Use(name);
		Commands.Wait(Commands.FrameStep);
		Assert.True(Game.Printed("[sound] " + sound));
		Assert.True(GameGlobals.itemCollected[itemID]);
		Assert.Null(GameObject.Find(name));
	}

	// the player of the start walks from the hall to things in other rooms and uses them
	[Fact]
	public void APlayerWalksToThingsInTheirRoomsAndUsesThem()
	{
		PlayQuiet();
		GameGlobals.durst = 0.6f;
		foreach (string line in new[] { "go Gummiente", "press E", "go Dose", "press E", "go Klavier", "press E" })
			Commands.Run(line);
		Assert.True(Game.Printed("[sound] clownNose"));
		Assert.True(Game.Printed("[sound] takeCan"));
		Assert.True(Game.Printed("[sound] playPiano"));
	}

	[Fact]
	public void TakingCandlesCountsThemAndShowsTheirIconAndText()
	{
		Game.Play(0);
		Take("Kerzen", "takeCandle");
		Assert.Equal(1, GameGlobals.candles);
		Assert.True(Game.Printed("[text] ID_INTRODUCTION_15"));
		Assert.True(Hud("AnchorPickups/itemCandles").activeSelf);
	}

	[Fact]
	public void TakingAMatchboxAddsFiveMatches()
	{
		Game.Play(0);
		Take("FireplaceMatchbox", "takeMatchbox");
		Assert.Equal(5, GameGlobals.matches);
		Assert.True(Game.Printed("[text] ID_INTRODUCTION_13"));
		Assert.True(Hud("AnchorPickups/itemMatches").activeSelf);
	}

	[Fact]
	public void TakingTheKeyMarksItsIdAndShowsTheKeyIcon()
	{
		Game.Play(0);
		Take("Schluessel", "takeKey");
		Assert.True(GameGlobals.collectedKeyList[1]);
		Assert.Equal(1, GameGlobals.keysCollected);
		Assert.True(Hud("AnchorPickups/itemKey").activeSelf);
	}

	[Fact]
	public void TakingThePhotoShowsThePaperIcon()
	{
		Game.Play(0);
		Take("Foto", "takePaper");
		Assert.True(Hud("AnchorPickups/itemPaper").activeSelf);
	}

	[Fact]
	public void TakingTheAxeRemovesIt()
	{
		Game.Play(0);
		Take("Axt", "takeAxe");
	}

	[Fact]
	public void TakingTheRagInChapterSeventeenPutsItInTheInventoryWithTheFirstTimeHint()
	{
		Game.Play(16);
		Take("Lappen", "takeObject");
		Assert.True(GameGlobals.itemInInventory[(int)InventoryController.InventoryIcon.Lappen]);
		Assert.Equal((int)InventoryController.InventoryIcon.Lappen, GameGlobals.currentSelectedInventoryItem);
		Assert.True(Game.Printed("[text] ID_INTRODUCTION_20"));
	}

	// chapter 19's note: read, it shows the spinning top, hidden till then, which goes into the inventory
	[Fact]
	public void ReadingANoteFreezesThePlayerSpeaksItsTextsAndShowsTheSpinningTopAndInteractStopsItsRereading()
	{
		Game.Play(18);
		Assert.Null(GameObject.Find("Kreisel"));
		ObjectLetter letter = GameObject.Find("note_19").GetComponent<ObjectLetter>();

		MinigameTests.Use("note_19");
		Commands.Wait(Commands.FrameStep);
		Assert.True(GameGlobals.playerDisabled);
		Assert.True(Game.Printed("[sound] ID_NOTIZ_19_2"));
		Assert.True(Game.Printed("[text] ID_NOTIZ_19_1"));
		Assert.True(Hud("AnchorPickups/itemPaper").activeSelf);

		Assert.True(Game.WaitFor(() => !GameGlobals.playerDisabled, 40f));
		Assert.True(Game.Printed("[text] ID_NOTIZ_19_2"));
		Assert.True(Game.Printed("[sound] ID_NOTIZ_19_9"));
		Assert.True(Game.Printed("[text] ID_NOTIZ_19_9"));
		Assert.Equal(0, letter.mode);
		Assert.True(letter.GetComponent<Renderer>().enabled);

		MinigameTests.Use("note_19");
		Commands.Wait(Commands.FrameStep);
		Assert.Equal(2, letter.mode);
		Commands.Run("press E");
		Assert.False(GameGlobals.playerDisabled);
		Assert.Equal(0, letter.mode);

		Take("Kreisel", "takeObject");
		Assert.True(GameGlobals.itemInInventory[(int)InventoryController.InventoryIcon.Kreisel]);
	}

	[Fact]
	public void TheMusicBoxStaysHiddenInItsChapterTillShownThenGoesIntoTheInventory()
	{
		Game.Play(19);
		GameObject box = GameObject.Find("note_20").GetComponent<ObjectLetter>().objectToActivate;
		Assert.False(box.activeSelf);

		box.SetActive(true);
		Take("Spieluhr", "takeObject");
		Assert.True(GameGlobals.itemInInventory[(int)InventoryController.InventoryIcon.Spieluhr]);
	}

	// the appliances' egg in the kitchen
	[Fact]
	public void TakingAnEggPutsItsKindInTheInventory()
	{
		Game.Play(0);
		Take("EggWhite02", "takeEgg");
		Assert.True(GameGlobals.itemInInventory[(int)InventoryController.InventoryIcon.Egg05White]);
		Assert.False(GameGlobals.itemInInventory[(int)InventoryController.InventoryIcon.Egg02Brown]);
	}

	// the hamster gone from its cage (the chapter's values) turns up in the oven or the fridge when the player is at the cage
	[Fact]
	public void TheHamsterIdlesOrEatsAndIsTakenByItsBody()
	{
		Game.Play(1, "chapter_02.effectHamsterDisappearEnabled=true", "chapter_02.hamsterDisappearMinDelay=0.1", "chapter_02.hamsterDisappearMaxDelay=0.1");
		Game.Room(14);
		GameGlobals.player.transform.position = GameObject.Find("kaefig").transform.position - Vector3.forward;
		Commands.Run("look kaefig");
		Assert.True(Game.WaitFor(() => GameObject.Find("ItemHamster(Clone)") != null, 3f));
		GameObject hamster = GameObject.Find("ItemHamster(Clone)");
		Animation animation = hamster.GetComponent<Animation>();
		int itemID = hamster.GetComponent<ItemID>().itemID;
		Commands.Wait(Commands.FrameStep);
		Assert.True(animation.IsPlaying("idle") || animation.IsPlaying("eat"));

		MinigameTests.Use("ItemHamster(Clone)/hamster_mesh");
		Commands.Wait(Commands.FrameStep);
		Assert.True(Game.Printed("[sound] takeHamster"));
		Assert.True(GameGlobals.itemCollected[itemID]);
		Assert.True(hamster == null);
		Assert.True(GameGlobals.itemInInventory[(int)InventoryController.InventoryIcon.Hamster]);
	}

	[Fact]
	public void DrinkingACanQuenchesThirst()
	{
		Game.Play(0);
		GameGlobals.durst = 0.6f;
		Take("Dose", "takeCan");
		Assert.Equal(0.1f, GameGlobals.durst, 3);
		Assert.Equal(1, GameGlobals.cansDrunken);
	}

	// the rocket in the garden, where its sounds belong
	[Fact]
	public void ARocketLitWithAMatchFliesAndBurstsInAFlareThatFlashesWithItsBangThenGoes()
	{
		Game.Play(0);
		GameGlobals.matches = 1;
		GameObject rocket = GameObject.Find("Feuerwerk");
		float height = rocket.transform.position.y;

		MinigameTests.Use("Feuerwerk");
		Assert.Equal(0, GameGlobals.matches);
		Assert.Equal(1, GameGlobals.firedRockets);
		Assert.True(rocket.transform.Find("particlesStart").gameObject.activeSelf);
		Assert.False(rocket.GetComponent<BoxCollider>().enabled);
		Assert.True(Game.Printed("[sound] fireworkStart"));
		Assert.True(GameGlobals.itemCollected[rocket.GetComponent<ItemID>().itemID]);

		Commands.Wait(1f);
		Assert.True(rocket.transform.position.y > height + 2f);
		Assert.True(Game.WaitFor(() => rocket == null, 5f));
		GameObject flare = GameObject.Find("fireworkExplosionFlare(Clone)");
		Commands.Wait(0.2f);
		Assert.True(Game.Printed("[sound] fireworkExplode"));
		Assert.InRange(flare.transform.Find("light").GetComponent<Light>().intensity, 2.5f, 3.5f);
		Assert.True(flare.transform.localScale.x > 4f);
		Assert.True(Game.WaitFor(() => flare == null, 0.4f));
	}

	// an object that only sounds when used (the bathroom's in the bathroom, where their sounds belong): once, and again
	// when its sound has ended
	[Theory]
	[InlineData("Klavier", "playPiano")]
	[InlineData("Gitarre", "playGuitar")]
	[InlineData("Gummiente", "clownNose")]
	[InlineData("Seifenspender", "seifenspender")]
	[InlineData("Spraydose", "spraydose")]
	public void AThingThatOnlySoundsPlaysOnceTillItsSoundHasEnded(string name, string sound)
	{
		Game.Play(0);
		BoxCollider collider = GameObject.Find(name).GetComponent<BoxCollider>();

		MinigameTests.Use(name);
		Game.Use(name);
		Assert.Single(Game.lines.FindAll(l => l == "[sound] " + sound));
		Assert.False(collider.enabled);

		Assert.True(Game.WaitFor(() => collider.enabled, 3f));
		Game.Use(name);
		Assert.Equal(2, Game.lines.FindAll(l => l == "[sound] " + sound).Count);
	}

	[Fact]
	public void TheVibratorGetsTheWifesLinesInTurn()
	{
		Game.Play(0);
		BoxCollider collider = GameObject.Find("Vibrator").GetComponent<BoxCollider>();

		MinigameTests.Use("Vibrator");
		string first = Game.lines.Find(l => l.StartsWith("[sound] ID_WIFE_4"));
		Commands.Wait(Commands.FrameStep);
		Assert.False(collider.enabled);
		Assert.True(Game.WaitFor(() => collider.enabled, 5f));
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
		GameGlobals.matches = 10;

		MinigameTests.Use("Battery");
		Assert.True(Game.Printed("[sound] ID_WIFE_27"));
		Assert.Equal(5, GameGlobals.batteries);
		Assert.NotNull(GameObject.Find("Battery"));
		Assert.True(Game.WaitFor(() => !GameGlobals.hudDisplay.showQuestText, 6f));

		MinigameTests.Use("Kerzen");
		Assert.True(Game.Printed("[sound] ID_WIFE_28"));
		Assert.Equal(5, GameGlobals.candles);
		Assert.True(Game.WaitFor(() => !GameGlobals.hudDisplay.showQuestText, 6f));

		MinigameTests.Use("FireplaceMatchbox");
		Assert.True(Game.Printed("[sound] ID_WIFE_26"));
		Assert.Equal(10, GameGlobals.matches);
		Assert.True(Game.WaitFor(() => !GameGlobals.hudDisplay.showQuestText, 6f));
		GameGlobals.matches = 8;
		Take("FireplaceMatchbox", "takeMatchbox");
		Assert.Equal(10, GameGlobals.matches);
	}

	// in chapter 1: the top, the music box and chapter 5's note are gone, and the rag of chapter 17; the axe taken is gone
	// in the next chapter loaded from its savegame
	[Fact]
	public void ItemsOfOtherChaptersOrAlreadyCollectedAreRemoved()
	{
		Game.Play(0);
		foreach (string name in new[] { "Kreisel", "Spieluhr", "note_05", "Lappen" })
			Assert.Null(GameObject.Find(name));
		MinigameTests.Use("Axt");
		GameGlobals.chapterIndex = 1;
		Savegames.Save(1);

		EngineHost.LoadScene(GameGlobals.LevelMainScene);
		Assert.True(Game.WaitFor(() => GameGlobals.mainGameState == GameGlobals.MainGameState.MAIN, 5f));
		Assert.Null(GameObject.Find("Axt"));
		Assert.NotNull(GameObject.Find("Foto"));
	}

	[Fact]
	public void AFullOrBeerCanIsRefusedWithTheWifesLine()
	{
		Game.Play(0);
		GameGlobals.durst = 0.2f;
		MinigameTests.Use("Dose");
		Assert.True(Game.Printed("[sound] ID_WIFE_11"));
		Commands.Wait(Commands.FrameStep);
		Assert.False(GameObject.Find("Dose").GetComponent<BoxCollider>().enabled);
		Assert.Equal(0, GameGlobals.cansDrunken);

		GameGlobals.durst = 0.6f;
		Assert.True(Game.WaitFor(() => GameGlobals.vocalDrinking == null, 5f));
		MinigameTests.Use("Bierdose");
		Assert.True(Game.Printed("[sound] ID_WIFE_12"));
		Assert.Equal(0, GameGlobals.cansDrunken);
		Assert.NotNull(GameObject.Find("Bierdose"));
	}

	[Fact]
	public void ARocketWithoutMatchesIsRefusedTillTheLineHasEnded()
	{
		PlayQuiet();
		GameGlobals.matches = 0;
		GameGlobals.firedRockets = 0;
		ObjectFeuerwerk rocket = GameObject.Find("Feuerwerk").GetComponent<ObjectFeuerwerk>();

		MinigameTests.Use("Feuerwerk");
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

		MinigameTests.Use("Dose");
		Assert.True(Game.Printed("[achievement] ACH_0011_THIRSTY"));
		MinigameTests.Use("Feuerwerk");
		Assert.True(Game.Printed("[achievement] ACH_0007_FIREWORK"));
		Assert.True(Game.Printed("[sound] ID_WIFE_29"));
		MinigameTests.Use("Vibrator");
		Assert.True(Game.Printed("[achievement] ACH_0016_VIBRATOR"));
	}
}
