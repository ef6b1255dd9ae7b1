/*
 * Moves one active mannequin between several candidate spots, and only while it is not being
 * rendered. Start hides all candidates, reads each one's RoomID into roomIDs before destroying
 * that component, then shows the index stored in GameGlobals.currentActiveKleiderpuppe. Update
 * writes the index back every frame, so the chosen spot carries over through that global. When
 * disabled, mode stays -1 and the mannequin never moves.
 */
using UnityEngine;

public class ShockKleiderpuppe : MonoBehaviour {

	public bool kleiderpuppenEnabled;
	public bool turnToPlayer;
	
	public float minDelay = 30;
	public float maxDelay = 180;

	public int mode;
	public float delay;
	
	public GameObject[] kleiderpuppen;
	public int currentActiveKleiderpuppe;
	
	/// <summary>
	/// Room of each candidate, indexed like kleiderpuppen; filled only when enabled.
	/// </summary>
	int[] roomIDs;
	
	void Start () {
		for (int i=0;i<kleiderpuppen.Length; i++){
			kleiderpuppen[i].SetActive(false);
		}

		mode = -1;
		if (kleiderpuppenEnabled){
			roomIDs = new int[kleiderpuppen.Length];
			for (int i=0;i<kleiderpuppen.Length; i++){
				roomIDs[i] = kleiderpuppen[i].GetComponent<RoomID>().roomID;
				Destroy(kleiderpuppen[i].GetComponent<RoomID>());
			}
			mode = 0;
		}
		
		currentActiveKleiderpuppe = GameGlobals.currentActiveKleiderpuppe;
		kleiderpuppen[currentActiveKleiderpuppe].SetActive(true);
		
		delay = Random.Range(minDelay, maxDelay);

	}
	
	void Update () {
		if (mode==0){
			
			// Turns only while unseen; LookAt is followed by a 90 degree yaw offset, and pitch and
			// roll are zeroed.
			if (turnToPlayer){
				if (!kleiderpuppen[currentActiveKleiderpuppe].GetComponent<Renderer>().isVisible){
					kleiderpuppen[currentActiveKleiderpuppe].transform.LookAt(GameGlobals.player.transform);
					kleiderpuppen[currentActiveKleiderpuppe].transform.eulerAngles = new Vector3(0.0f, kleiderpuppen[currentActiveKleiderpuppe].transform.eulerAngles.y + 90f, 0.0f);
				}
			}
			
			
			delay-=Time.deltaTime;
			if (delay < 0){
				if (!kleiderpuppen[currentActiveKleiderpuppe].GetComponent<Renderer>().isVisible){
					kleiderpuppen[currentActiveKleiderpuppe].SetActive(false);
				
					bool foundNewPlace = false;
					int numTry = 40;
					int newPlace = 0;
					// Up to 40 random picks; picking the current index or a spot whose room is
					// visible from the player costs one try.
					while (!foundNewPlace && numTry>0){
						newPlace = Random.Range(0, kleiderpuppen.Length);
						if (newPlace!=currentActiveKleiderpuppe){
							if (!GameGlobals.roomInfo.isRoomVisibleFromPlayer(roomIDs[newPlace])){
								foundNewPlace = true;
							} else {
								numTry--;
							}
						} else {
							numTry--;
						}
					}
				
					
					// If no spot is found, the old one is shown again and the move is retried in 5
					// to 10 s.
					if (!foundNewPlace){
						kleiderpuppen[currentActiveKleiderpuppe].SetActive(true);
						delay = Random.Range(5f, 10f);
						
					} else {
						currentActiveKleiderpuppe = newPlace;
						
						kleiderpuppen[currentActiveKleiderpuppe].SetActive(true);
						
						MasterAudio.soundInRoomPlayAtPosition("rumble",
															kleiderpuppen[currentActiveKleiderpuppe].transform.position,
															1f, 0.01f, roomIDs[currentActiveKleiderpuppe]);
						
						delay = Random.Range(minDelay, maxDelay);
					}
					
				} else {
					// Visible when the delay expires, so the move is postponed 5 to 10 s.
					delay = Random.Range(5f, 10f);
				}
			}
		}
		
		
		GameGlobals.currentActiveKleiderpuppe = currentActiveKleiderpuppe;
	}
}
