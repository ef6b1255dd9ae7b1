using UnityEngine;



public class MusicManager : MonoBehaviour
{
  

    // Music Tracks ATTENTION: VERY IMPORTANT!!!!!!!!!!!!!
    // IDs from music tracks must be same position as playlist in Unity Soundtrack Parameter List
    // You can only add stuff always at the end of this list!
    // with a 2nd list, the IDs can accessed for callings

    public enum SoundTrackName
    {
        TRACK_PINEVIEW_01
       ,TRACK_PINEVIEW_02
       ,TRACK_PINEVIEW_03
       ,TRACK_PINEVIEW_04
       ,TRACK_PINEVIEW_05
       ,TRACK_PINEVIEW_06
       ,TRACK_PINEVIEW_07
       ,TRACK_PINEVIEW_08
       ,TRACK_PINEVIEW_09
       ,TRACK_PINEVIEW_10
       ,TRACK_AMBIENCE_01
       ,TRACK_AMBIENCE_02
       ,TRACK_AMBIENCE_03
       ,TRACK_AMBIENCE_04
       ,TRACK_AMBIENCE_05
       ,TRACK_AMBIENCE_06
       ,TRACK_AMBIENCE_07
       ,TRACK_AMBIENCE_08
       ,TRACK_AMBIENCE_09
       ,TRACK_AMBIENCE_10
       ,TRACK_AMBIENCE_11
       ,TRACK_AMBIENCE_12
       ,TRACK_ANGUISH_01
       ,TRACK_ANGUISH_02
       ,TRACK_ANGUISH_03
       ,TRACK_ANGUISH_04
       ,TRACK_ANGUISH_05
       ,TRACK_ANGUISH_06
       ,TRACK_ANGUISH_07
       ,TRACK_ANGUISH_08
       ,TRACK_LOADING_SCARE
    }

    public int trackIDchanel0;
    public int trackIDchanel1;

    public AudioClip[] soundtracks;
    public float[] soundtrackTimeLength;


    private GameObject audioTrack;

    private GameObject[] audioChanelObject;
    private AudioSource[] audioChanelSource;
    private bool[] audioChanelActive;
    private float[] audioChanelMaxVolume;
    private float[] audioChanelCurrentVolume;
    private float[] audioChanelFader;
    private AudioChanelMode[] audioChanelMode;

    private int[] tracklist;
    private int tracklistIndex;
    private int tracklistRepeatIndex;
    private bool tracklistRepeat;

    private const int numChanels = 2;

    /// PlayerMode is needed to provide easy working and stopping all chanels at start of nwe playerMode
    public enum PlayerMode
    {
        STOPPED
       ,SINGLE_TRACK
       ,TRACKLIST
       ,ATMO_TRACKLIST
       ,ATMO_BLENDTRACKS
       ,FADEOFF_ALL
    }
    public PlayerMode playerMode;

    public enum AudioChanelMode
    { 
           INACTIVE    // = 0
          , PLAYING		// = 1
          , FADEIN		// = 2
          ,	FADEOUT		// = 3
    }

    private MasterAudioController masterAudioController;

