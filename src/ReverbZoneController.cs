/*
 * Blends an AudioReverbZone between reverb presets held by child objects and picked by the room ID
 * in GameGlobals.roomInfo. Awake files each child's ReverbZoneDefinition into a 128-slot table by
 * its roomID. Update runs a three-state machine in mode: wait, watch for room changes, then fade.
 * setValues applies the blend of the lastZone and currentZone presets, weighted by fadeValue.
 */
using UnityEngine;

public class ReverbZoneController : MonoBehaviour {

	private AudioReverbZone audioReverbZone;		
	public int currentZone;							// Current zone to use
	public int lastZone;							// Last zone to use
	/// <summary>
	/// Blend weight from 0 to 1: at 0 setValues gives the lastZone preset, at 1 the currentZone
	/// preset.
	/// </summary>
	public float fadeValue;							// Value for fading between
	private ReverbZoneDefinition[] reverbZoneDefinitions;
	/// <summary>
	/// 0 is the startup wait, 1 watches for room changes, 2 fades towards a new zone.
	/// </summary>
	private int mode;

	// Use this for initialization
	void Awake () {
		audioReverbZone = gameObject.GetComponent<AudioReverbZone>();
		// Stays off until mode 0 has applied a real preset, so the component's default settings
		// are never heard.
		audioReverbZone.enabled = false;
		// Generate one value entry for each room ID a sub-object may have
		reverbZoneDefinitions = new ReverbZoneDefinition[128];
		// For all sub Transforms find the containing ReverbZoneDefinition classes
		foreach( Transform child in transform)
		{
			ReverbZoneDefinition definition = child.gameObject.GetComponent<ReverbZoneDefinition>();
			// Only IDs 0 to 127 fit the table; any other ID, including the default -1, is logged
			// and left out.
			if( (definition.roomID >= 0) && (definition.roomID <= 127))
			{
				reverbZoneDefinitions[definition.roomID] = definition;
			}
			else
				Debug.LogWarning("Reverbzone with wrong Room ID. Room ID = "+definition.roomID);
		}
		lastZone = 0;
		currentZone = 0;
	}
	
	void Start () 
	{		
		fadeValue = 0;
		mode = 0;
	}

	// Set the values of the Reverb to the fading values
	void setValues()
	{
		// The int casts truncate toward zero: room -1000 to -2000 at fadeValue 0.3 gives -1300.
		audioReverbZone.room = (int) Mathf.Lerp( reverbZoneDefinitions[lastZone].room, reverbZoneDefinitions[currentZone].room, fadeValue );
		audioReverbZone.roomHF = (int) Mathf.Lerp( reverbZoneDefinitions[lastZone].roomHF, reverbZoneDefinitions[currentZone].roomHF, fadeValue );
		audioReverbZone.roomLF = (int) Mathf.Lerp( reverbZoneDefinitions[lastZone].roomLF, reverbZoneDefinitions[currentZone].roomLF, fadeValue );
		audioReverbZone.decayTime = Mathf.Lerp( reverbZoneDefinitions[lastZone].decayTime, reverbZoneDefinitions[currentZone].decayTime, fadeValue );
		audioReverbZone.decayHFRatio = Mathf.Lerp( reverbZoneDefinitions[lastZone].decayHRRatio, reverbZoneDefinitions[currentZone].decayHRRatio, fadeValue );
		audioReverbZone.reflections = (int) Mathf.Lerp( reverbZoneDefinitions[lastZone].reflections, reverbZoneDefinitions[currentZone].reflections, fadeValue );
		audioReverbZone.reflectionsDelay = Mathf.Lerp( reverbZoneDefinitions[lastZone].reflectionDelay, reverbZoneDefinitions[currentZone].reflectionDelay, fadeValue );
		audioReverbZone.reverb = (int) Mathf.Lerp( reverbZoneDefinitions[lastZone].reverb, reverbZoneDefinitions[currentZone].reverb, fadeValue );
		audioReverbZone.reverbDelay = Mathf.Lerp( reverbZoneDefinitions[lastZone].reverbDelay, reverbZoneDefinitions[currentZone].reverbDelay, fadeValue );
		audioReverbZone.HFReference = Mathf.Lerp( reverbZoneDefinitions[lastZone].hFReference, reverbZoneDefinitions[currentZone].hFReference, fadeValue );
		audioReverbZone.LFReference = Mathf.Lerp( reverbZoneDefinitions[lastZone].lFReference, reverbZoneDefinitions[currentZone].lFReference, fadeValue );
		audioReverbZone.roomRolloffFactor = Mathf.Lerp( reverbZoneDefinitions[lastZone].roolRolloffFactor, reverbZoneDefinitions[currentZone].roolRolloffFactor, fadeValue );
		audioReverbZone.diffusion = Mathf.Lerp( reverbZoneDefinitions[lastZone].diffusion, reverbZoneDefinitions[currentZone].diffusion, fadeValue );
		audioReverbZone.density = Mathf.Lerp( reverbZoneDefinitions[lastZone].density, reverbZoneDefinitions[currentZone].density, fadeValue );
	}

	void Update () {				
		// Initial fading in from NULL zone to random one. 
		if( mode == 0 )
		{
			fadeValue += Time.deltaTime;
			if( fadeValue >= 1 )
			{
				currentZone = GameGlobals.roomInfo.roomID;				

				// Rooms at 128 or above, or with no preset, fall back to slot 0.
				if( currentZone >= 128 || reverbZoneDefinitions[currentZone] == null )
				{
					currentZone = 0;
				}

				lastZone = currentZone;
				fadeValue = 1;
				setValues();

				audioReverbZone.enabled = true;
				mode = 1;
			}
		}
		// Checking for new zones
		else if( mode == 1 )
		{
			// An undefined room leaves currentZone as it is, so the previous reverb carries on.
			if( GameGlobals.roomInfo.roomID < 128 && reverbZoneDefinitions[GameGlobals.roomInfo.roomID] != null)
				currentZone = GameGlobals.roomInfo.roomID;

			if(currentZone != lastZone )
			{
				fadeValue = 0.0f;
				mode = 2;
			}
			setValues();
		}
		// Fading in new zone. If fully faded in change to mode 1.
		else if( mode == 2 )
		{
			// Half speed: the fade takes about two seconds, against one second for the mode 0
			// wait.
			fadeValue += Time.deltaTime * 0.5f;
			if( fadeValue >= 1 )
			{
				fadeValue = 1;
				// lastZone catches up here, so mode 1 sees no change until the room changes again;
				// room changes during this fade are picked up only after it ends.
				lastZone = currentZone;
				mode = 1;
			}
			setValues();
		}
	}
}
