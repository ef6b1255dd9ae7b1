/*
 * Animates a cabinet's "tuere" child through a mode-based state machine: 0 closed and waiting, 1
 * opening, 2 open and waiting, 3 closing, 4 waiting out the locked sound and 5 waiting out the
 * unlock sound before opening. The lock state is keyed by itemDoorID in
 * GameGlobals.doorIsLockedStatus. A matching entry in GameGlobals.collectedKeyList is spent to
 * unlock the cabinet. The door's collider is switched off while it animates or while a lock sound
 * plays, and it is re-enabled when that phase ends.
 */
using Rewired;
using UnityEngine;

public class ObjectStahlschrank : MonoBehaviour
{
	public bool doorIsLocked;
	
	public int keyID = -1;
	
	public int itemDoorID = -1;
	
	private HighlightableObject highlightTuere;
	
	private BoxCollider colliderTuere;
	
	public int mode;
	
	private Transform tuere;
	
	private float angle;
	
	private GameObject sound;
	
	private void Start()
	{
		this.tuere = base.transform.Find("tuere");
		this.highlightTuere = this.tuere.GetComponent<HighlightableObject>();
		this.colliderTuere = this.tuere.GetComponent<BoxCollider>();
		this.colliderTuere.enabled = true;
		this.angle = 0f;
		this.mode = 0;
		// In chapter 0 the inspector value seeds the shared table. In later chapters the table
		// takes precedence, so an unlock made earlier is kept.
		if (GameGlobals.chapterIndex == 0)
		{
			GameGlobals.doorIsLockedStatus[this.itemDoorID] = this.doorIsLocked;
			return;
		}
		this.doorIsLocked = GameGlobals.doorIsLockedStatus[this.itemDoorID];
	}
	
	private void Update()
	{
		if (this.mode == 0)
		{
			if (this.highlightTuere.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
			{
				if (this.doorIsLocked)
				{
					if (GameGlobals.collectedKeyList[this.keyID])
					{
						GameGlobals.doorIsLockedStatus[this.itemDoorID] = false;
						GameGlobals.collectedKeyList[this.keyID] = false;
						this.doorIsLocked = false;
						// The count is clamped so it never goes below zero.
						GameGlobals.keysCollected--;
						if (GameGlobals.keysCollected < 0)
						{
							GameGlobals.keysCollected = 0;
						}
						this.sound = MasterAudio.soundPlayAtPosition("stahlschrankUnlock", base.transform.position, 1f, 0.01f);
						this.mode = 5;
						return;
					}
					this.sound = MasterAudio.soundPlayAtPosition("stahlschrankLocked", base.transform.position, 1f, 0.01f);
					GameGlobals.hudDisplay.showLockSymbol = true;
					this.colliderTuere.enabled = false;
					this.mode = 4;
					return;
				}
				else
				{
					this.colliderTuere.enabled = false;
					this.angle = 0f;
					MasterAudio.soundPlayAtPosition("stahlschrankOpen", base.transform.position, 1f, 0.01f);
					this.mode = 1;
				}
			}
		}
		else if (this.mode == 1)
		{
			// At 60 degrees per second the 95-degree swing takes about 1.6 seconds. The clamp
			// stops overshoot from the last frame from reaching the final angle.
			this.angle += Time.deltaTime * 60f;
			if (this.angle >= 95f)
			{
				this.angle = 95f;
				this.colliderTuere.enabled = true;
				this.mode = 2;
			}
			this.tuere.transform.localEulerAngles = new Vector3(0f, this.angle, 0f);
			return;
		}
		else if (this.mode == 2)
		{
			if (this.highlightTuere.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
			{
				MasterAudio.soundPlayAtPosition("stahlschrankOpen", base.transform.position, 1f, 0.01f);
				this.colliderTuere.enabled = false;
				this.mode = 3;
				return;
			}
		}
		else if (this.mode == 3)
		{
			this.angle -= Time.deltaTime * 60f;
			if (this.angle <= 0f)
			{
				this.angle = 0f;
				MasterAudio.soundPlayAtPosition("stahlschrankClose", base.transform.position, 1f, 0.01f);
				this.colliderTuere.enabled = true;
				this.mode = 0;
				return;
			}
			this.tuere.transform.localEulerAngles = new Vector3(0f, this.angle, 0f);
			return;
		}
		else
		{
			if (this.mode == 4)
			{
				if (this.sound == null)
				{
					this.colliderTuere.enabled = true;
					this.mode = 0;
					return;
				}
			}
			else if (this.mode == 5 && this.sound == null)
			{
				// After the unlock sound finishes, the door opens on its own without another
				// Interact.
				MasterAudio.soundPlayAtPosition("stahlschrankOpen", base.transform.position, 1f, 0.01f);
				this.mode = 1;
			}
		}
	}
}