    void Awake()
    {
        /// scripting engine setup
        /// set up the MusicManager reference
        masterAudioController = gameObject.transform.parent.GetComponent<MasterAudioController>();

        /// audioObject setup
        /// musicTrackFader define the fading update value 

        audioTrack = gameObject.transform.Find("_audioTrack").gameObject;
        audioChanelObject   = new GameObject[numChanels];
        audioChanelSource   = new AudioSource[numChanels];
        audioChanelActive   = new bool[numChanels];
        audioChanelMaxVolume = new float[numChanels];
        audioChanelCurrentVolume = new float[numChanels];
        audioChanelFader     = new float[numChanels];
        audioChanelMode      = new AudioChanelMode[numChanels];


        trackIDchanel0 = -1;
        trackIDchanel1 = -1;

        /// get all soundtrack length for each soundtrack
        soundtrackTimeLength = new float[soundtracks.Length];
        for (int i = 0; i < soundtracks.Length;i++ )
        {
            // Prevents crash, when there are empty music slots
            if(soundtracks[i] != null)
                soundtrackTimeLength[i] = soundtracks[i].length;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    /// startChanel()
    /// starts playing a Track on an Audio Chanel
    /// create the object set them active and start playing
    /// Volumes are not equel between auditio chanels, we need to assign the chanel volume
    ///                                                and blend the chanels with master volume musicMasterVolume
    /// so, we can define a basic Chanel Volume and the overall result Volume
    void startChanel(int chanel, int track, float maxVolume, float fadeInTime, bool loop)
    {
        audioChanelObject[chanel] = GameObject.Instantiate(this.audioTrack) ;
        audioChanelObject[chanel].name = "audioChanel " + chanel;
        audioChanelObject[chanel].transform.parent = this.gameObject.transform;
        audioChanelObject[chanel].SetActive(true) ;
        audioChanelActive[chanel] = true;
        audioChanelSource[chanel] = audioChanelObject[chanel].GetComponent<AudioSource>();
        audioChanelFader[chanel] = maxVolume / fadeInTime;
        audioChanelCurrentVolume[chanel] = 0;
        audioChanelMaxVolume[chanel] = maxVolume;
        audioChanelSource[chanel].volume = 0;
        audioChanelSource[chanel].clip = soundtracks[track];
        audioChanelSource[chanel].loop = loop;
        audioChanelSource[chanel].Play();        
        audioChanelMode[chanel] =  AudioChanelMode.FADEIN;
        if (chanel == 0)
        {
            trackIDchanel0 = track;
        }
        else
        {
            trackIDchanel1 = track;
        }
    }
    /// stopChanel()
    /// stop playing a audio chanel
    void stopChanel(int chanel)
    {
        audioChanelActive[chanel] = false;
        audioChanelSource[chanel].Stop();
        GameObject.Destroy(audioChanelObject[chanel]);
        audioChanelMode[chanel] = AudioChanelMode.INACTIVE;
        if (chanel == 0)
        {
            trackIDchanel0 = -1;
        }
        else
        {
            trackIDchanel1 = -1;
        }
    }

     
    public bool isChanelPlaying(int chanel)
    {
        if (chanel >= numChanels) return false;

        return audioChanelActive[chanel];
    }
    /// isPlaying()
    /// this function checks if any track is playing, if we want to start music playback at game startup
    /// returns true if any audio chaneel is running
    public bool isPlaying()
    {
        /// really simple, if one chanel is playing, we are sure that the music is playing
        return audioChanelActive[0] | audioChanelActive[1];
    }
    /// stopAllTracks()
    /// stopAllTracks(), the name says it all, it stops playing all tracks
    public void stopAllTracks()
    {
        for(int i =0; i< numChanels;i++)
        {
            if(audioChanelActive[i] == true)
            {
                audioChanelSource[i].Stop();
                GameObject.Destroy(audioChanelObject[i]);
            }
           
            audioChanelActive[i] = false;
            audioChanelMode[i] = AudioChanelMode.INACTIVE;

        }
        playerMode = PlayerMode.STOPPED;
        trackIDchanel0 = -1;
        trackIDchanel1 = -1;
    }
   
    /// fadeOffAllTracks()
    /// another way, the chanels was killed with Unity.GameObject.Destroy(audioChanelObject[i]) in stopAllTracks()
    /// second method try to keep them alive
    public void fadeOffAllTracks(float fadeOffTime)
    {
        for (int i = 0; i < numChanels; i++)
        {
            if (audioChanelActive[i] == true)
            {
                audioChanelMode[i] = AudioChanelMode.FADEOUT;
                audioChanelFader[i] = audioChanelCurrentVolume[i] / fadeOffTime;                
            }
        }
        playerMode = PlayerMode.FADEOFF_ALL;
    }

    /// startSingleTrack()
    /// start to play a single soundtrack
    /// Parameters:
    /// IntTrack = track Number from all audiotracks (SoundTrackName)
    /// MaxVolume = Volume of the Track + Channel Combined
    /// FadeInTime = time to fade in the track, if a old track is running, it will faded off the same time
    /// loop = true if the track should be looped, false if the track should be played only once
    public void startSingleTrack(int track, float maxVolume, float fadeInTime, bool loop)
    {
        if (
             playerMode != PlayerMode.STOPPED
          && playerMode != PlayerMode.SINGLE_TRACK
          && playerMode != PlayerMode.FADEOFF_ALL
               )
        {
            stopAllTracks();
        }

        if (audioChanelActive[0] == false && audioChanelActive[1] == false)
        {
            startChanel(0, track, maxVolume, fadeInTime, loop);
        }
        else if (audioChanelActive[0] == true && audioChanelActive[1] == true)
        {
            if (audioChanelCurrentVolume[0] < audioChanelCurrentVolume[1])
            {
                stopChanel(0);
                startChanel(0, track, maxVolume, fadeInTime, loop);
                audioChanelMode[1] = AudioChanelMode.FADEOUT;
                audioChanelFader[1] = audioChanelCurrentVolume[1] / fadeInTime;
            }
            else
            {
                stopChanel(1);
                startChanel(1, track, maxVolume, fadeInTime, loop);
                audioChanelMode[0] = AudioChanelMode.FADEOUT;
                audioChanelFader[0] = audioChanelCurrentVolume[0] / fadeInTime;
            }
        }
        else if (audioChanelActive[0] == false)
        {
            startChanel(0, track, maxVolume, fadeInTime, loop);
            audioChanelMode[1] = AudioChanelMode.FADEOUT;
            audioChanelFader[1] = audioChanelCurrentVolume[1] / fadeInTime;
        }
        else
        {
            startChanel(1, track, maxVolume, fadeInTime, loop);
            audioChanelMode[0] = AudioChanelMode.FADEOUT;
            audioChanelFader[0] = audioChanelCurrentVolume[0] / fadeInTime;
        }
        playerMode = PlayerMode.SINGLE_TRACK;
    }


    // startTracklist()
    // start to play a specified tracklist
    // Parameters:
    // SoundTrackName[] list = array in the format SoundTrackName[] list = {SOUNDTRACKNAME.TRACK_1, SOUNDTRACKNAME.TRACK_2}
    // startIndex = array position in the defined Tracklist, which track should be played first
    // repeatIndex = array position in the defined Tracklist to define if a track shhould repeat. The loop will pass from the end of the list to the repeatIndex, if the "playerMode" ist set to tracklist.
    // MaxVolume = Volume of the Track + Channel Combined
    // loopList = true if the tracklist should be looped, false if the tracklist should be played only 
    public void startTracklist(SoundTrackName[] list, int startIndex, int repeatIndex, float maxVolume, bool loopList)
    {
        // Check input
        if (startIndex >= list.Length)
        {
            Debug.LogError("MusicManager: Tracklist Start Index out of List Range -> Set to 0");
            startIndex = 0;
        }
        if (repeatIndex >= list.Length)
        {
            Debug.LogError("MusicManager: Tracklist Repeat Index out of List Range -> Set to 0");
            repeatIndex = 0;
        }

        if (playerMode != PlayerMode.STOPPED)
        {
            stopAllTracks();
        }

        tracklistIndex = startIndex;
        tracklistRepeatIndex = repeatIndex;
        tracklistRepeat = loopList;
        tracklist = new int[list.Length];
        for (int i = 0; i < list.Length; i++)
        {
            tracklist[i] = (int)list[i];
        }




        startChanel(0, tracklist[tracklistIndex], maxVolume, 0.001f, false);
        playerMode = PlayerMode.TRACKLIST;
    }


    // startAtmoTracklist()
    // start to play atmosphere depending tracklist
    // Parameters:
    // SoundTrackName[] list = array in the format SoundTrackName[] list = {SOUNDTRACKNAME.TRACK_1, SOUNDTRACKNAME.TRACK_2}
    // AtmoValue = will be setup script sided (MasterAudio.masterAudioController.musicAtmo)
    // MaxVolume = Volume of the Track + Channel Combined
    public void startAtmoTracklist(SoundTrackName[] list, float startAtmo, float maxVolume)
    {
        // Check input
        if (startAtmo < 0.0f)
        {
            Debug.LogError("MusicManager: Game Atmo out of Range (< 0.0f min) -> set to 0.0f");
            startAtmo = 0.0f;
        }
        if (startAtmo > 1.0f)
        {
            Debug.LogError("MusicManager: Game Atmo out of Range (> 1.0f) -> set to 1.0f");
            startAtmo = 1.0f;
        }

        if (playerMode != PlayerMode.STOPPED)
        {
            stopAllTracks();
        }

        MasterAudio.masterAudioController.musicAtmo = startAtmo;
        tracklist = new int[list.Length];
        for (int i = 0; i < list.Length; i++)
        {
            tracklist[i] = (int)list[i];
        }

        float atmo = MasterAudio.masterAudioController.musicAtmo;
        if (atmo >= 1.0f)
        {
            atmo = 0.999f;
        }
        int actTrack = (int)(atmo * tracklist.Length);

        startChanel(0, tracklist[actTrack], maxVolume, 0.001f, false);
        playerMode = PlayerMode.ATMO_TRACKLIST;

    }

    /// startAtmoBlendTracks()
    /// starts playing dynamic blendet tracks depending onb atmospherical game mode 
    /// Parameters:
    /// Track01 = dry/slow actors track
    /// Track02 = climax/fast actors track
    /// AtmoValue = will be setup script sided (MasterAudio.masterAudioController.musicAtmo)
    /// MaxVolume = Volume of the Track + Channel Combined
    public void startAtmoBlendTracks(SoundTrackName trackSlow, SoundTrackName trackFast, float startAtmo, float maxVolume, bool loop)
    {
        // Check input
        if (startAtmo < 0.0f)
        {
            Debug.LogError("MusicManager: Blendtracks Atmo out of Range (< 0.0f min) -> set to 0.0f");
            startAtmo = 0.0f;
        }
        if (startAtmo > 1.0f)
        {
            Debug.LogError("MusicManager: Blendtracks Atmo out of Range (> 1.0f) -> set to 1.0f");
            startAtmo = 1.0f;
        }


        if (playerMode != PlayerMode.STOPPED)
        {
            stopAllTracks();
        }

        MasterAudio.masterAudioController.musicAtmo = startAtmo;
        startChanel(0, (int)trackSlow, maxVolume, 0.001f, loop);
        startChanel(1, (int)trackFast, maxVolume, 0.001f, loop);
        playerMode = PlayerMode.ATMO_BLENDTRACKS;
    }

    /// mainChanelUpdate()
    /// internal update function for volume upfader
    void mainChanelUpdate()
    {
        for (int chanel = 0; chanel < numChanels; chanel++)
        {
            if (audioChanelMode[chanel] == AudioChanelMode.FADEIN)
            {
                audioChanelCurrentVolume[chanel] += Time.deltaTime * audioChanelFader[chanel];
                if (audioChanelCurrentVolume[chanel] >= audioChanelMaxVolume[chanel])
                {
                    audioChanelCurrentVolume[chanel] = audioChanelMaxVolume[chanel];
                    audioChanelMode[chanel] = AudioChanelMode.PLAYING;
                }

                // check if Music bus is active
                if (MasterAudio.busControl.busActive[(int)MasterAudio.BUSNAME.MUSIC] == true)
                {
                    audioChanelSource[chanel].volume =  audioChanelCurrentVolume[chanel]
                                                      * masterAudioController.musicMasterVolume
                                                      * MasterAudio.busControl.GetVolume(MasterAudio.BUSNAME.MUSIC)
                                                      * MasterAudio.masterAudioController.musicDuckingVolume;
                }
                else
                {
                    audioChanelSource[chanel].volume = 0.0f;
                }


            }
            else if (audioChanelMode[chanel] == AudioChanelMode.FADEOUT)
            {
                audioChanelCurrentVolume[chanel] -= Time.deltaTime * audioChanelFader[chanel];
                if (audioChanelCurrentVolume[chanel] <= 0)
                {
                    stopChanel(chanel);
                }
                else
                {
                    // check if Music bus is active
                    if (MasterAudio.busControl.busActive[(int)MasterAudio.BUSNAME.MUSIC] == true)
                    {
                        audioChanelSource[chanel].volume =  audioChanelCurrentVolume[chanel] 
                                                          * masterAudioController.musicMasterVolume
                                                          * MasterAudio.busControl.GetVolume(MasterAudio.BUSNAME.MUSIC)
                                                          * MasterAudio.masterAudioController.musicDuckingVolume;
                    }
                    else
                    {
                        audioChanelSource[chanel].volume = 0.0f;
                    }
                }

            }
            else if (audioChanelMode[chanel] == AudioChanelMode.PLAYING)
            {
                if (audioChanelSource[chanel].isPlaying == false && audioChanelSource[chanel].loop == false)
                {
                    // if track is not playing because track is finished, but chanel is not
                    audioChanelMode[chanel] = AudioChanelMode.INACTIVE;
                    audioChanelActive[chanel] = false;
                    Destroy(audioChanelObject[chanel]);
                    if (chanel == 0)
                    {
                        trackIDchanel0 = -1;
                    }
                    else
                    {
                        trackIDchanel1 = -1;
                    }
                }
                else
                {
                    // check if Music bus is active
                    if (MasterAudio.busControl.busActive[(int)MasterAudio.BUSNAME.MUSIC] == true)
                    {
                        audioChanelSource[chanel].volume =  audioChanelCurrentVolume[chanel] 
                                                          * masterAudioController.musicMasterVolume       
                                                          * MasterAudio.busControl.GetVolume(MasterAudio.BUSNAME.MUSIC) 
                                                          * MasterAudio.masterAudioController.musicDuckingVolume;
                    }
                    else
                    {
                        audioChanelSource[chanel].volume = 0.0f;
                    }            
                }
            }
        }
    }


    /// fadeOffUpdate()
    /// this function updates the playerMode to stopped, if no audio chanles are running
    void fadeOffUpdate()
    {
        if (audioChanelActive[0] == false && audioChanelActive[1] == false)
        {
            playerMode = PlayerMode.STOPPED;
        }
    }

    /// trackListUpdate()
    /// handles the tracklist playback
    ///
    void trackListUpdate()
    {
        if (audioChanelActive[0] == false)
        {
            // Track chanel is finished -> play next track in tracklist
            tracklistIndex++;

            if (tracklistIndex >= tracklist.Length)
            {
                if (tracklistRepeat == true)
                {
                    tracklistIndex = tracklistRepeatIndex;
                }
                else
                {
                    stopAllTracks();
                    playerMode = PlayerMode.STOPPED;
                    return;
                }
            }
            // Start next track of tracklist
            startChanel(0, tracklist[tracklistIndex], audioChanelMaxVolume[0], 0.00001f, false);
        }
    }

    /// atmotrackListUpdate()
    /// handles the atmosphere depending tracklist playback
    void atmotrackListUpdate()
    {
        if (audioChanelActive[0] == false)
        {
            // Track chanel is finished -> play next track in tracklist            

            float atmo = MasterAudio.masterAudioController.musicAtmo;
            if (atmo >= 1.0f)
            {
                atmo = 0.999f;
            }
            int actTrack = (int)(atmo * tracklist.Length);

            // Start next track of tracklist
            startChanel(0, tracklist[actTrack], audioChanelMaxVolume[0], 0.00001f, false);
        }
    }

    /// atmoBlendTracksUpdate()
    ///
    void atmoBlendTracksUpdate()
    {
        // One atmospheric track is slow and the other one is fast, both tracks are looped!
        audioChanelCurrentVolume[0] = (1.0f - MasterAudio.masterAudioController.musicAtmo) * audioChanelMaxVolume[0];
        audioChanelCurrentVolume[1] = MasterAudio.masterAudioController.musicAtmo * audioChanelMaxVolume[1];
    }


    void Update()
    {
        mainChanelUpdate();



        if (playerMode == PlayerMode.TRACKLIST)
        {
            trackListUpdate();
        }
        if (playerMode == PlayerMode.ATMO_TRACKLIST)
        {
            atmotrackListUpdate();
        }
        if (playerMode == PlayerMode.ATMO_BLENDTRACKS)
        {
            atmoBlendTracksUpdate();
        }
        if (playerMode == PlayerMode.FADEOFF_ALL)
        {
            fadeOffUpdate();
        }                

    }
	
}
