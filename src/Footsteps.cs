/*
 * Plays surface-dependent step, run and landing sounds for the object carrying a
 * CharacterController, picking clips from GameGlobals.roomInfo.groundType. Each frame, Update
 * first waits out a two-second start-up hold. It then branches on whether the controller is
 * grounded. Airborne frames set the shared jumping flag, and the first grounded frame afterwards
 * plays a landing sound and clears that flag. While grounded and moving, a countdown in delay
 * spaces the steps, with shorter spacing when running. Update also writes the walking, running and
 * jumping flags into GameGlobals, and Awake publishes the component there.
 */
using UnityEngine;
using Rewired;

public class Footsteps : MonoBehaviour {
	
	/// <summary>
	/// Seconds left until the next step sound. It counts down only while moving on the ground and
	/// is reassigned after each step, landing or stop.
	/// </summary>
	private float delay;
	/// <summary>
	/// Controller on this object whose isGrounded picks between the grounded and airborne branches
	/// of Update.
	/// </summary>
	private CharacterController characterController;
	/// <summary>
	/// Start-up hold in seconds, set to 2 in Start. Update does nothing else until it runs out, and
	/// after that it stays pinned at zero.
	/// </summary>
	private float initDelay;
	
	/// <summary>
	/// Walking volumes, one per surface, passed as the volume argument of the matching slow-step
	/// clip. All of these volume fields default to 1 and can be changed in the inspector.
	/// </summary>
	public float volumeFootstepSlowCarpetMedium = 1.0f;
	public float volumeFootstepSlowCarpetThin = 1.0f;
	public float volumeFootstepSlowCarpetWood = 1.0f;
	public float volumeFootstepSlowConcrete = 1.0f;
	public float volumeFootstepSlowDirt = 1.0f;
	public float volumeFootstepSlowFoliage = 1.0f;
	public float volumeFootstepSlowGrass = 1.0f;
	public float volumeFootstepSlowGravel = 1.0f;
	public float volumeFootstepSlowMud = 1.0f;
	public float volumeFootstepSlowTile = 1.0f;
	public float volumeFootstepSlowtWater = 1.0f;
	public float volumeFootstepSlowWood = 1.0f;
	public float volumeFootstepSlowWoodHollow = 1.0f;
	public float volumeFootstepSlowWoodOutside = 1.0f;

	/// <summary>
	/// Deep-water volume, used for both walking and running because deep water plays the same
	/// single clip at either gait.
	/// </summary>
	public float volumeFootstepWaterDeep = 1.0f;
	
	/// <summary>
	/// Running volumes, one per surface, used when the run input is held at the moment a step
	/// fires.
	/// </summary>
	public float volumeFootstepFastCarpetMedium = 1.0f;
	public float volumeFootstepFastCarpetThin = 1.0f;
	public float volumeFootstepFastCarpetWood = 1.0f;
	public float volumeFootstepFastConcrete = 1.0f;
	public float volumeFootstepFastDirt = 1.0f;
	public float volumeFootstepFastFoliage = 1.0f;
	public float volumeFootstepFastGrass = 1.0f;
	public float volumeFootstepFastGravel = 1.0f;
	public float volumeFootstepFastMud = 1.0f;
	public float volumeFootstepFastTile = 1.0f;
	public float volumeFootstepFastWater = 1.0f;
	public float volumeFootstepFastWood = 1.0f;
	public float volumeFootstepFastWoodHollow = 1.0f;
	public float volumeFootstepFastWoodOutside = 1.0f;

