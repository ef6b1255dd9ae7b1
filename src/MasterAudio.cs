using UnityEngine;


/// <summary>
/// MasterAudio contains anly static access functions !!!!!!
/// </summary>
public class MasterAudio
{   
	
	public class VocalListTyp
  {
      public VocalManager.VocalSample vocalID;
      public Vector3 localPosition;
      public Transform parent;
  };

  
    
    

    public static MasterAudioController masterAudioController;
    public static MusicManager musicManager;
    public static SoundFXManager soundFXManager;
    public static VocalManager vocalManager;
    public static BusControl busControl;
	public static RoomCullingSystem roomCullingSystem;

    public static int numBusses;
    	
    public enum BUSNAME
    {
        UI             = 0
       ,MUSIC          = 1
       ,VOCAL          = 2
       ,AMBIENCE       = 3

       ,ANIMALS        = 4
       ,BREATH         = 5
       ,CLOCKS         = 6
       ,CRASH          = 7
       ,CUTSCENE       = 8

       ,DOORS          = 9
       ,EFFECTS        = 10
       ,FIRE           = 11
       ,FOLIAGE        = 12
       ,FOOTSTEPS_ANIMALS = 13

       ,FOOTSTEPS_HUMAN= 14
       ,GHOST_AND_CREATURES = 15
       ,INTERACTION    = 16
       ,MACHINES       = 17
       ,OBJECTS        = 18

       ,STINGER        = 19
       ,VOICE          = 20
       ,WEATHER        = 21
       ,JINGLES        = 22
       ,CAR            = 23
       ,FUNK           = 24
	   ,AIRCRAFT		= 25
       
       ,WATER		   = 26
       ,WEAPONS        = 27

       ,NONE           = 28

    };


    /// musicIsChanelPlaying()
    /// checks if an Audio Chanel is playing
    /// 0,1 for SingleTracks, 0 for Tracklist
    /// returns an bool value
    public static bool musicIsChanelPlaying(int chanel)
    {
        return musicManager.isChanelPlaying(chanel);
    }
    /// musicIsAnyChanelPlaying()
    /// checks if something is playing on the music manipulator
    /// returns an bool value
    public static bool musicIsAnyChanelPlaying()
    {
        return musicManager.isPlaying();
    }
    /// musicStopAll()
    /// stops all playing tracks
    public static void musicStopAll()
    {
        musicManager.stopAllTracks();
    }
    /// musicFadeAllTracks()
    /// stops all playing tracks by fading off them
    public static void musicFadeOffAllTracks(float fadeOffTime)
    {
        musicManager.fadeOffAllTracks(fadeOffTime);
    }
    /// musicPlayTrack()
    /// music to play, volume, fadeInTime and loop playback as parameters
    public static void musicPlayTrack(MusicManager.SoundTrackName track, float volume, float fadeInTime, bool loop)
    {
        musicManager.startSingleTrack((int)track, volume, fadeInTime, loop);
        
    }
    /// musicPlayTracklist()
    /// playing a Tracklist of Music Tracks
    /// StartIndex is the Raeange from CheckPoint or some aspecial location
    /// Repeat Index is the position within the tracklist -> back to works like Repeat
    public static void musicPlayTracklist(MusicManager.SoundTrackName[] list, int startIndex, int repeatIndex, float volume, bool loopList)
    {
        musicManager.startTracklist(list, startIndex, repeatIndex, volume, loopList);
    }
    /// musicPlayAtmoTracklist()
    /// playing atmo dependent tracklist 
    /// clean and simple a tracklist with thresholds 0.0f = the first track till 1.0f the last track
    public static void musicPlayAtmoTracklist(MusicManager.SoundTrackName[] list, float startAtmo, float volume)
    {
        musicManager.startAtmoTracklist(list, startAtmo, volume);
    }
    /// musicPlayAtmoBlendTracks()
    /// playing atmo dependend blended track (dynamic)
    /// the Ambient Track + the Invasion Track will be playing on single chanels
    /// the volume value define the linked track volumes
    /// 0.0f = 100% atmo track + 0% invasion track
    /// 1.0f = 0% atmo track + 100% invasion track
    public static void musicPlayAtmoBlendTracks(MusicManager.SoundTrackName trackSlow, MusicManager.SoundTrackName trackFast, float startAtmo, float volume, bool loop)
    {
        musicManager.startAtmoBlendTracks(trackSlow, trackFast, startAtmo, volume, loop);
    }



    /// sound2DPlayClip()
    /// plays Clips from a group in 2D at Main Camera position
    public static GameObject sound2DPlayClip(string groupname, string clipName, float volume, float fadeInTime)  
    {       
        return soundFXManager.play(groupname, clipName, Camera.main.transform, Vector3.zero, volume, fadeInTime, -1, true);
    }

