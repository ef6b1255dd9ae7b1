using UnityEngine;


public class MasterAudioController : MonoBehaviour
{


    public enum VocalLanguage
    {
        German,
        English,
        French,
    }
    public bool showDebugOutputs = false;
    public float masterVolume;
    public float musicMasterVolume;
    public float soundFXMasterVolume;
    public float vocalMasterVolume;
    public float musicAtmo;
    public bool useMusicDucking;
    public float musicDuckingVolume = 0;
    public VocalLanguage vocalLanguage = VocalLanguage.German;

    /// Awake()
    /// Awake the master audio controller and initialize all references
    void Awake()
    {
        /// 1st: remember reference to master audio controller
        MasterAudio.masterAudioController = gameObject.GetComponent<MasterAudioController>() ;

        /// 2nd: remember vocal Manager Reference
        MasterAudio.vocalManager = gameObject.transform.Find("VocalManager").gameObject.GetComponent<VocalManager>();

        /// 3rd: remember music Manager Reference
        MasterAudio.musicManager = gameObject.transform.Find("MusicManager").gameObject.GetComponent<MusicManager>();

        /// 4rd: remember musicSoundFXManager Reference
        MasterAudio.soundFXManager = gameObject.transform.Find("SoundFXManager").gameObject.GetComponent<SoundFXManager>();


        // Initialize values
        this.musicDuckingVolume = 1.0f;
    }

    /// Start()
    /// Start the master audio controller
    void Start()
    {
      
    }


    /// Update()
    /// raises the ducked music volume back and applies the master volume
    void Update()
    {
        if (useMusicDucking && musicDuckingVolume < 1.0f)
        {
            // Recovery is 0.25 per second, so a fully ducked value of 0 returns to 1 in four
            // seconds.
            musicDuckingVolume += Time.deltaTime * 0.25f;
            if (musicDuckingVolume >= 1.0f)
                musicDuckingVolume = 1.0f;
        }
        // Rewritten every frame, so the user setting applies at once; master 0.8 with user volume
        // 0.5 gives 0.4.
        AudioListener.volume = masterVolume * Settings.userVolume;
    }
}
