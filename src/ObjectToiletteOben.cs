/*
 * Opens and closes the "deckel" of a toilet by rotating it about its local X axis between 0
 * (closed) and -85 degrees (open) at 150 degrees per second. deckelMode runs 0 closed, 1 opening,
 * 2 open and 3 closing. The open state is stored in GameGlobals.toiletteObenOffen only when an
 * animation completes, and Start restores it from there. Update drives the lid only while mode is
 * 0.
 */
using Rewired;
using UnityEngine;

public class ObjectToiletteOben : MonoBehaviour
{
	public int mode;
	
	public int deckelMode;
	
	/// <summary>
	/// Lets a caller close the open lid without player input. The flag is consumed only in
	/// deckelMode 2, so a request made in another state stays pending until the lid is open.
	/// </summary>
	public bool closeWcNow;
	
	public BoxCollider colliderDeckel;
	
	private Transform deckel;
	
	private HighlightableObject highlightDeckel;
	
	private float deckelAngle;
	
	private void Start()
	{
		this.deckel = base.transform.Find("deckel");
		this.highlightDeckel = this.deckel.GetComponent<HighlightableObject>();
		this.colliderDeckel = this.deckel.GetComponent<BoxCollider>();
		this.mode = 0;
		if (GameGlobals.toiletteObenOffen)
		{
			this.deckelAngle = -85f;
			this.deckelMode = 2;
		}
		else
		{
			this.deckelAngle = 0f;
			this.deckelMode = 0;
		}
		this.deckel.localEulerAngles = new Vector3(this.deckelAngle, 0f, 0f);
	}
	
	private void deckelControl()
	{
		if (this.deckelMode == 0)
		{
			if (this.highlightDeckel.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
			{
				// The room argument is fixed at 17 here rather than read from a field.
				MasterAudio.soundInRoomPlayAtPosition("toiletteAuf", this.deckel.position, 1f, 0.01f, 17);
				this.colliderDeckel.enabled = false;
				this.deckelAngle = 0f;
				this.deckelMode = 1;
				return;
			}
		}
		else if (this.deckelMode == 1)
		{
			this.deckelAngle -= Time.deltaTime * 150f;
			if (this.deckelAngle <= -85f)
			{
				this.deckelAngle = -85f;
				GameGlobals.toiletteObenOffen = true;
				this.colliderDeckel.enabled = true;
				this.deckelMode = 2;
			}
			this.deckel.localEulerAngles = new Vector3(this.deckelAngle, 0f, 0f);
			return;
		}
		else if (this.deckelMode == 2)
		{
			if ((this.highlightDeckel.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact")) || this.closeWcNow)
			{
				this.closeWcNow = false;
				MasterAudio.soundInRoomPlayAtPosition("toiletteZu", this.deckel.position, 1f, 0.01f, 17);
				this.colliderDeckel.enabled = false;
				this.deckelAngle = -85f;
				this.deckelMode = 3;
				return;
			}
		}
		else if (this.deckelMode == 3)
		{
			this.deckelAngle += Time.deltaTime * 150f;
			if (this.deckelAngle >= 0f)
			{
				this.deckelAngle = 0f;
				GameGlobals.toiletteObenOffen = false;
				this.colliderDeckel.enabled = true;
				this.deckelMode = 0;
			}
			this.deckel.localEulerAngles = new Vector3(this.deckelAngle, 0f, 0f);
		}
	}
	
	private void Update()
	{
		if (this.mode == 0)
		{
			this.deckelControl();
		}
	}
}
