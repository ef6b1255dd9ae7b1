using UnityEngine;
using System;

/// <summary>
/// The SoundFX manager that is used to play pregenerated SoundGroups in the game
/// </summary>
public class SoundFXManager : MonoBehaviour 
{
	private GameObject soundfx;						// The SoundFXObject
    private GameObject mivezoAudioSource;              // The MIVEZOAudioSource Prefab
	public String[] groupnames;						// An array that holds a list of all SoundFXGroups available 
	public SoundFXGroup[] soundgroups;              // A list with all sound group references
	private Transform baseParent;
	
	// Use this for initialization
	void Awake () 
	{	
		soundfx = transform.Find( "_soundfx").gameObject;
        mivezoAudioSource = transform.Find("_mivezoAudioSource").gameObject;
		baseParent = gameObject.transform;
		// first of all collect all possibilities for SoundFXes
		soundgroups = gameObject.transform.GetComponentsInChildren<SoundFXGroup>();

		// cache all available groups
		groupnames = new String[ soundgroups.Length ];
		for( int i = 0; i < soundgroups.Length; i ++)
			groupnames[i] = soundgroups[i].groupname;
	}
	
	
	/// <summary>
	/// Function to play a sound. If roomID != -1, the sound occulusion will be taken into account. fadeInTime decides, how fase a sound is faded in. Setting to 0 faded in instantly.
	/// </summary>
	/// <returns>Returns a reference to the instantiated prefab of this sound, null if sound has not be played (not necessary for being played, e.g. occulusion)</returns>
	public GameObject play( String groupname, String sfxName, Transform parent, Vector3 localPosition, float volume, float fadeInTime, int roomID, bool is2DSound ) 
	{		
		float lowPassCutoff = 22000.0f;
		float roomVolume = 1.0f;
		
		if( roomID != -1 && MasterAudio.roomCullingSystem != null)
		{
			if( MasterAudio.roomCullingSystem.getRoomConnectionType(roomID) == RoomAudioDefinition.ConnectionType.NONE )			
				return null;	

			lowPassCutoff = MasterAudio.roomCullingSystem.lowPassCutoff;
			roomVolume = MasterAudio.roomCullingSystem.roomVolume;			
		}

		if( parent == null)
			parent = Camera.main.transform;
		
		// find the group index
		int groupIndex;
		int soundGroupIndex = -1;
		for( groupIndex = 0; groupIndex < soundgroups.Length && soundGroupIndex == -1; groupIndex ++)
		{
			if( soundgroups[groupIndex].groupname == groupname)
				soundGroupIndex = groupIndex;		
		}

		if( soundGroupIndex == -1)
		{
			Debug.LogError("SoundFXManager: Could not find soundGroup named: "+ groupname);
			return null;
		}
		
		int sampleIndex = -1;
		// determine the random/predefined sample to be played...
		if( sfxName == null)
		{
			if( soundgroups[soundGroupIndex].playbackMode == SoundFXGroup.PlaybackMode.Randomized )
			{
				sampleIndex = soundgroups[soundGroupIndex].shuffleList[soundgroups[soundGroupIndex].shuffleIndex];
				soundgroups[soundGroupIndex].shuffleIndex ++;
				if( soundgroups[soundGroupIndex].shuffleIndex >= soundgroups[soundGroupIndex].shuffleList.Length)
				{
					// reshuffle after all sounds had been played...
					soundgroups[soundGroupIndex].createShuffleList();
					soundgroups[soundGroupIndex].shuffleIndex = 0;
				}
			}
			else
			{
				sampleIndex = soundgroups[soundGroupIndex].lastPlayedSample;
				if( soundgroups[soundGroupIndex].playbackMode == SoundFXGroup.PlaybackMode.Forward )
				{
					soundgroups[soundGroupIndex].lastPlayedSample ++;
					if( soundgroups[soundGroupIndex].lastPlayedSample >= soundgroups[soundGroupIndex].sounds.Length)
					{
						soundgroups[soundGroupIndex].lastPlayedSample = 0;
					}
				}
				else
				{
					soundgroups[soundGroupIndex].lastPlayedSample --;
					if( soundgroups[soundGroupIndex].lastPlayedSample < 0)
					{
						soundgroups[soundGroupIndex].lastPlayedSample = soundgroups[soundGroupIndex].sounds.Length -1;
					}

				}

			}
		}
		else
		{
			sampleIndex = -1;
			for( groupIndex = 0; groupIndex < soundgroups[soundGroupIndex].sounds.Length && sampleIndex == -1; groupIndex ++)
			{
				if( soundgroups[soundGroupIndex].sounds[groupIndex].name == sfxName)
					sampleIndex = groupIndex;		
			}
			if( sampleIndex == -1)
			{
				Debug.LogError("SoundFXManager: Could not find sound named: "+ sfxName +" in soundgroup: "+groupname );
				return null;
			}
		}

		// Create the game object
		GameObject soundObject = GameObject.Instantiate (soundfx);
		// Get the AudioSource component
		AudioSource audioSource=soundObject.GetComponent<AudioSource>();

		// Assign the distances and the clip
        audioSource.minDistance = soundgroups[soundGroupIndex].distNear;
        audioSource.maxDistance = soundgroups[soundGroupIndex].distFar;
		audioSource.clip = soundgroups[ soundGroupIndex ].sounds[sampleIndex];
		
		if( is2DSound )
			audioSource.spatialBlend = 0.0f;
		else
			audioSource.spatialBlend = 1.0f;

		soundObject.name = "soundfx";
		// change the parent
		soundObject.transform.parent = parent;
		// and change the localPosition
		soundObject.transform.localPosition = localPosition;

        SoundFXPlay playSoundFX = soundObject.GetComponent<SoundFXPlay>();

		// Make sure this gets played on the right bus
		playSoundFX.bus = soundgroups[soundGroupIndex].bus;

        if (!is2DSound )
        {
            // check for fartest away distance and throw away
            if ((soundObject.transform.position - Camera.main.transform.position).sqrMagnitude > soundgroups[soundGroupIndex].distFar * soundgroups[soundGroupIndex].distFar)
            {
                Destroy(soundObject);
                return null;
            }
        }

		// Assign the additional settings to the sound prefab
		playSoundFX.audioSource=audioSource;
		playSoundFX.volume = volume * soundgroups[soundGroupIndex].volume * roomVolume;
        playSoundFX.fadeInTime = fadeInTime;
		playSoundFX.bus = soundgroups[soundGroupIndex].bus;
		playSoundFX.minDistance = soundgroups[soundGroupIndex].distNear;
		playSoundFX.maxDistance = soundgroups[soundGroupIndex].distFar;

		// Modify the lowpass volume...
		soundObject.GetComponent<AudioLowPassFilter>().cutoffFrequency = lowPassCutoff;
		soundObject.GetComponent<AudioLowPassFilter>().lowpassResonanceQ = 1;

		// Activate it
		soundObject.SetActive (true);
		soundObject.GetComponent<SoundFXPlay>().StartSound();

		return soundObject;
	}	

