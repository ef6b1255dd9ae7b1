/*
 * A group of hidden child spiders is released once when the player steps near a trigger marker.
 * Each spider runs along its own lane through a series of left/right waypoint gates and is then
 * switched off. Awake collects the marker, the spiders and the gates from named children into
 * parallel per-spider arrays. While mode is 1, Update drives every spider through ratController,
 * which can align each one to the terrain via AdjustToTerrain. A single shared doScare flag limits
 * the close-range flash and shock to one firing.
 */
using UnityEngine;
using System;

public class ShockMassiveSpiderRun : MonoBehaviour {


	public Terrain terrain;
	public float groundOffset;
	
	/// <summary>
	/// This is the HUD flash strength for the close-range scare; the trigger flash in Update uses a
	/// fixed 0.1.
	/// </summary>
	public float flashScreenValue = 0.5f;
	
	/// <summary>
	/// 0 waits for the trigger, 1 means the spiders are running, and -1 means finished.
	/// </summary>
	public int mode;
	
	private Vector3 triggerPos;
	private GameObject[] spiders;
	
	public Vector3[] waypointsLeft;
	public Vector3[] waypointsRight;
	
	
	/// <summary>
	/// 0 chooses the next gate, 1 travels toward it, and -1 means the spider is retired.
	/// </summary>
	private int[] spiderMode;
	public int[] spiderWaypointIndex;
	private float[] spiderSpeed;
	private float[] spiderLastDist;
	
	private Vector3[] spiderDestPosition;
	private Vector3[] spiderDirection;
	private Quaternion[] destRotation;
	/// <summary>
	/// A random value in [0,1] per spider is used as the lerp fraction at every gate; for example,
	/// 0.25 aims a quarter of the way from the left point to the right point.
	/// </summary>
	private float[] rndValue;
	
	private float[] soundDelay;
	private GameObject[] footstepSound;
	
	
	private int numSpiders;
	private int numWaypoints;
	
	private int numActiveSpiders;
	
	private bool doScare;
	
	private void Awake () {
		GameObject trigger = transform.Find("triggerPos").gameObject;
		triggerPos = trigger.transform.position;
		Destroy(trigger);
		
		
		GameObject spiderGroup = transform.Find("spiders").gameObject;
		
		
		numSpiders = spiderGroup.transform.childCount;
		spiders = new GameObject[numSpiders];
		int i = 0;
		// Array order follows child order, and all spiders start inactive until the trigger.
		foreach (Transform child in spiderGroup.transform) {
			spiders[i] = child.gameObject;
			spiders[i].SetActive(false);
			i++;
		}
	
		
		spiderMode = new int[numSpiders];
		spiderWaypointIndex = new int[numSpiders];
		spiderSpeed = new float[numSpiders];
		spiderDestPosition = new Vector3[numSpiders];
		spiderDirection = new Vector3[numSpiders];
		destRotation = new Quaternion[numSpiders];
		spiderLastDist = new float[numSpiders];
		rndValue = new float[numSpiders];
		
		footstepSound = new GameObject[numSpiders];
		soundDelay = new float[numSpiders];
		
		
		for ( i = 0; i < numSpiders; i++) {
			spiderMode[i] = 0;
			spiderWaypointIndex[i] = 0;
			spiderSpeed[i] = UnityEngine.Random.Range(6.0f, 8.0f);
			// A speed of 6 to 8 units per second and a walk clip rate of 1 to 1.5 are drawn once
			// per spider.
			spiders[i].GetComponent<Animation>().GetComponent<Animation>()["walk"].speed = UnityEngine.Random.Range(1.0f, 1.5f);
			
			rndValue[i] = UnityEngine.Random.value;
			
			soundDelay[i] = UnityEngine.Random.Range(0.1f, 1.0f);
		}
		
		GameObject wayList = transform.Find("wayposList").gameObject;
		
		// Gates are named pairs, waypoint_NN_left and waypoint_NN_right, with NN counting up from
		// 00; the child count is halved, rounding down.
		numWaypoints = wayList.transform.childCount / 2;
		
		waypointsLeft = new Vector3[numWaypoints];
		waypointsRight = new Vector3[numWaypoints];
		
		for (i = 0; i < numWaypoints; i++) {
			waypointsLeft[i] = wayList.transform.Find("waypoint_" + i.ToString("00") + "_left").position;
			waypointsRight[i] = wayList.transform.Find("waypoint_" + i.ToString("00") + "_right").position;
		}
		
		Destroy(wayList);
		
		numActiveSpiders = numSpiders;
		
		doScare = true;
	}
	
	
	
