/*
 * Stages a one-shot scare: hidden child rats are switched on when the player nears a trigger
 * marker, each runs through a chain of waypoint gates, and each is switched off after its last
 * gate. Awake reads the marker, the rats and the gate pairs from named children and fills parallel
 * per-rat arrays indexed by child order. Update waits for the trigger and then calls ratController
 * every frame, which moves each rat and can snap it to the terrain through AdjustToTerrain. mode
 * becomes -1 once numActiveRats reaches zero.
 */
using UnityEngine;
using System;

public class ShockMassiveRatRun : MonoBehaviour {


	public Terrain terrain;
	public float groundOffset;
	
	public int mode;
	
	private Vector3 triggerPos;
	private GameObject[] rats;
	
	public Vector3[] waypointsLeft;
	public Vector3[] waypointsRight;
	
	
	/// <summary>
	/// Per-rat state: 0 picks the next gate, 1 moves toward it, and -1 means the rat has passed its
	/// last gate and is skipped from then on.
	/// </summary>
	private int[] ratMode;
	public int[] ratWaypointIndex;
	private float[] ratSpeed;
	private float[] ratLastDist;
	
	private Vector3[] ratDestPosition;
	private Vector3[] ratDirection;
	private Quaternion[] destRotation;
	/// <summary>
	/// This fraction is fixed per rat in Awake, so the rat aims at the same share of the
	/// left-to-right span at every gate and keeps its lane.
	/// </summary>
	private float[] rndValue;
	
	private float[] soundDelay;
	private GameObject[] footstepSound;
	
	
	private int numRats;
	private int numWaypoints;
	
	private int numActiveRats;
	
	private bool doScare;
	
	private void Awake () {
		// Only the cached position is used later; the marker object itself is destroyed.
		GameObject trigger = transform.Find("triggerPos").gameObject;
		triggerPos = trigger.transform.position;
		Destroy(trigger);
		
		GameObject ratGroup = transform.Find("rats").gameObject;
		
		
		numRats = ratGroup.transform.childCount;
		rats = new GameObject[numRats];
		int i = 0;
		foreach (Transform child in ratGroup.transform) {
			rats[i] = child.gameObject;
			rats[i].SetActive(false);
			i++;
		}
	
		
		ratMode = new int[numRats];
		ratWaypointIndex = new int[numRats];
		ratSpeed = new float[numRats];
		ratDestPosition = new Vector3[numRats];
		ratDirection = new Vector3[numRats];
		destRotation = new Quaternion[numRats];
		ratLastDist = new float[numRats];
		rndValue = new float[numRats];
		
		footstepSound = new GameObject[numRats];
		soundDelay = new float[numRats];
		
		
		for ( i = 0; i < numRats; i++) {
			ratMode[i] = 0;
			ratWaypointIndex[i] = 0;
			ratSpeed[i] = UnityEngine.Random.Range(6.0f, 8.0f);
			rats[i].GetComponent<Animation>().GetComponent<Animation>()["run"].speed = UnityEngine.Random.Range(0.8f, 1.2f);
			
			rndValue[i] = UnityEngine.Random.value;
			
			soundDelay[i] = UnityEngine.Random.Range(0.1f, 1.0f);
		}
		
		GameObject wayList = transform.Find("wayposList").gameObject;
		
		// Children come in _left/_right pairs, so integer division halves the count (7 children
		// give 3 gates). Every index needs both names with two digits, as in waypoint_03_left.
		numWaypoints = wayList.transform.childCount / 2;
		
		waypointsLeft = new Vector3[numWaypoints];
		waypointsRight = new Vector3[numWaypoints];
		
		for (i = 0; i < numWaypoints; i++) {
			waypointsLeft[i] = wayList.transform.Find("waypoint_" + i.ToString("00") + "_left").position;
			waypointsRight[i] = wayList.transform.Find("waypoint_" + i.ToString("00") + "_right").position;
		}
		
		Destroy(wayList);
		
		numActiveRats = numRats;
		
		doScare = true;
	}
	
	
	
