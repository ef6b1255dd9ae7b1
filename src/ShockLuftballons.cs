/*
 * Reveals the children of "ballons" one at a time after a random delay, in shuffled order and each
 * only while its position is behind the player, 1.2 to 2 s apart. Once all are shown, it requests
 * the level-end note as soon as the player is outside rooms 15 and 17.
 */
using UnityEngine;

public class ShockLuftballons : MonoBehaviour {
	
	public float minDelay = 30.0f;
	public float maxDelay = 180.0f;
	
	public int mode;
	public float delay;
	
	GameObject[] ballons;
	int numBallons;
	int ballon;
	
	// Use this for initialization
	void Start () {
		mode = 0;
		delay = Random.Range(minDelay, maxDelay);
		
		Transform ballonAnchor = transform.Find("ballons");
		
		ballons = new GameObject[ballonAnchor.childCount];
		
		int number=0;
		foreach (Transform child in ballonAnchor) {
			ballons[number] = child.gameObject;
			ballons[number].SetActive(false);
			
			number++;
		}
		
		numBallons = number;
		
		
		// mixing up the balloons
		for (int i=0;i<numBallons*2; i++){
			// Shuffles by doing numBallons times 2 random swaps; draws where a equals b are
			// skipped.
			int a = Random.Range(0, numBallons);
			int b = Random.Range(0, numBallons);
			
			if (a!=b){
				GameObject o = ballons[a];
				ballons[a] = ballons[b];
				ballons[b] = o;
			}
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		if (mode == 0){
			delay -= Time.deltaTime;
			if (delay < 0){
				mode = 1;
				delay = 0;
				ballon = 0;
			}
		} else if (mode == 1){
			delay -= Time.deltaTime;
			if (delay < 0){
				// While the next balloon is not behind the player, delay stays negative and the
				// check repeats every frame.
				if (GameGlobals.whereIsObjectToPlayer.isPositionBehindPlayer(ballons[ballon].transform.position)) {
					ballons[ballon].SetActive(true);
					
					ballon++;
					if (ballon >= numBallons) {
						mode = 2;
					} else {
						delay = Random.Range(1.2f, 2.0f); 
					}
				}
			}
		} else if (mode == 2){
			if (!(GameGlobals.roomInfo.roomID == 17 || GameGlobals.roomInfo.roomID == 15)){
				GameGlobals.chapterDefines.createLevelEndNotizNow = true;
				mode = -1; 
			}
		}
	}
}