    /// sound2DPlay()
    /// plays only Sound Groups (Clip selected by index) in 2D at Main Camera position
    public static GameObject sound2DPlay(string groupname, float volume, float fadeInTime)
    {
        return soundFXManager.play(groupname, null, Camera.main.transform, Vector3.zero, volume, fadeInTime, -1, true);
    }
    /// soundPlayAtPosition()
    /// play Sounds from a Group at a posistion-Vector
    public static GameObject soundPlayAtPosition(string groupname, Vector3 position, float volume, float fadeInTime)
    {
        return soundFXManager.play(groupname, null, masterAudioController.transform, position, volume, fadeInTime, -1, false);
    }

    /// soundPlayAtPositionAndFollowTransform()
    /// play Sounds from a Group at a Transform Position
    public static GameObject soundPlayAtPositionAndFollowTransform(string groupname, Transform parent, Vector3 localPosition, float volume, float fadeInTime)
    {
        return soundFXManager.play(groupname, null, parent, localPosition, volume, fadeInTime, -1, false);
    }
    /// soundPlayClipAtPosition()
    /// play a Special Clip from a group at a posistion-Vector
    public static GameObject soundPlayClipAtPosition(string groupname, string clipName, Vector3 position, float volume, float fadeInTime)
    {
        return soundFXManager.play(groupname, clipName, masterAudioController.transform, position, volume, fadeInTime, -1, false);
    }

    /// soundPlayClipAtPositionAndFollowTransform()
    /// play a Special Clip from a grou at a Transform Position 
    public static GameObject soundPlayClipAtPositionAndFollowTransform(string groupname, string clipName, Transform parent, Vector3 localPosition, float volume, float fadeInTime)
    {
        return soundFXManager.play(groupname, clipName, parent, localPosition, volume, fadeInTime, -1, false);
    }

    /// soundInRoomPlayAtPosition()
    /// play Sounds from a Group at a posistion-Vector
    /// the spot of this soundlay will be limited on a specific room and is room id dependent
    public static GameObject soundInRoomPlayAtPosition(string groupname, Vector3 position, float volume, float fadeInTime, int roomID) 
    {
        return soundFXManager.play(groupname, null, masterAudioController.transform, position, volume, fadeInTime, roomID, false);
    }
	
	
    /// soundInRoomPlayAtPositionAndFollowTransform()
    /// play Sounds from a Group at a Transform Position
    /// the spot of this sound will be limited on a specific room and is room id dependent
    public static GameObject soundInRoomPlayAtPositionAndFollowTransform(string groupname, Transform parent, Vector3 localPosition, float volume, float fadeInTime, int roomID)
    {
        return soundFXManager.play(groupname, null, parent, localPosition, volume, fadeInTime, roomID, false);
    }
    /// soundInRoomPlayClipAtPosition()
    /// play a Special Clip from a group at a posistion-Vector
    /// the spot of this sound will be limited on a specific room and is room id dependent
    public static GameObject soundInRoomPlayClipAtPosition(string groupname, string clipName, Vector3 position, float volume, float fadeInTime, int roomID)
    {
        return soundFXManager.play(groupname, clipName, masterAudioController.transform, position, volume, fadeInTime, roomID, false);
    }
    /// soundInRoomPlayClipAtPositionAndFollowTransform()
    /// play a Special Clip from a grou at a Transform Position 
    public static GameObject soundInRoomPlayClipAtPositionAndFollowTransform(string groupname, string clipName, Transform parent, Vector3 localPosition, float volume, float fadeInTime, int roomID)
    {
        return soundFXManager.play(groupname, clipName, parent, localPosition, volume, fadeInTime, roomID, false);
    }

    public static MIVEZOAudioSource soundCreateSourceAtPositionAndFollowTransform(string groupname, Transform parent, Vector3 localPosition, float volume, bool playNow, bool loopSound, float minDist, float maxDist)
    {
       return soundFXManager.createMIVEZOAudioSource(groupname, null, parent, localPosition, volume, playNow, loopSound, minDist, maxDist);
    }

    public static MIVEZOAudioSource soundCreateSourceAtPosition(string groupname, Vector3 localPosition, float volume, bool playNow, bool loopSound, float minDist, float maxDist)
    {
        return soundFXManager.createMIVEZOAudioSource(groupname, null, null, localPosition, volume, playNow, loopSound, minDist, maxDist);
    }

    public static MIVEZOAudioSource soundCreateSource(string groupname, float volume, bool playNow, bool loopSound, float minDist, float maxDist)
    {
        return soundFXManager.createMIVEZOAudioSource(groupname, null, null, Vector3.zero, volume, playNow, loopSound, minDist, maxDist);
    }

    public static MIVEZOAudioSource soundCreateSourceByClipAtPositionAndFollowTransform(string groupname, string clipName, Transform parent, Vector3 localPosition, float volume, bool playNow, bool loopSound, float minDist, float maxDist)
    {
        return soundFXManager.createMIVEZOAudioSource(groupname, clipName, parent, localPosition,volume, playNow, loopSound, minDist, maxDist);
    }