	private void ratController () {
		float dist;
		
		
		for (int i = 0; i < numRats; i++) {
		
			if (ratMode[i] == 0) {
				
				// Past the last gate the rat is retired, and each retirement lowers numActiveRats,
				// which Update watches to leave mode 1.
				if (ratWaypointIndex[i] < numWaypoints) {
				
					ratDestPosition[i] = Vector3.Lerp(waypointsLeft[ratWaypointIndex[i]], waypointsRight[ratWaypointIndex[i]], rndValue[i]);
					
					// The heading is fixed for the whole leg, so the rat runs in a straight line
					// and is not re-aimed while moving.
					ratDirection[i] = (ratDestPosition[i] - rats[i].transform.position).normalized;
					
					destRotation[i] = Quaternion.LookRotation(ratDirection[i]);
					
					ratWaypointIndex[i]++;
					
					ratLastDist[i] = 9999999.0f;
					
					ratMode[i] = 1;
					
					
					MasterAudio.soundPlayAtPositionAndFollowTransform ("ratSqueak", rats[i].transform, Vector3.zero, 0.5f, 0.01f);
					
				} else {
					ratMode[i] = -1;
					rats[i].SetActive(false);
					numActiveRats--;
				}
				
			} else if (ratMode[i] == 1) {
				
				rats[i].transform.position += Time.deltaTime * ratDirection[i] * ratSpeed[i];
				rats[i].transform.rotation = Quaternion.Slerp(rats[i].transform.rotation, destRotation[i], 10.0f * Time.deltaTime);
				
				
				// sound delay
				if (footstepSound[i] == null) {
					// A footstep is only scheduled while the previously returned object compares
					// equal to null, and then only after a random 0.1 to 1 s wait.
					soundDelay[i] -= Time.deltaTime;
					if (soundDelay[i] < 0.0f) {
						soundDelay[i] = UnityEngine.Random.Range(0.1f, 1.0f);
						footstepSound[i] = MasterAudio.soundPlayAtPositionAndFollowTransform ("footstepsRodentFast", rats[i].transform, Vector3.zero, 0.8f, 0.01f);
					}
				}
				
				
				if (terrain != null) {
					AdjustToTerrain(rats[i]);				
				}
				
				
				// Arrival means the squared distance has stopped shrinking, which happens on
				// overshoot. After the 9999999 start, distances of 4, 1 and 0.25 followed by 0.81
				// send the rat back to mode 0, and it then aims at the next gate from the overshot
				// spot.
				dist = (rats[i].transform.position - ratDestPosition[i]).sqrMagnitude;
				
				if (dist >= ratLastDist[i]) {
					ratMode[i] = 0;
				} else {
					ratLastDist[i] = dist;
				}
				
				
				// doScare is shared by all rats, so only the first rat to come within about 2.83
				// units (squared 8) of the player fires the flash and shock.
				if (doScare == true) {
					if ((GameGlobals.player.transform.position - rats[i].transform.position).sqrMagnitude < 8.0f) {
						doScare = false;
						
						GameGlobals.hudDisplay.screenFlashValue = 0.5f;
						GameGlobals.hudDisplay.showScreenFlash = true;
						
						GameGlobals.scareDetection.shockEffectCreated(ScareDetection.ShockPriority.MEDIUM, 2.0f);
	
						MasterAudio.sound2DPlayClip("shockRiser", "shock_riser_500ms_05", 1.0f, 0.01f);
					
					}
				}
				
				
			}
			
		}
		
	}
	
	
	/// <summary>
	/// The rat's local terrain position divided by the terrain size gives 0..1 coordinates for the
	/// normal lookup, clamped at the edges. For example, on a 200-wide terrain a local x of 50
	/// gives 0.25.
	/// </summary>
	private void AdjustToTerrain(GameObject rat) {
	
		Vector3 terrainLocalPos;
		Vector3 thisRight;
		Vector3 thisForward;
		
		Vector3 ratPos = rat.transform.position;
	
		// get terrain size
		float terrainWidth = terrain.terrainData.size.x;
		float terrainDepth = terrain.terrainData.size.z;
		
		// get local pos
		terrainLocalPos = terrain.transform.InverseTransformPoint(ratPos);
		float normalizedPosX = Mathf.Clamp01(terrainLocalPos.x / terrainWidth);
    	float normalizedPosZ = Mathf.Clamp01(terrainLocalPos.z / terrainDepth);
    	
    	// get terrain height
    	float terrainHeight = terrain.SampleHeight(ratPos) + terrain.GetPosition().y;
    	
 		Vector3 normalVector = terrain.terrainData.GetInterpolatedNormal(normalizedPosX, normalizedPosZ);	
 		
		// The height is SampleHeight, which is measured from the terrain's origin, plus the
		// terrain's world y, then raised by groundOffset.
		ratPos = rat.transform.position;
		ratPos.y = terrainHeight + groundOffset;
		rat.transform.position = ratPos;
  			
 		thisForward = rat.transform.forward; // the object's forward axis	
		thisForward.Normalize();
 		
		// Crossing twice rebuilds a forward vector perpendicular to the normal; a forward parallel
		// to the normal would give a zero right vector.
		thisRight = Vector3.Cross(normalVector, thisForward); //compute the right vector to the object
		thisRight.Normalize();
		
		thisForward = Vector3.Cross(thisRight, normalVector); //compute the new forward vector to the object
		
		rat.transform.right = thisRight; //set that object's right axis
		rat.transform.up = normalVector; //set it's up ais to the terrain normal too
		rat.transform.forward = thisForward; //and the forward one, to keep it looking normal

	}
	


	void Update () {
		
		if (mode == 0) {
			// A squared distance under 3 means the player is within about 1.73 units of the
			// marker.
			if ((triggerPos - GameGlobals.player.transform.position).sqrMagnitude < 3.0f) {
				//shock created
				MasterAudio.sound2DPlayClip("shockSubtle", "shock_subtle_01", 0.1f, 0.01f);
				
				GameGlobals.hudDisplay.screenFlashValue = 0.1f;
				GameGlobals.hudDisplay.showScreenFlash = true;
				
				mode = 1;
				
				numActiveRats = numRats;
				
				for (int i = 0; i < numRats; i++) {
					rats[i].SetActive(true);
				}
			}
		} else if (mode == 1) {
			ratController();
			
			if (numActiveRats <= 0) {
				mode = -1;
			}
		}
	}
}
