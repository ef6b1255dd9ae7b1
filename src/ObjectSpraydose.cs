/*
 * Plays the "spraydose" sound in room roomID when the player interacts with the highlighted
 * object, then disables its BoxCollider in mode 1. Once the returned sound object is null or
 * destroyed, the collider comes back and mode returns to 0, so the sound cannot be retriggered
 * while it plays.
 */
using Rewired;
using UnityEngine;

public class ObjectSpraydose : MonoBehaviour
{
	public int mode;
	
	public int roomID = -1;
	
	private HighlightableObject hightlightSpraydose;
	
	private BoxCollider colliderSpraydose;
	
	private GameObject sound;
	
	private void Start()
	{
		this.hightlightSpraydose = base.GetComponent<HighlightableObject>();
		this.colliderSpraydose = base.GetComponent<BoxCollider>();
		this.mode = 0;
	}
	
	private void Update()
	{
		if (this.mode == 0)
		{
			if (this.hightlightSpraydose.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
			{
				this.sound = MasterAudio.soundInRoomPlayAtPosition("spraydose", base.transform.position, 1f, 0.01f, this.roomID);
				this.colliderSpraydose.enabled = false;
				this.mode = 1;
				return;
			}
		}
		else if (this.mode == 1 && this.sound == null)
		{
			this.colliderSpraydose.enabled = true;
			this.mode = 0;
		}
	}
}