	/// <summary>
	/// Landing volumes, used once on the first grounded frame after being airborne. WOOD_HOLLOW
	/// lands with the same jumpWood clip as WOOD, so only its volume differs.
	/// </summary>
	public float volumeFootstepJumpCarpetMedium = 1.0f;
	public float volumeFootstepJumpCarpetThin = 1.0f;
	public float volumeFootstepJumpCarpetWood = 1.0f;
	public float volumeFootstepJumpConcrete = 1.0f;
	public float volumeFootstepJumpDirt = 1.0f;
	public float volumeFootstepJumpFoliage = 1.0f;
	public float volumeFootstepJumpGrass = 1.0f;
	public float volumeFootstepJumpGravel = 1.0f;
	public float volumeFootstepJumpMud = 1.0f;
	public float volumeFootstepJumpTile = 1.0f;
	public float volumeFootstepJumpWater = 1.0f;
	public float volumeFootstepJumpWood = 1.0f;
	public float volumeFootstepJumpWoodHollow = 1.0f;
	public float volumeFootstepJumpWoodOutside = 1.0f;

	/// <summary>
	/// Volumes for extra layers played on top of a step. footstepLayerMovement accompanies most
	/// steps and landings, while branch, foliage, grass and wood-creak layers are added at random
	/// on some surfaces.
	/// </summary>
	public float volumeFootstepLayerMovement = 1.0f;
	public float volumeFootstepLayerFoliage = 1.0f;
    public float volumeFootstepLayerGrass = 1.0f;
	public float volumeFootstepLayerBranch = 1.0f;	
	public float volumeFootstepLayerGarbage = 1.0f;
	public float volumeFootstepLayerGravel = 1.0f;
    public float volumeFootstepLayerJumpDirt = 1.0f;    
    public float volumeFootstepLayerWoodCreak = 1.0f;    

	/// <summary>
	/// Publishes this object's Footsteps component through GameGlobals.footsteps. Doing it in Awake
	/// makes it visible before any Start method runs.
	/// </summary>
	void Awake () {
		GameGlobals.footsteps = gameObject.GetComponent<Footsteps>();
	}
	
	/// <summary>
	/// Clears the shared jumping flag so a stale true value cannot produce a landing sound. Also
	/// primes the step countdown and starts the two-second hold.
	/// </summary>
	void Start () {
		GameGlobals.playerJumping = false;
		// 0.295 + 0.208 = 0.503 s. The first step after start or after a landing therefore comes
		// slightly later than the 0.495 s spacing used between walking steps.
		delay = 0.295f + 0.208f;
		characterController = gameObject.GetComponent<CharacterController>();
		initDelay = 2f;
	}
	