	private void ratController () {
		float dist;
		
		
		for (int i = 0; i < numSpiders; i++) {
		
			if (spiderMode[i] == 0) {
				
				// When the index reaches numWaypoints, the spider is deactivated and counted off
				// numActiveSpiders.
				if (spiderWaypointIndex[i] < numWaypoints) {
				
					spiderDestPosition[i] = Vector3.Lerp(waypointsLeft[spiderWaypointIndex[i]], waypointsRight[spiderWaypointIndex[i]], rndValue[i]);
					
					spiderDirection[i] = (spiderDestPosition[i] - spiders[i].transform.position).normalized;
					
					destRotation[i] = Quaternion.LookRotation(spiderDirection[i]);
					
					spiderWaypointIndex[i]++;
					
					// This sentinel makes the first distance measured on a new leg always count as
					// getting closer.
					spiderLastDist[i] = 9999999.0f;
					
					spiderMode[i] = 1;
					
				} else {
					spiderMode[i] = -1;
					spiders[i].SetActive(false);
					numActiveSpiders--;
				}
				
			} else if (spiderMode[i] == 1) {
				
				spiders[i].transform.position += Time.deltaTime * spiderDirection[i] * spiderSpeed[i];
				spiders[i].transform.rotation = Quaternion.Slerp(spiders[i].transform.rotation, destRotation[i], 10.0f * Time.deltaTime);
				
				
				// sound delay
				if (footstepSound[i] == null) {
					// Footsteps restart only after footstepSound[i] compares equal to null, each
					// after a fresh random 0.1 to 1 s delay.
					soundDelay[i] -= Time.deltaTime;
					if (soundDelay[i] < 0.0f) {
						soundDelay[i] = UnityEngine.Random.Range(0.1f, 1.0f);
						footstepSound[i] = MasterAudio.soundPlayAtPositionAndFollowTransform ("footstepsRodentFast", spiders[i].transform, Vector3.zero, 0.5f, 0.01f);
					}
				}
				
				
				if (terrain != null) {
					AdjustToTerrain(spiders[i]);				
				}
				
				
				// A leg ends on the first frame the squared distance fails to drop, so a spider
				// stops one step past the target, and the next leg starts from there.
				dist = (spiders[i].transform.position - spiderDestPosition[i]).sqrMagnitude;
				
				if (dist >= spiderLastDist[i]) {
					spiderMode[i] = 0;
				} else {
					spiderLastDist[i] = dist;
				}
				
				
				if (doScare == true) {
					// A squared distance of 8 is about 2.83 units; clearing doScare means later
					// spiders never repeat the effect.
					if ((GameGlobals.player.transform.position - spiders[i].transform.position).sqrMagnitude < 8.0f) {
						doScare = false;
						
						GameGlobals.hudDisplay.screenFlashValue = flashScreenValue;
						GameGlobals.hudDisplay.showScreenFlash = true;
						
						GameGlobals.scareDetection.shockEffectCreated(ScareDetection.ShockPriority.MEDIUM, 2.0f);
	
						MasterAudio.sound2DPlayClip("shockRiser", "shock_riser_500ms_05", 1.0f, 0.01f);
					
					}
				}
				
				
			}
			
		}
		
	}
	
	
	/// <summary>
	/// Maps the spider's position into 0..1 terrain coordinates for GetInterpolatedNormal (a local
	/// z of 30 on a 120-deep terrain gives 0.25). It then places the spider at the sampled height
	/// plus groundOffset and sets right, up and forward from the normal and the current heading.
	/// </summary>
	private void AdjustToTerrain(GameObject spider) {
	
		Vector3 terrainLocalPos;
		Vector3 thisRight;
		Vector3 thisForward;
		
		Vector3 spiderPos = spider.transform.position;
	
		// get terrain size
		float terrainWidth = terrain.terrainData.size.x;
		float terrainDepth = terrain.terrainData.size.z;
		
		// get local pos
		terrainLocalPos = terrain.transform.InverseTransformPoint(spiderPos);
		float normalizedPosX = Mathf.Clamp01(terrainLocalPos.x / terrainWidth);
    	float normalizedPosZ = Mathf.Clamp01(terrainLocalPos.z / terrainDepth);
    	
    	// get terrain height
    	float terrainHeight = terrain.SampleHeight(spiderPos) + terrain.GetPosition().y;
    	
 		Vector3 normalVector = terrain.terrainData.GetInterpolatedNormal(normalizedPosX, normalizedPosZ);	
 		
		spiderPos = spider.transform.position;
		spiderPos.y = terrainHeight + groundOffset;
		spider.transform.position = spiderPos;
  			
 		thisForward = spider.transform.forward; // the object's forward axis	
		thisForward.Normalize();
 		
		// right = normal x forward and forward = right x normal give axes perpendicular to the
		// normal; both depend on forward not being parallel to the normal.
		thisRight = Vector3.Cross(normalVector, thisForward); //compute the right vector to the object
		thisRight.Normalize();
		
		thisForward = Vector3.Cross(thisRight, normalVector); //compute the new forward vector to the object
		
		spider.transform.right = thisRight; //set that object's right axis
		spider.transform.up = normalVector; //set it's up ais to the terrain normal too
		spider.transform.forward = thisForward; //and the forward one, to keep it looking normal

	}
	


	void Update () {
		
		if (mode == 0) {
			// The trigger radius is about 1.73 units (squared 3); the subtle sting and the 0.1
			// flash play on entry.
			if ((triggerPos - GameGlobals.player.transform.position).sqrMagnitude < 3.0f) {
				//shock created
				MasterAudio.sound2DPlayClip("shockSubtle", "shock_subtle_01", 0.1f, 0.01f);
				
				GameGlobals.hudDisplay.screenFlashValue = 0.1f;
				GameGlobals.hudDisplay.showScreenFlash = true;
				
				mode = 1;
				
				numActiveSpiders = numSpiders;
				
				for (int i = 0; i < numSpiders; i++) {
					spiders[i].SetActive(true);
				}
			}
		} else if (mode == 1) {
			ratController();
			
			// Once every spider has been retired, mode -1 stops all further work.
			if (numActiveSpiders <= 0) {
				mode = -1;
			}
		}
	}
}
