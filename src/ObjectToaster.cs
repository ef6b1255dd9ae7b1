/*
 * Plays the toaster sound on Interact, then keeps the object unusable for 1.2 seconds by counting
 * delay down with Time.deltaTime. While GameGlobals.electricalLightEnabled is false the collider
 * stays off, and mode 0 turns it back on once power returns. A countdown in progress pauses during
 * the outage.
 */
using Rewired;
using UnityEngine;

public class ObjectToaster : MonoBehaviour
{
	public int mode;
	
	private HighlightableObject highlightToaster;
	
	private BoxCollider colliderToaster;
	
	private float delay;
	
	private void Start()
	{
		this.highlightToaster = base.GetComponent<HighlightableObject>();
		this.colliderToaster = base.GetComponent<BoxCollider>();
	}
	
	private void Update()
	{
		if (!GameGlobals.electricalLightEnabled)
		{
			this.colliderToaster.enabled = false;
			return;
		}
		if (this.mode == 0)
		{
			this.colliderToaster.enabled = true;
			if (this.highlightToaster.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
			{
				this.colliderToaster.enabled = false;
				MasterAudio.soundPlayAtPosition("toaster", base.transform.position, 1f, 0.01f);
				this.delay = 1.2f;
				this.mode = 1;
				return;
			}
		}
		else if (this.mode == 1)
		{
			this.delay -= Time.deltaTime;
			if (this.delay < 0f)
			{
				this.colliderToaster.enabled = true;
				this.mode = 0;
			}
		}
	}
}
