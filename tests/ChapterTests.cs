using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ChapterTests
{
	static void StartChapter(int chapterIndex)
	{
		Game.Start(GameGlobals.LevelMainScene, chapterIndex);
		Assert.True(Game.WaitFor(() => GameGlobals.chapterController.mode == 6, 30f));
	}

	[Fact]
	public void ChapterStartWaitsForItsInitSoundToEndAndGo()
	{
		Game.Start(GameGlobals.LevelMainScene, 1);
		AudioSource init = null;
		Assert.True(Game.WaitFor(() => (init = System.Array.Find(Object.FindObjectsOfType<AudioSource>(), s => s.isPlaying && s.clip.name == "init_02")) != null, 10f));
		init.pitch = 0.25f;
		Assert.True(Game.WaitFor(() => !GameGlobals.hudDisplay.showQuestText, 6f));
		Assert.Equal(5, GameGlobals.chapterController.mode);
		Assert.True(Game.WaitFor(() => GameGlobals.chapterController.mode == 6, 10f));
		Assert.True(init == null);
	}

	[Fact]
	public void ReadingTheLevelEndNoteSavesAndLoadsTheNextChapter()
	{
		StartChapter(7);
		GameGlobals.chapterDefines.createLevelEndNotizNow = true;
		Commands.Run("wait 0.1");
		GameGlobals.player.transform.position = GameObject.Find("note_08").transform.position + new Vector3(0f, -1.5f, -1f);
		Commands.Run("look note_08");
		Commands.Run("press E");
		Assert.True(Game.WaitFor(() => GameGlobals.hudDisplay.showChapterEndScreen, 60f));
		Commands.Wait(Commands.FrameStep);
		Transform clock = GameGlobals.uiRoot.transform.Find("ChapterEndScreen");
		ChapterController chapter = GameGlobals.chapterController;
		float hour = 30f * chapter.endTimeHour + (chapter.endTimeMinutes == 30 ? 15f : 0f);
		Assert.Equal(0f, Mathf.DeltaAngle(-hour, clock.Find("zeigerStunde").localEulerAngles.z), 2);
		Assert.Equal(chapter.endTimeMinutes == 30 ? 180f : 0f, clock.Find("zeigerMinute").localEulerAngles.z, 2);
		Assert.True(Game.WaitFor(() => GameGlobals.chapterIndex == 8, 120f));
		Assert.True(Savegames.Exists(8));
		Commands.Run("wait 0.1");
		Assert.IsType<Chapter09>(GameGlobals.chapterDefines);
	}

	[Fact]
	public void ChapterTenEndsInTheFakeLoadingScreenScare()
	{
		StartChapter(9);
		GameGlobals.chapterDefines.chapterEndEnabled = true;
		List<GameGlobals.MainGameState> states = new List<GameGlobals.MainGameState>();
		Assert.True(Game.WaitFor(() =>
		{
			if (!states.Contains(GameGlobals.mainGameState))
				states.Add(GameGlobals.mainGameState);
			return GameGlobals.chapterIndex == 10;
		}, 60f));
		Assert.Equal(new[] { GameGlobals.MainGameState.FAKE_LEVEL_ENDE_DONE, GameGlobals.MainGameState.FAKE_LEVEL_ENDE_SCARE, GameGlobals.MainGameState.FAKE_LEVEL_ENDE_FADEOUT },
			states.FindAll(s => s >= GameGlobals.MainGameState.FAKE_LEVEL_ENDE_DONE && s <= GameGlobals.MainGameState.FAKE_LEVEL_ENDE_FADEOUT));
		Assert.True(Savegames.Exists(10));
	}

	[Fact]
	public void AfterChapterTwentyTheOuttroLoads()
	{
		StartChapter(19);
		GameGlobals.chapterDefines.chapterEndEnabled = true;
		Assert.True(Game.WaitFor(() => Object.FindObjectsOfType<MainOuttro>().Length > 0, 60f));
	}

	// chapter 2 (no introduction) from a minute to midnight, its end time
	[Fact]
	public void TheGameClockRunsOnTheWallClockAndStopsAtTheChaptersEnd()
	{
		Game.Play(1, "chapter_02.startTimeHours=23", "chapter_02.startTimeMinutes=59");
		Transform minutes = GameObject.Find("Wanduhr/minutenzeiger").transform, hours = GameObject.Find("Wanduhr/stundenzeiger").transform;
		Assert.Equal(-6f, Mathf.DeltaAngle(0f, minutes.localEulerAngles.z), 1);
		Assert.Equal(-0.5f, Mathf.DeltaAngle(0f, hours.localEulerAngles.z), 1);
		Assert.True(Game.WaitFor(() => GameGlobals.gameTimeSpeed == 0f, 31f));
		Commands.Wait(1f);
		Assert.Equal((0, 0), (GameGlobals.gameTimeHours, GameGlobals.gameTimeMinutes));
		Assert.Equal(0f, minutes.localEulerAngles.z, 1);
		Assert.Equal(0f, hours.localEulerAngles.z, 1);
	}

	[Fact]
	public void AnEffectTheChapterDisablesIsRemovedAndAnEnabledOneStays()
	{
		Game.Start(GameGlobals.LevelMainScene, 0);
		Assert.Null(GameObject.Find("ShockEffects/EffectPhoneRing"));
		Assert.NotNull(GameObject.Find("ShockEffects/SoundCarPassby"));
	}
}
