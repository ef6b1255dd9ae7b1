// Tests of the audio system as the main scene builds it: sound groups, music, vocals, buses, managed emitters, room culling, reverb.
using System.Linq;
using UnityEngine;
using Xunit;

public class AudioTests
{
	static SoundFXGroup Group(string name)
	{
		return MasterAudio.soundFXManager.soundgroups.First(g => g.groupname == name);
	}

	// the clips started whose names begin so (the chapter's own sounds left out)
	// the scene's tracks last three minutes: these get two-second placeholder clips, so that a test hears them end
	static void ShortTracks(MusicManager.SoundTrackName[] list)
	{
		foreach (MusicManager.SoundTrackName track in list)
			MasterAudio.musicManager.soundtracks[(int)track] = Resources.Load<AudioClip>(track.ToString());
	}

	static string[] Sounds(string prefix = "")
	{
		return Game.lines.Where(l => l.StartsWith("[sound] " + prefix)).Select(l => l.Substring(8)).ToArray();
	}

	static AudioSource Chanel(int chanel)
	{
		return MasterAudio.musicManager.transform.Find("audioChanel " + chanel).GetComponent<AudioSource>();
	}

	static Vector3 AheadOfCamera(float metres)
	{
		return Camera.main.transform.position + Vector3.forward * metres;
	}

	[Fact]
	public void SoundIsPrintedAndDestroyedWhenItsClipEnds()
	{
		Game.Start(GameGlobals.LevelMainScene);
		GameObject sound = MasterAudio.sound2DPlayClip("clownLaughLong", "nf_clown_laugh_01", 1f, 0f);
		Assert.True(Game.Printed("[sound] nf_clown_laugh_01"));
		Assert.False(Game.WaitFor(() => sound == null, 1.5f));
		Assert.True(Game.WaitFor(() => sound == null, 1f));
	}

	[Fact]
	public void ShuffledGroupPlaysEverySampleOnceARoundAndNeverTheSameTwiceInARow()
	{
		Game.Start(GameGlobals.LevelMainScene);
		Game.lines.Clear();
		for (int i = 0; i < 60; i++)
			MasterAudio.sound2DPlay("sensoFail", 1f, 0f);
		string[] played = Sounds("senso");
		for (int round = 0; round < 20; round++)
			Assert.Equal(3, played.Skip(round * 3).Take(3).Distinct().Count());
		for (int i = 1; i < played.Length; i++)
			Assert.NotEqual(played[i - 1], played[i]);
	}

	[Fact]
	public void ForwardAndBackwardGroupsPlayTheirSamplesInOrder()
	{
		Game.Start(GameGlobals.LevelMainScene);
		Group("sensoButtonNormal").playbackMode = SoundFXGroup.PlaybackMode.Forward;
		Group("sensoButtonBroken").playbackMode = SoundFXGroup.PlaybackMode.Reward;
		Game.lines.Clear();
		for (int i = 0; i < 5; i++)
			MasterAudio.sound2DPlay("sensoButtonNormal", 1f, 0f);
		for (int i = 0; i < 3; i++)
			MasterAudio.sound2DPlay("sensoButtonBroken", 1f, 0f);
		Assert.Equal(new[] { "senso_blue", "senso_green", "senso_red", "senso_yellow", "senso_blue",
			"senso_blue_broken", "senso_yellow_broken", "senso_red_broken" }, Sounds("senso"));
	}

	[Fact]
	public void UnknownGroupOrClipAndSoundsBeyondTheirRangeAreNotPlayed()
	{
		Game.Start(GameGlobals.LevelMainScene);
		Game.lines.Clear();
		Assert.Null(MasterAudio.sound2DPlay("noSuchGroup", 1f, 0f));
		Assert.True(Game.Printed("Could not find soundGroup named: noSuchGroup"));
		Assert.Null(MasterAudio.sound2DPlayClip("owl", "noSuchClip", 1f, 0f));
		Assert.True(Game.Printed("Could not find sound named: noSuchClip in soundgroup: owl"));
		Group("owl").distFar = 20f;
		Assert.Null(MasterAudio.soundPlayAtPosition("owl", AheadOfCamera(25f), 1f, 0f));
		Assert.Empty(Sounds());
	}