    public static MIVEZOAudioSource soundCreateSourceByClipAtPosition(string groupname, string clipName, Vector3 localPosition, float volume, bool playNow, bool loopSound, float minDist, float maxDist)
    {
        return soundFXManager.createMIVEZOAudioSource(groupname, clipName, null, localPosition, volume, playNow, loopSound, minDist, maxDist);
    }

    public static MIVEZOAudioSource soundCreateSourceByClip(string groupname, string clipName, float volume, bool playNow, bool loopSound, float minDist, float maxDist)
    {
        return soundFXManager.createMIVEZOAudioSource(groupname, clipName, null, Vector3.zero, volume, playNow, loopSound, minDist, maxDist);
    }



    /// vocalPlay()
    /// play a Vocal (special Sound) at 2D i.e. main menu (a button clicked)
    /// Type: fadeInTime obsolete !
    public static GameObject vocalPlay(VocalManager.VocalSample sampleID, float volume = 1.0f)
    {
        return vocalManager.play((int)sampleID, Vector3.zero, null, volume, false, true);
    }
    /// vocalPlayAtPosition()
    /// play a Vocal (special Sound) at a position-Vector
    /// Type: fadeInTime obsolete !
    public static GameObject vocalPlayAtPosition(VocalManager.VocalSample sampleID, Vector3 position, float volume)
    {
        return vocalManager.play((int)sampleID, position, null, volume, true, false);
    }
    /// vocalPlayAtPositionIgnoreDistance()
    /// play a Vocal (special Sound) at a position-Vector, distance check is ignored
    /// Type: fadeInTime obsolete !
    public static GameObject vocalPlayAtPositionIgnoreDistance(VocalManager.VocalSample sampleID, Vector3 position, float volume)
    {
        return vocalManager.play((int)sampleID, position, null, volume, true, true);
    }

    /// vocalPlayAtPositionAndFollowTransform()
    /// play a Vocal (special Sound) at a Transform Position + LocalPosition 
    /// Type: fadeInTime obsolete !
    public static GameObject vocalPlayAtPositionAndFollowTransform(VocalManager.VocalSample sampleID, Transform parent, Vector3 localPosition, float volume)
    {
        return vocalManager.play((int)sampleID, localPosition, parent, volume, false, false);
    }

    /// vocalPlayAtPositionAndFollowTransformIgnoreDistance()
    /// play a Vocal (special Sound) at a Transform Position + LocalPosition, distance check is ignored
    /// Type: fadeInTime obsolete !
    public static GameObject vocalPlayAtPositionAndFollowTransformIgnoreDistance(VocalManager.VocalSample sampleID, Transform parent, Vector3 localPosition, float volume)
    {
        return vocalManager.play((int)sampleID, localPosition, parent, volume, false, true);
    }



    /// vocalPlayListAtSinglePosition()
    /// play a List of Vocals (special Sounds) at a Transform Position 
    /// Type: fadeInTime obsolete !
    public static GameObject vocalPlayListAtSinglePosition(VocalManager.VocalSample[] samplePlayList, Transform parent, Vector3 localPosition, float volume)
    {
        return vocalManager.playListAtSinglePosition(samplePlayList, localPosition, parent, volume);
    }
    /// vocalPlayListAtPosition()
    /// play a List of Vocals (special Sounds) at different positions 
    /// there is also a VocalList class in the MasterAudio class where we can set different sounds, localpositions and parentings
    /// Type: fadeInTime obsolete !
    public static GameObject vocalPlayListAtPosition(VocalListTyp[] vocalPlayList, float volume)
    {
        return vocalManager.playListAtPosition(vocalPlayList,  volume);
    }
    /// vocalPlayByStringname()
    /// play any Vocal by stringname, name must be the same like the Assets stringname (i.g. "JOG01.wav~")
    /// at 2D Kamera Position
    /// Type: fadeInTime obsolete !
    public static GameObject vocalPlayByStringname(string vocalName, float volume)
    {
        return vocalManager.playByStringname(vocalName, Vector3.zero, null, volume);
    }
    /// vocalPlayByStringnameAtPosition()
    /// play any Vocal by stringname, name must be the same like the Assets stringname (i.g. "JOG01.wav~")
    /// at a Position Vector
    /// Type: fadeInTime obsolete !
    public static GameObject vocalPlayByStringnameAtPosition(string vocalName, Vector3 position, Transform parent, float volume)
    {
        return vocalManager.playByStringname(vocalName, position, null, volume);
    }
    /// vocalPlayByStringnameAtPositionAndFollowTransform()
    /// play any Vocal by stringname, name must be the same like the Assets stringname (i.g. "JOG01.wav~")
    /// at Transform Position + LocalPosition 
    /// Type: fadeInTime obsolete !
    public static GameObject vocalPlayByStringnameAtPositionAndFollowTransform(string vocalName, Vector3 localPosition, Transform parent, float volume)
    {
        return vocalManager.playByStringname(vocalName, localPosition, parent, volume);
    }
}
