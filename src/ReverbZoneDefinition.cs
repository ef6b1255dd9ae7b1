using UnityEngine;

/// <summary>
/// This class contains reverb presets to be used with the reverb zone reverb
/// </summary>
public class ReverbZoneDefinition : MonoBehaviour 
{
	[HideInInspector]
	public enum ReverbPresets
	{
		/// <summary>
		/// Unity saves enum fields by integer value, so add new presets at the end; inserting or
		/// reordering names would change presets already stored in scenes.
		/// </summary>
		Generic=0, PaddedCell, Room, Bathroom, Livingroom, Stoneroom, Auditorium, 
		Concerthall, Cave, Arena, Hangar, CarpetedHallway, Hallway, StoneCorridor, 
		Alley, Forest, City, Mountains, Quarry, Plain, ParkingLot, SewerPipe, Underwater, 
		Drugged, Dizzy, Psychotic
	};
		
	public int roomLF;						// LF Level of Reverb.												(Range: from -10000 to 0, Default: 0)
	public float roolRolloffFactor;			// Roolfoff Factor
	[HideInInspector]
	public ReverbPresets reverbPreset = ReverbPresets.Generic;
	/// <summary>
	/// Starts equal to reverbPreset, so the two hold the same preset until one of them is assigned.
	/// </summary>
	[HideInInspector]
	public ReverbPresets oldReverbPreset = ReverbPresets.Generic;

	public bool roomHasReverb = true;

	public int roomID = -1;					// Room ID of this zone. (-1 means that its a general default zone)

	/// <summary>
	/// A newly added component starts from these initializers rather than the Default figures in
	/// the comments; the same holds for the fields below.
	/// </summary>
	public int room = -1000;				// Reverb Intensity. Value (Range: -10000 to 2000, Default: -10000) 
	public int roomHF = -1200;				// High Frequency level. change intensity of reverb (Range: -10000 to 0, Default: 0 ) 
	public float decayTime = 1.49f;			// Decay Time. How much the reverb echoes before stopping (Range: 0.1 to 20, Default: 1.0)
	public float decayHRRatio = 0.54f;		// Change the damping/reverb character. (Range 0.1 to 2, Default 0.5)
	public int reflections = -370;			// Reflection Intensity. (Range: From -10000 to 1000, Default: -10000)
	public float reflectionDelay = 0.007f;	// Reflection Delay (Range: From 0 to 0.3, Default 0.02)
	public int reverb = 1030;				// Reverb Level. Slight increase in reverb. (From -10000, to 2000, Default 0)
	public float reverbDelay = 0.011f;		// Reverb Delay (From 0.0 to 0.1, Default 0.04)
	public float hFReference = 5000.0f;		// Reference HF. By default the HF. Decreasing this value will reduce High Frequency reverb more than low levels Hz. (Range 1000 to 20000 Default 5000)
	public float lFReference = 250.0f;		// Reference LF.
	public float diffusion = 100.0f;		// Diffusion. Higher diffusion an echo will thicken into a wash. Lower -> hear that traditional decaying interval (Range 0, 100, Default: 100) 
	public float density = 60.0f;			// Density. Lower Density -> thin it out. Higher density -> thickness and longer echo times (Range from 0, 100, Default: 100)
}
