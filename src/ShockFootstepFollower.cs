/*
 * Records the player's trail and later replays footsteps along it, so something seems to follow.
 * Mode 0 waits minDelay–maxDelay seconds. Mode 1 samples the player's position and the room's
 * ground type into ten slots. Mode 2 pauses for 1–3 s. Mode 3 plays one footstep per slot at the
 * recorded spot, with sounds chosen by the recorded ground type. After the tenth step it may add a
 * breath and report a scare, then it returns to mode 0. While disableShockEffects is set, the
 * whole machine is frozen, timers included.
 */
using UnityEngine;

public class ShockFootstepFollower : MonoBehaviour 
{
	public float minDelay = 30;
	public float maxDelay = 180;
	
	/// <summary>
	/// Scales every replayed footstep volume taken from GameGlobals.footsteps; the default 0.66
	/// makes the steps quieter than the base volumes.
	/// </summary>
	public float footstepVolumeFactor = 0.66f;
	
	/// <summary>
	/// Used only for the breath sound played after the last replayed step.
	/// </summary>
	public float ghostBreathVolume = 0.6f;

	[Header("-------- Debug Outputs --------------------------------------------------------")]
	public int mode;
	
	/// <summary>
	/// positions and groundtype are parallel arrays: slot i holds a position and a ground type
	/// captured in the same frame.
	/// </summary>
	Vector3[] positions;
	RoomInfo.GROUNDTYPE[] groundtype;
	int index;
	
	public float delay;
	
	
	void Start() 
	{
		// The size 10 matches the hard-coded 10 in the index checks and the positions[9] reads
		// below.
		positions = new Vector3[10];
		groundtype = new RoomInfo.GROUNDTYPE[10];
		
		delay = Random.Range(minDelay, maxDelay);
	}
	
