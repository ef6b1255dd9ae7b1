/*
 * Runs a one-shot body-bag scare. After a random delay (mode 0) it waits in mode 1 for the player
 * to be in room 1 or 2 and within 2 units of a fixed point. It then shows the bags and blood for
 * 10 s in mode 2, turning on post effects, a screen flash, player pressure and a stinger. At the
 * end it hides everything, turns those effects off, requests the level-end note and parks in mode
 * -1.
 */
using UnityEngine;

public class ShockLeichensaecke : MonoBehaviour {
	
	public bool shockLeichensaeckeDone;
	
	public float minDelay = 30.0f;
	public float maxDelay = 180.0f;
	
	public int mode;
	public float delay;
	
	GameObject[] leichensaecke;
	Animation[] animLeichensaecke;
	int numLeichensaecke;
	GameObject blood;
	
	GameObject leichenSaeckeGroup;
	
	
	/// <summary>
	/// Caches the children of "leichensaecke" and their Animation components, giving each bag a
	/// random 0.7 to 1.3 speed for both clips so their motions drift apart; the group and the blood
	/// start hidden.
	/// </summary>
	void Start () {
		mode = 0;
		delay = Random.Range(minDelay, maxDelay);
		
		leichenSaeckeGroup = transform.Find("leichensaecke").gameObject;
		numLeichensaecke = leichenSaeckeGroup.transform.childCount;
		
		blood = transform.Find("blood").gameObject;
		
		leichensaecke = new GameObject[numLeichensaecke];
		animLeichensaecke = new Animation[numLeichensaecke];
		
		int number = 0;
		foreach (Transform child in leichenSaeckeGroup.transform) {
			leichensaecke[number] = child.gameObject;
			animLeichensaecke[number] = leichensaecke[number].GetComponent<Animation>();
			animLeichensaecke[number]["Idle"].speed = Random.Range (0.7f, 1.3f);
			animLeichensaecke[number]["Idle_other"].speed = Random.Range (0.7f, 1.3f);
			
			number++;
		}
		
		blood.SetActive(false);
		leichenSaeckeGroup.SetActive(false);
	}
	
	void Update () {
		if (mode == 0){
			delay -= Time.deltaTime;
			if (delay < 0){
				mode = 1;
			}
			
		} else if (mode==1){
			
			if (GameGlobals.roomInfo.roomID == 1 || GameGlobals.roomInfo.roomID == 2){
				// Checks the distance to a fixed world point, not to this object's position.
				if (Vector3.Distance(GameGlobals.player.transform.position, new Vector3(-58.842f,1f,20.792f)) < 2f) {
					mode = 2;
					
					leichenSaeckeGroup.SetActive(true);
					blood.SetActive(true);
					
					for (int i=0;i<numLeichensaecke; i++){
						if (Random.Range(0, 2) == 0) animLeichensaecke[i].Play("Idle");
						else animLeichensaecke[i].Play("Idle_other");
					}
					
					// Reuses delay as the 10 s length of the visible phase.
					delay = 10;
					
					GameGlobals.postFxDistortionDissipation.enabled = true;
					GameGlobals.postFxFilmGrain.enabled = true;
					
					GameGlobals.hudDisplay.showScreenFlash = true;
					GameGlobals.hudDisplay.screenFlashValue = 0.1f;
					GameGlobals.scareDetection.shockEffectCreated(ScareDetection.ShockPriority.MEDIUM, 0.5f);
					
					GameGlobals.flashlightDistortion = true;
					GameGlobals.playerUnderPressure = true;
					GameGlobals.playerPressureValue = 0.7f;
					
					MasterAudio.sound2DPlayClip("stinger", "event_stinger_01", 1.0f, 0.01f);
				}
			}

		} else if (mode==2){
			
			// Each bag whose clip has ended plays a "statueMove" sound at its position and picks a
			// random clip again.
			for (int i=0;i<numLeichensaecke; i++){
				if (!animLeichensaecke[i].isPlaying){
					MasterAudio.soundPlayAtPosition("statueMove", leichensaecke[i].transform.position, 0.66f, 0.01f);
					if (Random.Range(0, 2) == 0) animLeichensaecke[i].Play("Idle");
					else animLeichensaecke[i].Play("Idle_other");
	
				}
			}
			
			
			delay -= Time.deltaTime;
			// After 10 s the scare ends; mode -1 matches no branch, so it never repeats.
			if (delay < 0){
				mode = -1;
				leichenSaeckeGroup.SetActive(false);
				blood.SetActive(false);
				
				GameGlobals.postFxDistortionDissipation.enabled = false;
				GameGlobals.postFxFilmGrain.enabled = false;
				
				GameGlobals.hudDisplay.showScreenFlash = true;
				GameGlobals.hudDisplay.screenFlashValue = 0.2f;
				GameGlobals.scareDetection.shockEffectCreated(ScareDetection.ShockPriority.MEDIUM, 0.5f);
					
				GameGlobals.flashlightDistortion = false;
				GameGlobals.playerUnderPressure = false;
				
				MasterAudio.sound2DPlayClip("shockInstant", "shock_instant_11", 1.0f, 0.01f);
				
				GameGlobals.chapterDefines.createLevelEndNotizNow = true;
				
				
			}
			
		}
	}
	
}
