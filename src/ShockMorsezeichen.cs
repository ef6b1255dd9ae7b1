/*
 * Runs a timed light-signal scare: after a random delay, entering room 13 while roomDoor.doorMode
 * is 0 temp-locks the door, and a flickering flare then blinks series of short and long flashes.
 * The player answers each series by toggling the flashlight five times. Three answered series
 * unlock the door, play a knock and set the level-end flag, and mode holds the current step of
 * this sequence.
 */
using UnityEngine;

public class ShockMorsezeichen : MonoBehaviour {

	public bool shockMorsezeichenDone;
	
	public int mode;
	public float delay;
	
	private GameObject flare;
	private Renderer flareRenderer;
	
	public float minDelay = 60.0f;
	public float maxDelay = 180.0f;
	
	public ObjectDoor roomDoor;
	
	public int blinkCount;
	public int totalCount;
	
	void Start () {
		flare = transform.Find("flare").gameObject;
		flare.SetActive(false);
		
		flareRenderer = flare.GetComponent<Renderer>();
		
		delay = UnityEngine.Random.Range(minDelay, maxDelay);
		
	}

	private void flareFlickering () {
		float tint = UnityEngine.Random.Range(0.75f, 0.8f);
		flareRenderer.materials[0].SetColor ("_TintColor", new Color(tint, tint, tint, tint));
	}
	
	void Update () {
		
		if (mode == 0) {
			
			delay -= Time.deltaTime;
			
			if (delay < 0.0f) {
				mode = 1;
			}
		
		} else if (mode == 1) {
		
			if (GameGlobals.roomInfo.roomID == 13 && roomDoor.doorMode == 0) {
				roomDoor.doorTempLocked = true;
				MasterAudio.soundPlayAtPosition("doorGetLocked", roomDoor.transform.position, 1.0f, 0.01f);
				
				MasterAudio.sound2DPlayClip("shockSubtle", "shock_subtle_01", 1.0f, 0.01f);
				
				delay = UnityEngine.Random.Range(10.0f, 20.0f);
				mode = 2;
			}
		
		} else if (mode == 2) {
			
			delay -= Time.deltaTime;
			
			if (delay < 0.0f) {
				flare.SetActive(true);
				flareRenderer.materials[0].SetColor ("_TintColor", new Color(1.0f, 1.0f, 1.0f, 1.0f));
				
				totalCount = 0;
				
				mode = 3;
			}
				
		} else if (mode == 3) {
			flareFlickering();
			// isVisible is true when any camera renders the flare, so the first series starts only
			// then.
			if (flareRenderer.isVisible == true) {
		
				delay = 0.3f;
				// Integer Range excludes its maximum, so this gives 5 to 11 blinks.
				blinkCount = UnityEngine.Random.Range(5, 12);
				
				flare.SetActive(false);
				mode = 4;
		
			}
			
		} else if (mode == 4) {
			
			delay -= Time.deltaTime;
			
			if (delay < 0.0f) {
			
				mode = 5;
				
				flare.SetActive(true);
				
				// There is an even chance of a 0.3 s short flash or a 0.8 s long flash.
				if (UnityEngine.Random.Range(0, 2) == 0) {
					delay = 0.3f;
				} else {
					delay = 0.8f;
				}				
			}
		
			
		} else if (mode == 5) {
			flareFlickering();
			
			delay -= Time.deltaTime;
			
			if (delay < 0.0f) {
				
				mode = 4;
				
				flare.SetActive(false);
				
				delay = 0.5f;
				
				blinkCount--;
				
				if (blinkCount <= 0) {
					mode = 6;
					blinkCount = 0;
					delay = 10.0f;
				}
			}
		} else if (mode == 6) {
			// waiting for flashlight
			
			if (GameGlobals.flashlightActive == true) {
			
				mode = 7;
				delay = 10.0f;
			
			} else {
			
				// If the flashlight stays off for the rest of the 10 s, a new series of 3 to 6
				// blinks starts.
				delay -= Time.deltaTime;
				
				if (delay < 0.0f) {
					
					blinkCount = UnityEngine.Random.Range(3, 7);
					flare.SetActive(false);
					
					delay = 0.1f;
					
					mode = 4;
				}
			}
			
		} else if (mode == 7) {
			//flashlight delay
			
			if (GameGlobals.flashlightActive == false) {
				
				// Each switch-off counts one toggle, and blinkCount is 0 after a series, so five
				// on-off toggles complete an answer. delay is not reset here, so mode 6 keeps
				// counting down whatever was left of mode 7's 10 s.
				mode = 6;
				
				blinkCount++;
				
				if (blinkCount >= 5) {
					totalCount++;
					
					if (totalCount >= 3) {
					
						MasterAudio.soundPlayAtPosition("morsezeichenKnocking", roomDoor.transform.position, 1.0f, 0.01f);
						roomDoor.doorTempLocked = false;
						
						GameGlobals.hudDisplay.showScreenFlash = true;
						GameGlobals.hudDisplay.screenFlashValue = 0.1f;
						
						GameGlobals.scareDetection.shockEffectCreated(ScareDetection.ShockPriority.MEDIUM, 0.5f);
						
						GameGlobals.chapterDefines.createLevelEndNotizNow = true;
						
						mode = 8;
					} else {
						blinkCount = UnityEngine.Random.Range(3, 7);
						flare.SetActive(false);
			
						delay = 0.5f;
						
						mode = 4;
					}
				}
			
			} else {
			
				// Holding the flashlight on for 10 s also restarts a series and discards the
				// toggles counted so far.
				delay -= Time.deltaTime;
				
				if (delay < 0.0f) {
					
					blinkCount = UnityEngine.Random.Range(3, 7);
					flare.SetActive(false);
		
					delay = 0.5f;
					
					mode = 4;
				}
			}
		} else if (mode == 8) {
			
			mode = -1;
						
		}
		
	}
}
