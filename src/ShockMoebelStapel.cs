/*
 * After a random delay between minDelay and maxDelay, waits until the player is in a room other
 * than 0 to 3. It then hides objectsToDeactivate, shows the furniture child, sets the level-end
 * flag and plays a rumble at soundPos; mode -1 ends it.
 */
using UnityEngine;

public class ShockMoebelStapel : MonoBehaviour {

	public bool shockMoebelstapelDone;
	
	public float minDelay;
	public float maxDelay;
	
	public int mode;
	public float delay;
	
	public GameObject[] objectsToDeactivate;
	
	private GameObject furnitureGroup;
	
	public Transform soundPos;
	
	void Start () {
		mode = 0;
		
		delay = UnityEngine.Random.Range(minDelay, maxDelay);
		
		furnitureGroup = transform.Find("furniture").gameObject;
		furnitureGroup.SetActive(false);
		
	}

	void Update () {
		
		if (mode == 0) {
			
			delay -= Time.deltaTime;
			
			if (delay < 0.0f) {
				mode = 1;
			}
		
		} else if (mode == 1) {
			// This is checked every frame, so the swap waits for as long as roomID is 0, 1, 2 or
			// 3.
			if (GameGlobals.roomInfo.roomID != 1 && GameGlobals.roomInfo.roomID != 2 && GameGlobals.roomInfo.roomID != 3 && GameGlobals.roomInfo.roomID != 0) {
			
				for (int i = 0; i < objectsToDeactivate.Length; i++) {
					objectsToDeactivate[i].SetActive(false);
				}
				
				furnitureGroup.SetActive(true);
				
				GameGlobals.chapterDefines.createLevelEndNotizNow = true;
				
				MasterAudio.soundPlayAtPosition("rumble", soundPos.position, 1.0f, 0.0f);
				
				mode = -1;
			}
		}
		
	}
	
}
