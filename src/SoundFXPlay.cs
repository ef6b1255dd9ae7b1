using UnityEngine;

/// <summary>
/// Script that handles the SoundFX object. Allows playback and fade in functions
/// </summary>
public class SoundFXPlay : MonoBehaviour {
	/// <summary>
	/// The source of the audio
	/// </summary>
	public AudioSource audioSource;	
	/// <summary>
	/// The volume of the sound
	/// </summary>
	public float volume =0;

	// the bus this sound is being played
	public MasterAudio.BUSNAME bus;

	/// <summary>
	/// The time in which to fade in the sound
	/// </summary>
	public float fadeInTime;

	// The distance range used for the volume rolloff
    public float minDistance;
    public float maxDistance;
	
	private float fadeVolume; 
	private float fadeSpeed;

    public float fadeRangeMultiplier = 0.5f;

    /// <summary>
    /// Called when instantiated
    /// </summary>
    void Start()
    {
        if (fadeInTime > 0.01f)
            fadeSpeed = 1.0f / fadeInTime;
        else
            fadeSpeed = 0.0f;
    }

    public float calculateDistanceRolloff()
    {
        float vol = 1f;

        if (maxDistance > minDistance && audioSource.spatialBlend > 0f)
        {
			float distrange = maxDistance - minDistance;		
			float distance = (transform.position - Camera.main.transform.position).magnitude;			

			distance -= minDistance;
			float distScalingRange = distrange * fadeRangeMultiplier;

			distance -= distScalingRange;			
			distance = Mathf.Max(0f, distance);
			distance /= distScalingRange;

            vol = 1.0f - Mathf.Min(1.0f, distance);
        }

        return vol;
    }

	/// <summary>
	/// Called once per frame
	/// </summary>
	void Update() 
	{		
		if( !audioSource.isPlaying)
		{
			Destroy( gameObject );
			return;
		}
		else
		{
			if( fadeInTime > 0.01f )			
			{
				fadeVolume += Time.deltaTime * fadeSpeed;
				if( fadeVolume >= 1)
					fadeVolume = 1;
			}
			

			audioSource.volume = volume * fadeVolume * MasterAudio.masterAudioController.soundFXMasterVolume * MasterAudio.busControl.GetVolume(bus) * calculateDistanceRolloff();

			if(!MasterAudio.busControl.busActive[(int)bus])
				audioSource.volume = 0f;
		}

	}
	/// <summary>
	/// Starts the sound. Called when instantiated.
	/// </summary>
	public void StartSound()
    {        
        if (fadeInTime <= 0.01f)			
			fadeVolume = 1;
        if (MasterAudio.busControl.busActive[(int)bus])
            audioSource.volume = volume * fadeVolume * MasterAudio.masterAudioController.soundFXMasterVolume * MasterAudio.busControl.GetVolume(bus) * calculateDistanceRolloff();
        else
            audioSource.volume = 0f;
		audioSource.Play ();
	}	
}
