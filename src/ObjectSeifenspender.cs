/*
 * Plays the "seifenspender" sound in room roomID when the player interacts with the highlighted
 * object, then disables its BoxCollider in mode 1. Once the returned sound object is null or
 * destroyed, the collider comes back and mode returns to 0, so the sound cannot be retriggered
 * while it plays.
 */
using Rewired;
using UnityEngine;

public class ObjectSeifenspender : MonoBehaviour
{
	public int mode;
	
	public int roomID = -1;
	
	private HighlightableObject hightlightSeife;
	
	private BoxCollider colliderSeife;
	
	private GameObject sound;
	
	private void Start()
	{
		this.hightlightSeife = base.GetComponent<HighlightableObject>();
		this.colliderSeife = base.GetComponent<BoxCollider>();
		this.mode = 0;
	}
	
	private void Update()
	{
		if (this.mode == 0)
		{
			if (this.hightlightSeife.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
			{
				this.sound = MasterAudio.soundInRoomPlayAtPosition("seifenspender", base.transform.position, 1f, 0.01f, this.roomID);
				this.colliderSeife.enabled = false;
				this.mode = 1;
				return;
			}
		}
		else if (this.mode == 1 && this.sound == null)
		{
			this.colliderSeife.enabled = true;
			this.mode = 0;
		}
	}
}