    public MIVEZOAudioSource createMIVEZOAudioSource(String groupname, String clipName, Transform parent, Vector3 localPosition, float volume, bool playNow, bool loopSound, float minDist, float maxDist)
    {
        if( parent == null)
            parent = baseParent;

        // find the group index
		int groupIndex;
		int soundGroupIndex = -1;
		for( groupIndex = 0; groupIndex < soundgroups.Length && soundGroupIndex == -1; groupIndex ++)
		{
			if( soundgroups[groupIndex].groupname == groupname)
				soundGroupIndex = groupIndex;		
		}

		if( soundGroupIndex == -1)
		{
			Debug.LogError("SoundFXManager MIVEZOAudioSource Creation: Could not find soundGroup named: "+ groupname);
			return null;
		}

		int sampleIndex = -1;
		// determine the random/predefined sample to be played...
		if( clipName == null)
		{
			if( soundgroups[soundGroupIndex].playbackMode == SoundFXGroup.PlaybackMode.Randomized )
			{
                sampleIndex = UnityEngine.Random.Range(0, soundgroups[soundGroupIndex].sounds.Length);
			}
			else
			{
				sampleIndex = soundgroups[soundGroupIndex].lastPlayedSample;
				if( soundgroups[soundGroupIndex].playbackMode == SoundFXGroup.PlaybackMode.Forward )
				{
					soundgroups[soundGroupIndex].lastPlayedSample ++;
					if( soundgroups[soundGroupIndex].lastPlayedSample >= soundgroups[soundGroupIndex].sounds.Length)
					{
						soundgroups[soundGroupIndex].lastPlayedSample = 0;
					}
				}
				else
				{
					soundgroups[soundGroupIndex].lastPlayedSample --;
					if( soundgroups[soundGroupIndex].lastPlayedSample < 0)
					{
						soundgroups[soundGroupIndex].lastPlayedSample = soundgroups[soundGroupIndex].sounds.Length -1;
					}
				}
			}
		}
		else
		{
			sampleIndex = -1;
			for( groupIndex = 0; groupIndex < soundgroups[soundGroupIndex].sounds.Length && sampleIndex == -1; groupIndex ++)
			{
				if( soundgroups[soundGroupIndex].sounds[groupIndex].name == clipName)
					sampleIndex = groupIndex;		
			}
			if( sampleIndex == -1)
			{
				Debug.LogError("SoundFXManager MIVEZOAudioSource Creation: Could not find sound named: "+ clipName +" in soundgroup: "+groupname );
				return null;
			}
		}

        GameObject sourceObject = GameObject.Instantiate(mivezoAudioSource);
        sourceObject.name = "MIVEZOAudioSource_" + clipName;
        sourceObject.transform.parent = parent;
        sourceObject.transform.localPosition = localPosition;

        MIVEZOAudioSource aud = sourceObject.GetComponent<MIVEZOAudioSource>();
        aud.minDistance = minDist;
        aud.maxDistToCamera = maxDist;
        aud.loopSound = loopSound;
        aud.soundFile = soundgroups[soundGroupIndex].sounds[sampleIndex];
        aud.sfxVolume = volume * soundgroups[soundGroupIndex].volume;
		aud.bus = soundgroups[soundGroupIndex].bus;

        sourceObject.SetActive(true);

        if (playNow)
            aud.playOnActivate = true;

        return aud;
    }

}