	/// <summary>
	/// Order per frame: the disabled check, then the start-up hold, then either the grounded logic
	/// (landing, or stepping) or the airborne logic. Every sound follows this transform.
	/// </summary>
	void Update () {
	
		// While disabled, the whole method is skipped, including the hold countdown. The two
		// seconds therefore count only enabled frames.
		if (GameGlobals.playerDisabled == true) {
			return;
		}
		
		// Once the hold passes zero it is reset to 0 each frame, so it never runs further
		// negative. At 60 fps the hold lasts about 120 enabled frames.
		initDelay -= Time.deltaTime;
		if (initDelay > 0f) {
			return;
		}
		initDelay = 0f;
		
		if (characterController.isGrounded == true) {
		
			// A true jumping flag on a grounded frame means the player has just landed. One
			// landing clip plus the movement layer plays, then the flag is cleared. This runs even
			// when playerCantMove is set, because that check sits only in the stepping branch.
			if (GameGlobals.playerJumping == true) {
				// Ground types with no case here, such as WATER_DEEP, play no landing sound, but
				// the flag and delay are still reset below.
				switch (GameGlobals.roomInfo.groundType) {
				case RoomInfo.GROUNDTYPE.CARPET_MEDIUM:
					MasterAudio.soundPlayAtPositionAndFollowTransform("jumpCarpetMedium", gameObject.transform, Vector3.zero, volumeFootstepJumpCarpetMedium, 0.001f);
					MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
					break;
				case RoomInfo.GROUNDTYPE.CARPET_THIN:
					MasterAudio.soundPlayAtPositionAndFollowTransform("jumpCarpetThin", gameObject.transform, Vector3.zero, volumeFootstepJumpCarpetThin, 0.001f);
					MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
					break;
				case RoomInfo.GROUNDTYPE.CARPET_WOOD:
					MasterAudio.soundPlayAtPositionAndFollowTransform("jumpCarpetWood", gameObject.transform, Vector3.zero, volumeFootstepJumpCarpetWood, 0.001f);
					MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
					break;
				case RoomInfo.GROUNDTYPE.CONCRETE:
					MasterAudio.soundPlayAtPositionAndFollowTransform("jumpConcrete", gameObject.transform, Vector3.zero, volumeFootstepJumpConcrete, 0.001f);
					MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
					break;
				case RoomInfo.GROUNDTYPE.DIRT:
					MasterAudio.soundPlayAtPositionAndFollowTransform("jumpDirt", gameObject.transform, Vector3.zero, volumeFootstepJumpDirt, 0.001f);
					MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
					break;
				case RoomInfo.GROUNDTYPE.FOLIAGE:
					MasterAudio.soundPlayAtPositionAndFollowTransform("jumpFoliage", gameObject.transform, Vector3.zero, volumeFootstepJumpFoliage, 0.001f);
					MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
					break;
				case RoomInfo.GROUNDTYPE.GRASS:
					MasterAudio.soundPlayAtPositionAndFollowTransform("jumpGrassDry", gameObject.transform, Vector3.zero, volumeFootstepJumpGrass, 0.001f);
					MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
					break;
				case RoomInfo.GROUNDTYPE.GRAVEL:
					// GRAVEL, MUD and WATER land with footstepGravelJump, footstepMud and
					// footstepWater rather than a jump-prefixed clip. MUD and WATER share those
					// clips with their step sounds.
					MasterAudio.soundPlayAtPositionAndFollowTransform("footstepGravelJump", gameObject.transform, Vector3.zero, volumeFootstepJumpGravel, 0.001f);
					MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
					break;
				case RoomInfo.GROUNDTYPE.MUD:
					MasterAudio.soundPlayAtPositionAndFollowTransform("footstepMud", gameObject.transform, Vector3.zero, volumeFootstepJumpMud, 0.001f);
					MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
					break;
				case RoomInfo.GROUNDTYPE.TILE:
					MasterAudio.soundPlayAtPositionAndFollowTransform("jumpTile", gameObject.transform, Vector3.zero, volumeFootstepJumpTile, 0.001f);
					MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
					break;
				case RoomInfo.GROUNDTYPE.WATER:
					MasterAudio.soundPlayAtPositionAndFollowTransform("footstepWater", gameObject.transform, Vector3.zero, volumeFootstepJumpWater, 0.001f);
					MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
					break;
				case RoomInfo.GROUNDTYPE.WOOD:
					MasterAudio.soundPlayAtPositionAndFollowTransform("jumpWood", gameObject.transform, Vector3.zero, volumeFootstepJumpWood, 0.001f);
					MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
					break;
				case RoomInfo.GROUNDTYPE.WOOD_HOLLOW:
					MasterAudio.soundPlayAtPositionAndFollowTransform("jumpWood", gameObject.transform, Vector3.zero, volumeFootstepJumpWoodHollow, 0.001f);
					MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
					break;
				case RoomInfo.GROUNDTYPE.WOOD_OUTSIDE:
					MasterAudio.soundPlayAtPositionAndFollowTransform("jumpWoodOutside", gameObject.transform, Vector3.zero, volumeFootstepJumpWoodOutside, 0.001f);
					MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
					break;
				}
				
				// Restarting the countdown at 0.503 s keeps a step sound from firing right after
				// the landing sound.
				GameGlobals.playerJumping = false;
				delay = 0.295f + 0.208f;
			}
			else {
				
				// When movement is blocked, the frame returns before touching the walking and
				// running flags or the countdown, so those keep their last values.
				if (GameGlobals.playerCantMove == true) {
					return;
				}
				
				// Walking is cleared first and set again only if the speed test below passes.
				GameGlobals.playerWalking = false;
				
				// Speed is read from GameGlobals.playerCharacterController, not the local
				// characterController. Anything at or below 0.2 units per second counts as
				// standing still.
				if (GameGlobals.playerCharacterController.velocity.magnitude > 0.2f) {
					GameGlobals.playerWalking = true;
					GameGlobals.playerRunning = false;
				    // Running needs either Shift key or the "Run" button of Rewired player 0. The
				    // speed threshold is the same for both gaits.
				    if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift) || ReInput.players.GetPlayer(0).GetButton("Run")) {
                	    GameGlobals.playerRunning = true;                	    
				    }
					
					// The countdown advances only while moving, and a step plays on the frame it
					// reaches zero or below. Any overshoot is dropped because delay is assigned,
					// not added to.
					delay -= Time.deltaTime;
					if (delay <= 0f) {
						
						// playerWalking goes false only on the frame a run step plays. On other
						// moving frames with run held, both flags are true.
						if (GameGlobals.playerRunning == true) {
							GameGlobals.playerWalking = false;
							// Run steps are 0.35 s apart, about 2.9 per second, against about 2
							// per second at the 0.495 s walking spacing. Deep water overrides this
							// below.
							delay = 0.35f;
							switch (GameGlobals.roomInfo.groundType) {
							case RoomInfo.GROUNDTYPE.CARPET_MEDIUM:
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepCarpetMediumFast", gameObject.transform, Vector3.zero, volumeFootstepFastCarpetMedium, 0.001f);
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
								break;
							case RoomInfo.GROUNDTYPE.CARPET_THIN:
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepCarpetThinFast", gameObject.transform, Vector3.zero, volumeFootstepFastCarpetThin, 0.001f);
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
								break;
							case RoomInfo.GROUNDTYPE.CARPET_WOOD:
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepCarpetWoodFast", gameObject.transform, Vector3.zero, volumeFootstepFastCarpetWood, 0.001f);
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
								break;
							case RoomInfo.GROUNDTYPE.CONCRETE:
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepConcreteFast", gameObject.transform, Vector3.zero, volumeFootstepFastConcrete, 0.001f);
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
								break;
							case RoomInfo.GROUNDTYPE.DIRT:
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepDirtFast", gameObject.transform, Vector3.zero, volumeFootstepFastDirt, 0.001f);
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
								// Random.Range(0, 10) with int arguments returns 0 to 9. "< 6"
								// therefore matches 6 of 10 values, giving a 60% chance of a
								// branch layer on a dirt run step.
								if (Random.Range(0, 10) < 6) {
									MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerBranch", gameObject.transform, Vector3.zero, volumeFootstepLayerBranch, 0.001f);				        
								}
								break;
							case RoomInfo.GROUNDTYPE.FOLIAGE:
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepFoliageFast", gameObject.transform, Vector3.zero, volumeFootstepFastFoliage, 0.001f);
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
								// The two rolls are independent: 20% for foliage and 30% for
								// branch. Both layers play together on about 6% of steps.
								if (Random.Range(0, 10) < 2) {
									MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerFoliage", gameObject.transform, Vector3.zero, volumeFootstepLayerFoliage, 0.001f);				        
								}
								if (Random.Range(0, 10) < 3) {
									MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerBranch", gameObject.transform, Vector3.zero, volumeFootstepLayerBranch, 0.001f);				        
								}
								break;
							case RoomInfo.GROUNDTYPE.GRASS:
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepGrassDryFast", gameObject.transform, Vector3.zero, volumeFootstepFastGrass, 0.001f);
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
								// Grass run steps use the same odds as foliage: 20% for the grass
								// layer and an independent 30% for a branch.
								if (Random.Range(0, 10) < 2) {
									MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerGrass", gameObject.transform, Vector3.zero, volumeFootstepLayerGrass, 0.001f);				        
								}
								if (Random.Range(0, 10) < 3) {
									MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerBranch", gameObject.transform, Vector3.zero, volumeFootstepLayerBranch, 0.001f);				        
								}
								break;
							case RoomInfo.GROUNDTYPE.GRAVEL:
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepGravelFast", gameObject.transform, Vector3.zero, volumeFootstepFastGravel, 0.001f);
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
								break;
							case RoomInfo.GROUNDTYPE.MUD:
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepMud", gameObject.transform, Vector3.zero, volumeFootstepFastMud, 0.001f);
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
								break;
							case RoomInfo.GROUNDTYPE.TILE:
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepTileFast", gameObject.transform, Vector3.zero, volumeFootstepFastTile, 0.001f);
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
								break;
							case RoomInfo.GROUNDTYPE.WATER:
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepWater", gameObject.transform, Vector3.zero, volumeFootstepFastWater, 0.001f);
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
								break;
							case RoomInfo.GROUNDTYPE.WOOD:
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepWoodFast", gameObject.transform, Vector3.zero, volumeFootstepFastWood, 0.001f);
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
								break;
							case RoomInfo.GROUNDTYPE.WOOD_HOLLOW:
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepWoodHollowFast", gameObject.transform, Vector3.zero, volumeFootstepFastWoodHollow, 0.001f);
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
								// Hollow wood adds a creak on 40% of run steps, twice the 20% used
								// when walking.
								if (Random.Range(0, 10) < 4) {
									MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerWoodCreak", gameObject.transform, Vector3.zero, volumeFootstepLayerWoodCreak, 0.001f);				        
								}
								break;
							case RoomInfo.GROUNDTYPE.WOOD_OUTSIDE:
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepWoodOutsideFast", gameObject.transform, Vector3.zero, volumeFootstepFastWoodOutside, 0.001f);
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
								break;
							// Deep water plays only its own clip, without the movement layer. It
							// also resets the spacing to the walking value, so running gives no
							// faster steps there.
							case RoomInfo.GROUNDTYPE.WATER_DEEP:
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepWaterDeep", gameObject.transform, Vector3.zero, volumeFootstepWaterDeep, 0.001f);
								delay = 0.495f;
								break;
							}
						}
						else {
							
							// Walking spacing, used whenever the run input is not held on the
							// frame a step fires.
							delay = 0.495f;
							switch (GameGlobals.roomInfo.groundType) {
							case RoomInfo.GROUNDTYPE.CARPET_MEDIUM:
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepCarpetMediumSlow", gameObject.transform, Vector3.zero, volumeFootstepSlowCarpetMedium, 0.001f);
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
								break;
							case RoomInfo.GROUNDTYPE.CARPET_THIN:
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepCarpetThinSlow", gameObject.transform, Vector3.zero, volumeFootstepSlowCarpetThin, 0.001f);
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
								break;
							case RoomInfo.GROUNDTYPE.CARPET_WOOD:
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepCarpetWoodSlow", gameObject.transform, Vector3.zero, volumeFootstepSlowCarpetWood, 0.001f);
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
								break;
							case RoomInfo.GROUNDTYPE.CONCRETE:
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepConcreteSlow", gameObject.transform, Vector3.zero, volumeFootstepSlowConcrete, 0.001f);
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
								break;
							case RoomInfo.GROUNDTYPE.DIRT:
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepDirtSlow", gameObject.transform, Vector3.zero, volumeFootstepSlowDirt, 0.001f);
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
								// Walking on dirt adds a branch layer 20% of the time, a third of
								// the running rate.
								if (Random.Range(0, 10) < 2) {
									MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerBranch", gameObject.transform, Vector3.zero, volumeFootstepLayerBranch, 0.001f);				        
								}
								break;
							case RoomInfo.GROUNDTYPE.FOLIAGE:
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepFoliageSlow", gameObject.transform, Vector3.zero, volumeFootstepSlowFoliage, 0.001f);
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
								// Walking on foliage rolls 30% for foliage and 30% for branch, so
								// both play together on about 9% of steps.
								if (Random.Range(0, 10) < 3) {
									MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerFoliage", gameObject.transform, Vector3.zero, volumeFootstepLayerFoliage, 0.001f);				        
								}
								if (Random.Range(0, 10) < 3) {
									MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerBranch", gameObject.transform, Vector3.zero, volumeFootstepLayerBranch, 0.001f);				        
								}
								break;
							case RoomInfo.GROUNDTYPE.GRASS:
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepGrassDrySlow", gameObject.transform, Vector3.zero, volumeFootstepSlowGrass, 0.001f);
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
								// Walking on grass rolls 30% for the grass layer and 30% for a
								// branch, each independent of the other.
								if (Random.Range(0, 10) < 3) {
									MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerGrass", gameObject.transform, Vector3.zero, volumeFootstepLayerGrass, 0.001f);				        
								}
								if (Random.Range(0, 10) < 3) {
									MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerBranch", gameObject.transform, Vector3.zero, volumeFootstepLayerBranch, 0.001f);				        
								}
								break;
							case RoomInfo.GROUNDTYPE.GRAVEL:
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepGravelSlow", gameObject.transform, Vector3.zero, volumeFootstepSlowGravel, 0.001f);
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
								break;
							case RoomInfo.GROUNDTYPE.MUD:
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepMud", gameObject.transform, Vector3.zero, volumeFootstepSlowMud, 0.001f);
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
								break;
							case RoomInfo.GROUNDTYPE.TILE:
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepTileSlow", gameObject.transform, Vector3.zero, volumeFootstepSlowTile, 0.001f);
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
								break;
							case RoomInfo.GROUNDTYPE.WATER:
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepWater", gameObject.transform, Vector3.zero, volumeFootstepSlowtWater, 0.001f);
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
								break;
							case RoomInfo.GROUNDTYPE.WOOD:
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepWoodSlow", gameObject.transform, Vector3.zero, volumeFootstepSlowWood, 0.001f);
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
								break;
							case RoomInfo.GROUNDTYPE.WOOD_HOLLOW:
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepWoodHollowSlow", gameObject.transform, Vector3.zero, volumeFootstepSlowWoodHollow, 0.001f);
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
								// Hollow wood creaks on 20% of walking steps.
								if (Random.Range(0, 10) < 2) {
									MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerWoodCreak", gameObject.transform, Vector3.zero, volumeFootstepLayerWoodCreak, 0.001f);				        
								}
								break;
							case RoomInfo.GROUNDTYPE.WOOD_OUTSIDE:
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepWoodOutsideSlow", gameObject.transform, Vector3.zero, volumeFootstepSlowWoodOutside, 0.001f);
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
								break;
							// Same as the running case: the deep-water clip alone, with the
							// walking spacing.
							case RoomInfo.GROUNDTYPE.WATER_DEEP:
								MasterAudio.soundPlayAtPositionAndFollowTransform("footstepWaterDeep", gameObject.transform, Vector3.zero, volumeFootstepWaterDeep, 0.001f);
								delay = 0.495f;
								break;
							}
						}
						
					}
				}
				else {
					// Standing still primes the countdown to 0.2 s, so the first step after
					// starting to move comes sooner than the regular spacing. Both gait flags are
					// cleared.
					delay = 0.2f;
					GameGlobals.playerWalking = false;
					GameGlobals.playerRunning = false;
				}
			}
		}
		else {
		    // On the first airborne frame the jumping flag is still false, so the movement layer
		    // plays once as take-off. Later airborne frames skip it. Any loss of grounding counts,
		    // including walking off an edge, so the next grounded frame plays a landing sound.
		    if (GameGlobals.playerJumping == false) {            
    		    MasterAudio.soundPlayAtPositionAndFollowTransform("footstepLayerMovement", gameObject.transform, Vector3.zero, volumeFootstepLayerMovement, 0.001f);
		    }
		    GameGlobals.playerJumping = true;
		}
	}
}