	[Fact]
	public void SoundVolumeIsGroupTimesMasterTimesBusTimesDistanceAndSilentOnAnInactiveBus()
	{
		Game.Start(GameGlobals.LevelMainScene);
		MasterAudio.masterAudioController.soundFXMasterVolume = 0.5f;
		Group("owl").volume = 0.8f;
		Group("owl").distNear = 0f;
		Group("owl").distFar = 100f;
		// full volume within the first half of the range, then falling to zero at its end: 75 m is half
		GameObject sound = MasterAudio.soundPlayAtPosition("owl", AheadOfCamera(75f), 1f, 0f);
		// 1 x 0.8 (group) x 0.5 (master) x 0.5 (bus volume 1 x global attenuation 0.5) x 0.5 (distance)
		Assert.Equal(0.1f, sound.GetComponent<AudioSource>().volume, 3);
		MasterAudio.busControl.busActive[(int)MasterAudio.BUSNAME.EFFECTS] = false;
		Commands.Wait(Commands.FrameStep);
		Assert.Equal(0f, sound.GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void NewTrackCrossfadesWithTheOldOneAndFadeOffStopsTheMusic()
	{
		Game.Start(GameGlobals.LevelMainScene);
		MasterAudio.musicPlayTrack(MusicManager.SoundTrackName.TRACK_AMBIENCE_01, 1f, 1f, true);
		Commands.Wait(1.1f);
		Assert.Equal(0.5f, Chanel(0).volume, 3);
		MasterAudio.musicPlayTrack(MusicManager.SoundTrackName.TRACK_AMBIENCE_02, 1f, 1f, true);
		Commands.Wait(0.5f);
		Assert.Equal(0.25f, Chanel(0).volume, 1);
		Assert.Equal(0.25f, Chanel(1).volume, 1);
		Commands.Wait(0.6f);
		Assert.Equal(-1, MasterAudio.musicManager.trackIDchanel0);
		Assert.Equal((int)MusicManager.SoundTrackName.TRACK_AMBIENCE_02, MasterAudio.musicManager.trackIDchanel1);
		Assert.True(Game.Printed("[sound] TRACK_AMBIENCE_02"));
		MasterAudio.musicFadeOffAllTracks(1f);
		Assert.True(Game.WaitFor(() => !MasterAudio.musicIsAnyChanelPlaying(), 1.1f));
		Commands.Wait(Commands.FrameStep);
		Assert.Equal(MusicManager.PlayerMode.STOPPED, MasterAudio.musicManager.playerMode);
	}

	[Fact]
	public void TracklistPlaysOnAndLoopsBackToItsRepeatIndex()
	{
		Game.Start(GameGlobals.LevelMainScene);
		Game.lines.Clear();
		MusicManager.SoundTrackName[] list = { MusicManager.SoundTrackName.TRACK_PINEVIEW_01, MusicManager.SoundTrackName.TRACK_PINEVIEW_02, MusicManager.SoundTrackName.TRACK_PINEVIEW_03 };
		ShortTracks(list);
		MasterAudio.musicPlayTracklist(list, 0, 1, 1f, true);
		Commands.Wait(6.5f);
		Assert.Equal(new[] { "TRACK_PINEVIEW_01", "TRACK_PINEVIEW_02", "TRACK_PINEVIEW_03", "TRACK_PINEVIEW_02" }, Sounds("TRACK_"));
	}

	[Fact]
	public void AtmoPicksTheTrackOfItsValueAndBlendsSlowAndFastTracks()
	{
		Game.Start(GameGlobals.LevelMainScene);
		MusicManager.SoundTrackName[] list = { MusicManager.SoundTrackName.TRACK_ANGUISH_01, MusicManager.SoundTrackName.TRACK_ANGUISH_02, MusicManager.SoundTrackName.TRACK_ANGUISH_03 };
		ShortTracks(list);
		MasterAudio.musicPlayAtmoTracklist(list, 1f, 1f);
		Assert.Equal((int)list[2], MasterAudio.musicManager.trackIDchanel0);
		MasterAudio.masterAudioController.musicAtmo = 0.4f;
		Assert.True(Game.WaitFor(() => MasterAudio.musicManager.trackIDchanel0 == (int)list[1], 2.5f));

		MasterAudio.musicPlayAtmoBlendTracks(MusicManager.SoundTrackName.TRACK_AMBIENCE_01, MusicManager.SoundTrackName.TRACK_ANGUISH_08, 0.25f, 1f, true);
		Commands.Wait(0.2f);
		Assert.Equal(0.375f, Chanel(0).volume, 3);
		Assert.Equal(0.125f, Chanel(1).volume, 3);
	}

	[Fact]
	public void OneVocalAtATimeAndAListPlaysItsVocalsInTurn()
	{
		Game.Start(GameGlobals.LevelMainScene);
		Game.lines.Clear();
		GameObject first = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_01);
		Assert.Same(first, MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_02));
		Assert.True(Game.WaitFor(() => first == null, 2.2f));
		GameObject list = MasterAudio.vocalPlayListAtSinglePosition(new[] { VocalManager.VocalSample.ID_HUSBAND_01, VocalManager.VocalSample.ID_POLICE_01 }, null, Vector3.zero, 1f);
		Assert.True(Game.WaitFor(() => list == null, 4.5f));
		Assert.Equal(new[] { "ID_WIFE_01", "ID_HUSBAND_01", "ID_POLICE_01" }, Sounds("ID_"));
	}

