/*
 * Plays clownNose at the object on Interact, passing 6 as the last argument. The collider stays
 * off until the returned sound object reads as null, and then the object returns to mode 0.
 */
using Rewired;
using UnityEngine;

public class ObjectGummiente : MonoBehaviour
{
	public int mode;

	private HighlightableObject hightlightEnte;

	private BoxCollider colliderEnte;

	private GameObject sound;

	private void Start()
	{
		this.hightlightEnte = base.GetComponent<HighlightableObject>();
		this.colliderEnte = base.GetComponent<BoxCollider>();
		this.mode = 0;
	}

	private void Update()
	{
		if (this.mode == 0)
		{
			if (this.hightlightEnte.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
			{
				this.sound = MasterAudio.soundInRoomPlayAtPosition("clownNose", base.transform.position, 1f, 0.01f, 6);
				this.colliderEnte.enabled = false;
				this.mode = 1;
			}
		}
		else if (this.mode == 1 && this.sound == null)
		{
			this.colliderEnte.enabled = true;
			this.mode = 0;
		}
	}
}
