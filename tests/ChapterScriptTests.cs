// Tests of the chapter scripts Chapter07 .. Chapter20: chapter music, the level-end note's conditions, power failure,
// locked windows, chicken and critters, and the fireplace endings.
using UnityEngine;
using Xunit;

public class ChapterScriptTests
{
	// the chapter as ChapterController leaves it once its introduction is done
	static ChapterDefines Chapter(int chapterIndex, params string[] values)
	{
		Game.Play(chapterIndex, values);
		GameGlobals.chapterController.chapterInitDone = true;
		Commands.Wait(Commands.FrameStep);
		return GameGlobals.chapterDefines;
	}

	static GameObject Note()
	{
		return GameGlobals.chapterDefines.notizToFind[0];
	}

	[Fact]
	public void APlainChapterPlaysItsMusicOnceItsIntroductionIsDone()
	{
		ChapterDefines chapter = Chapter(13);
		Assert.IsType<Chapter14>(chapter);
		Assert.True(chapter.chapterMusicControllerEnabled);
		Commands.Wait(Commands.FrameStep);
		Assert.True(MasterAudio.musicIsAnyChanelPlaying());
		Assert.Equal(0, chapter.currentTrack);
	}

	[Fact]
	public void ChapterElevenShowsTheNoteOnlyOutsideTheRoomsWhereItWouldBeSeenAppearing()
	{
		ChapterDefines chapter = Chapter(10);
		Game.Room(4);
		chapter.createLevelEndNotizNow = true;
		Commands.Wait(0.2f);
		Assert.False(Note().activeSelf);
		Game.Room(5);
		Assert.True(Note().activeSelf);
		Assert.False(chapter.createLevelEndNotizNow);
	}

	[Fact]
	public void ChapterTwelveCutsThePowerDimsTheHouseAndShowsTheNoteOutsideTheFirstRooms()
	{
		ChapterDefines chapter = Chapter(11);
		Assert.True(Game.WaitFor(() => GameGlobals.hudDisplay.questText == "ID_WIFE_48", 3f));
		Assert.True(Game.Printed("[sound] ID_WIFE_48"));
		Assert.False(GameGlobals.electricalLightEnabled);
		Assert.Equal(0.6f, chapter.generalGIBrighness);
		Game.Room(2);
		Commands.Wait(0.2f);
		Assert.False(Note().activeSelf);
		Game.Room(5);
		Commands.Wait(Commands.FrameStep);
		Assert.True(Note().activeSelf);
	}

	[Fact]
	public void ChapterFifteenLocksTheWindowsAfterItsDelayOnceThePlayerLeavesBathAndGarage()
	{
		Chapter15 chapter = (Chapter15)Chapter(14, "chapter_15.windowLockMinDelay=0.5", "chapter_15.windowLockMaxDelay=0.5");
		ShockPrisonedInHouse prison = GameObject.Find("ShockEffects/EffectPrisonedInHouse").GetComponent<ShockPrisonedInHouse>();
		Game.Room(6);
		Commands.Wait(1f);
		Assert.Equal(2, chapter.chapterMode);
		Assert.False(prison.blockWindowsNow);
		Game.Room(1);
		Assert.Equal(3, chapter.chapterMode);
		Assert.True(prison.blockWindowsNow || prison.mode == 2);
	}

	[Fact]
	public void ChapterSeventeensNoteStartsTheChickenAndReadingItStopsChickenAndCritters()
	{
		ChapterDefines chapter = Chapter(16, "chapter_17.effectChickenEnabled=true", "chapter_17.effectCrittersEnabled=true");
		ShockChicken chicken = GameObject.Find("ShockEffects/EffectChicken").GetComponent<ShockChicken>();
		chapter.createLevelEndNotizNow = true;
		Commands.Wait(Commands.FrameStep);
		Assert.True(Note().activeSelf);
		Assert.True(chicken.enableChicken);
		GameGlobals.player.transform.position = Note().transform.position + new Vector3(0f, -1.5f, -1f);
		Game.Use(Note().name);
		Commands.Wait(Commands.FrameStep);
		Assert.False(chicken.enableChicken);
		Assert.Null(GameObject.Find("ShockEffects/EffectCritters"));
	}

	// the player walks into the hall, reads the chapter's note, which shows the top, lights the fire and drops the top in
	[Fact]
	public void ChapterNineteenEndsWhenTheSpinningTopItsNoteShowsHasBurntTenSecondsInTheLitFire()
	{
		Game.Play(18);
		Commands.Run("hold D 2");
		Assert.Null(GameObject.Find("Kreisel"));
		Game.Use("note_19");
		Assert.True(Game.WaitFor(() => GameObject.Find("Kreisel") != null, 40f));
		Assert.True(Game.Printed("[text] ID_WIFE_50"));
		Game.Use("FireplaceMatchbox");
		Game.Use("Kamin/feuerholz");
		Game.Use("Kreisel");
		Game.Use("Kamin/feuerholz");
		Commands.Run("wait 9.5");
		Assert.False(GameGlobals.chapterDefines.chapterEndEnabled);
		Commands.Run("wait 0.6");
		Assert.True(GameGlobals.chapterDefines.chapterEndEnabled);
		Assert.True(Game.WaitFor(() => GameGlobals.chapterDefines is Chapter20, 60f));
	}

	[Fact]
	public void ChapterTwentyEndsWhenTheMusicBoxHasBurntTenSecondsInALitFire()
	{
		ChapterDefines chapter = Chapter(19);
		ObjectKamin kamin = ((Chapter20)chapter).objectKamin;
		kamin.spieluhrImKamin = true;
		kamin.fireIsOn = false;
		Commands.Wait(1f);
		Assert.Equal(10f, ((Chapter20)chapter).burnDelay);
		kamin.fireIsOn = true;
		Assert.True(Game.WaitFor(() => chapter.chapterEndEnabled, 10.5f));
	}
}