	[Fact]
	public void VocalPlaysAtItsVolumeAndUnknownNamesFallBackToTheFirstSample()
	{
		Game.Start(GameGlobals.LevelMainScene);
		GameObject vocal = MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_01, 0.5f);
		Commands.Wait(Commands.FrameStep);
		// 0.5 x vocal master 1 x bus 1 x global attenuation 0.5
		Assert.Equal(0.25f, vocal.GetComponent<AudioSource>().volume, 3);
		Commands.Wait(2.1f);
		MasterAudio.vocalPlayByStringname("ID_NOBODY", 1f);
		Assert.True(Game.Printed("Could not find vocal Sample named: ID_NOBODY"));
		Assert.True(Game.Printed("[sound] ID_HUSBAND_01"));
	}

	[Fact]
	public void VocalDucksTheMusicWhichComesBackAfterIt()
	{
		Game.Start(GameGlobals.LevelMainScene);
		MasterAudio.masterAudioController.useMusicDucking = true;
		MasterAudio.musicPlayTrack(MusicManager.SoundTrackName.TRACK_AMBIENCE_01, 1f, 0.01f, true);
		MasterAudio.vocalPlay(VocalManager.VocalSample.ID_WIFE_01);
		Commands.Wait(0.5f);
		Assert.Equal(0.66f, MasterAudio.masterAudioController.musicDuckingVolume, 2);
		Assert.Equal(0.33f, Chanel(0).volume, 2);
		Commands.Wait(3.2f);
		Assert.Equal(1f, MasterAudio.masterAudioController.musicDuckingVolume);
		Assert.Equal(0.5f, Chanel(0).volume, 3);
	}

	[Fact]
	public void EmitterFadesInNearTheCameraAndEndsWithItsClip()
	{
		Game.Start(GameGlobals.LevelMainScene);
		MIVEZOAudioSource source = MasterAudio.soundCreateSourceAtPosition("owl", AheadOfCamera(2f), 1f, true, false, 1f, 20f);
		source.fadeInTime = 1f;
		Commands.Wait(0.5f);
		Assert.True(Game.Printed("[sound] owl"));
		// half faded in x bus 1 x global attenuation 0.5
		Assert.Equal(0.25f, source.audioSource.volume, 1);
		Assert.True(Game.WaitFor(() => !source.isPlaying, 2f));
		Assert.True(source.audioSourceObj == null);
	}

	[Fact]
	public void LoopingEmitterStartsWhenTheCameraComesInRangeAndStaysStoppedAfterStop()
	{
		Game.Start(GameGlobals.LevelMainScene);
		Game.lines.Clear();
		MIVEZOAudioSource source = MasterAudio.soundCreateSourceAtPosition("owl", AheadOfCamera(30f), 1f, true, true, 1f, 20f);
		Commands.Wait(0.2f);
		Assert.Empty(Sounds("owl"));
		source.transform.position = AheadOfCamera(2f);
		Commands.Wait(0.2f);
		Assert.Single(Sounds("owl"));
		source.transform.position = AheadOfCamera(30f);
		Commands.Wait(0.2f);
		Assert.False(source.isPlaying);
		source.stopNow = true;
		Commands.Wait(0.2f);
		source.transform.position = AheadOfCamera(2f);
		Commands.Wait(0.2f);
		Assert.Single(Sounds("owl"));
	}

	// the volume of a sound played into a room, as the room culling lets it through to the player's room (0 if not)
	static float InRoom(int room)
	{
		GameObject sound = MasterAudio.soundInRoomPlayAtPosition("owl", AheadOfCamera(2f), 1f, 0f, room);
		return sound == null ? 0f : sound.GetComponent<SoundFXPlay>().volume;
	}

	[Fact]
	public void RoomSoundsAreMuffledByTheWallsAndShutDoorsToTheNextRoomsAndNotHeardBeyond()
	{
		Game.Play(0);
		Assert.Equal(1, GameGlobals.roomInfo.roomID);
		Assert.Equal(1f, InRoom(1));
		Assert.Equal(0.25f, InRoom(RoomInfo.Room.KUECHE));
		Assert.Equal(0.25f, InRoom(4));
		Assert.Equal(0f, InRoom(12));

		ObjectDoor door = GameObject.Find("Wohnzimmertuer").GetComponent<ObjectDoor>();
		Commands.Run("go Wohnzimmertuer/griff_vorne");
		Commands.Run("press E");
		Assert.True(Game.WaitFor(() => door.doorMode == 3, 2f));
		Assert.Equal(1, GameGlobals.roomInfo.roomID);
		Assert.Equal(1f, InRoom(4));

		// the garden through the hall's front door and windows: a window opened near the player lets more through
		Assert.Equal(0.25f, InRoom(0));
		DoorsAndFurnitureTests.Use("Fenster_Flur_01/fensterfluegel_links/griff");
		Assert.True(Game.WaitFor(() => InRoom(0) > 0.4f, 2f));
	}

	[Fact]
	public void ReverbZoneFadesToTheRoomThePlayerEnters()
	{
		// the garden's definition under a room number no other has, past the number of definitions
		Game.Start(GameGlobals.LevelMainScene, -1, "ReverbZone/room01.room=-2000", "ReverbZone/room03.room=-4000", "ReverbZone/room00.roomID=40");
		Commands.Wait(1.1f);
		AudioReverbZone reverb = GameObject.Find("ReverbZone").GetComponent<AudioReverbZone>();
		Assert.True(reverb.enabled);
		Assert.Equal(-2000, reverb.room);
		GameGlobals.player.transform.position = Scenes.houseOffset + new Vector3(-5f, 0f, 0f);
		Commands.Wait(1f);
		Assert.InRange(reverb.room, -3100, -2900);
		Commands.Wait(1.2f);
		Assert.Equal(-4000, reverb.room);
	}
}