	void Update() 
	{
		if (GameGlobals.disableShockEffects)
		{
			return;
		}
		
		
		if (mode==0)
		{
			delay -= Time.deltaTime;
			if (delay<0f)
			{
				mode = 1;
				index = 0;
				// The first sample is taken 1 s after triggering, and each later one 1.5 s after
				// the last. Recording therefore covers 1 + 9*1.5 = 14.5 s.
				delay = 1f;

			}
		}
		else if (mode==1)
		{
			delay -= Time.deltaTime;
			if (delay<0f)
			{
				positions[index] = GameGlobals.player.transform.position;
				groundtype[index] = GameGlobals.roomInfo.groundType;
				delay = 1.5f;
				index++;
				if (index>=10)
				{
					// index is reset so the replay walks the trail from the oldest sample.
					delay = Random.Range(1f, 3f);
					index = 0;
					mode = 2;
				}
			}
		}
		else if (mode==2)
		{
			delay -= Time.deltaTime;
			if (delay<0f)
			{
				mode = 3;
				// With delay at 0, the first step plays on the next frame.
				delay = 0;
			}
		}
		else if (mode==3)
		{
			delay -= Time.deltaTime;
			if (delay<0f)
			{
				//play Footstep
				switch (groundtype[index])
				{
					case RoomInfo.GROUNDTYPE.CARPET_MEDIUM:
					{
						MasterAudio.soundPlayAtPosition("footstepCarpetMediumFast", positions[index], GameGlobals.footsteps.volumeFootstepSlowCarpetMedium * footstepVolumeFactor, 0.001f);
						MasterAudio.soundPlayAtPosition("footstepLayerMovement", positions[index], GameGlobals.footsteps.volumeFootstepLayerMovement * footstepVolumeFactor, 0.001f);
						break;
					}
					case RoomInfo.GROUNDTYPE.CARPET_THIN:
					{
						MasterAudio.soundPlayAtPosition("footstepCarpetThinFast", positions[index], GameGlobals.footsteps.volumeFootstepSlowCarpetThin * footstepVolumeFactor, 0.001f);
						MasterAudio.soundPlayAtPosition("footstepLayerMovement", positions[index], GameGlobals.footsteps.volumeFootstepLayerMovement * footstepVolumeFactor, 0.001f);
						break;
					}
					case RoomInfo.GROUNDTYPE.CARPET_WOOD:
					{
						MasterAudio.soundPlayAtPosition("footstepCarpetWoodFast", positions[index], GameGlobals.footsteps.volumeFootstepSlowCarpetWood * footstepVolumeFactor, 0.001f);
						MasterAudio.soundPlayAtPosition("footstepLayerMovement", positions[index], GameGlobals.footsteps.volumeFootstepLayerMovement * footstepVolumeFactor, 0.001f);
						break;
					}
					case RoomInfo.GROUNDTYPE.CONCRETE:
					{
						MasterAudio.soundPlayAtPosition("footstepConcreteFast", positions[index], GameGlobals.footsteps.volumeFootstepSlowConcrete * footstepVolumeFactor, 0.001f);
						MasterAudio.soundPlayAtPosition("footstepLayerMovement", positions[index], GameGlobals.footsteps.volumeFootstepLayerMovement * footstepVolumeFactor, 0.001f);
						break;
					}
					case RoomInfo.GROUNDTYPE.DIRT:
					{
						MasterAudio.soundPlayAtPosition("footstepDirtFast", positions[index], GameGlobals.footsteps.volumeFootstepSlowDirt * footstepVolumeFactor, 0.001f);
						MasterAudio.soundPlayAtPosition("footstepLayerMovement", positions[index], GameGlobals.footsteps.volumeFootstepLayerMovement * footstepVolumeFactor, 0.001f);
					
						// The integer Random.Range returns 0 to 9, so values below 6 give this
						// extra layer a 60 % chance.
						if (Random.Range(0, 10)<6)
						{
							MasterAudio.soundPlayAtPosition("footstepLayerBranch", positions[index], GameGlobals.footsteps.volumeFootstepLayerBranch * footstepVolumeFactor, 0.001f);
						}
						break;
					}
					case RoomInfo.GROUNDTYPE.FOLIAGE:
					{
						MasterAudio.soundPlayAtPosition("footstepFoliageFast", positions[index], GameGlobals.footsteps.volumeFootstepSlowFoliage * footstepVolumeFactor, 0.001f);
						MasterAudio.soundPlayAtPosition("footstepLayerMovement", positions[index], GameGlobals.footsteps.volumeFootstepLayerMovement * footstepVolumeFactor, 0.001f);
						
						// Foliage and grass roll two independent 60 % layers, so both, one or
						// neither may play.
						if (Random.Range(0, 10)<6)
						{
							MasterAudio.soundPlayAtPosition("footstepLayerFoliage", positions[index], GameGlobals.footsteps.volumeFootstepLayerFoliage * footstepVolumeFactor, 0.001f);
						}
						if (Random.Range(0, 10)<6)
						{
							MasterAudio.soundPlayAtPosition("footstepLayerBranch", positions[index], GameGlobals.footsteps.volumeFootstepLayerBranch * footstepVolumeFactor, 0.001f);
						}
						break;
					}
					case RoomInfo.GROUNDTYPE.GRASS:
					{
						MasterAudio.soundPlayAtPosition("footstepGrassDryFast", positions[index], GameGlobals.footsteps.volumeFootstepSlowGrass * footstepVolumeFactor, 0.001f);
						MasterAudio.soundPlayAtPosition("footstepLayerMovement", positions[index], GameGlobals.footsteps.volumeFootstepLayerMovement * footstepVolumeFactor, 0.001f);
						
						if (Random.Range(0, 10)<6)
						{
							MasterAudio.soundPlayAtPosition("footstepLayerGrass", positions[index], GameGlobals.footsteps.volumeFootstepLayerGrass * footstepVolumeFactor, 0.001f);
						}
						if (Random.Range(0, 10)<6)
						{
							MasterAudio.soundPlayAtPosition("footstepLayerBranch", positions[index], GameGlobals.footsteps.volumeFootstepLayerBranch * footstepVolumeFactor, 0.001f);
						}
						break;
					}
					case RoomInfo.GROUNDTYPE.GRAVEL:
					{
						MasterAudio.soundPlayAtPosition("footstepGravel", positions[index], GameGlobals.footsteps.volumeFootstepSlowGravel * footstepVolumeFactor, 0.001f);
						MasterAudio.soundPlayAtPosition("footstepLayerMovement", positions[index], GameGlobals.footsteps.volumeFootstepLayerMovement * footstepVolumeFactor, 0.001f);
					
						if (Random.Range(0, 10)<6)
						{
							MasterAudio.soundPlayAtPosition("footstepLayerGravel", positions[index], GameGlobals.footsteps.volumeFootstepLayerGravel * footstepVolumeFactor, 0.001f);
						}
						break;
					}
					case RoomInfo.GROUNDTYPE.MUD:
					{
						MasterAudio.soundPlayAtPosition("footstepMud", positions[index], GameGlobals.footsteps.volumeFootstepSlowMud * footstepVolumeFactor, 0.001f);
						MasterAudio.soundPlayAtPosition("footstepLayerMovement", positions[index], GameGlobals.footsteps.volumeFootstepLayerMovement * footstepVolumeFactor, 0.001f);
						break;
					}
					case RoomInfo.GROUNDTYPE.TILE:
					{
						MasterAudio.soundPlayAtPosition("footstepTileFast", positions[index], GameGlobals.footsteps.volumeFootstepSlowTile * footstepVolumeFactor, 0.001f);
						MasterAudio.soundPlayAtPosition("footstepLayerMovement", positions[index], GameGlobals.footsteps.volumeFootstepLayerMovement * footstepVolumeFactor, 0.001f);
						break;
					}
					case RoomInfo.GROUNDTYPE.WATER:
					{
						MasterAudio.soundPlayAtPosition("footstepWater", positions[index], GameGlobals.footsteps.volumeFootstepSlowtWater * footstepVolumeFactor, 0.001f);
						MasterAudio.soundPlayAtPosition("footstepLayerMovement", positions[index], GameGlobals.footsteps.volumeFootstepLayerMovement * footstepVolumeFactor, 0.001f);
						break;
					}
					case RoomInfo.GROUNDTYPE.WOOD:
					{
						MasterAudio.soundPlayAtPosition("footstepWoodFast", positions[index], GameGlobals.footsteps.volumeFootstepSlowWood * footstepVolumeFactor, 0.001f);
						MasterAudio.soundPlayAtPosition("footstepLayerMovement", positions[index], GameGlobals.footsteps.volumeFootstepLayerMovement * footstepVolumeFactor, 0.001f);
						break;
					}
					case RoomInfo.GROUNDTYPE.WOOD_HOLLOW:
					{
						MasterAudio.soundPlayAtPosition("footstepWoodHollowFast", positions[index], GameGlobals.footsteps.volumeFootstepSlowWoodHollow * footstepVolumeFactor, 0.001f);
						MasterAudio.soundPlayAtPosition("footstepLayerMovement", positions[index], GameGlobals.footsteps.volumeFootstepLayerMovement * footstepVolumeFactor, 0.001f);
					
						if (Random.Range(0, 10)<6)
						{
							MasterAudio.soundPlayAtPosition("footstepLayerWoodCreak", positions[index], GameGlobals.footsteps.volumeFootstepLayerWoodCreak * footstepVolumeFactor, 0.001f);
						}
						break;
					}
					case RoomInfo.GROUNDTYPE.WOOD_OUTSIDE:
					{
						MasterAudio.soundPlayAtPosition("footstepWoodOutsideFast", positions[index], GameGlobals.footsteps.volumeFootstepSlowWoodOutside * footstepVolumeFactor, 0.001f);
						MasterAudio.soundPlayAtPosition("footstepLayerMovement", positions[index], GameGlobals.footsteps.volumeFootstepLayerMovement * footstepVolumeFactor, 0.001f);
						break;
					}
				}
				
				// The steps are replayed every 0.7 s against 1.5 s while recording, so the ten
				// steps take 6.3 s. The follower thus covers the trail at about twice the player's
				// sampled pace.
				delay = 0.7f;
				index++;
				if (index>=10)
				{
					// A sqrMagnitude below 5 means the player is within about 2.24 units of the
					// last recorded point. The breath and the MEDIUM scare report happen only
					// then, and only with the flashlight on.
					if ((positions[9]-GameGlobals.player.transform.position).sqrMagnitude<5 && GameGlobals.flashlightActive)
					{
						GameGlobals.scareDetection.shockEffectCreated(ScareDetection.ShockPriority.MEDIUM, 1);
						
						MasterAudio.soundPlayAtPosition("ghostBreath", positions[9], ghostBreathVolume, 0.01f);
					}
					
					// The next cycle records a new trail over the same arrays.
					delay = Random.Range(minDelay, maxDelay);
					mode = 0;
				}
				
			}
			
			
			
		}
		
	}
	
}
