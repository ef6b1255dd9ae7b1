/*
 * Opens and closes a hinged door on Interact through four modes. Mode 0 is closed and waiting, 1
 * swings open at 90 degrees per second to 90, 2 is open and waiting, and 3 swings shut at 110
 * degrees per second. The collider of the child named by Highlight_Object_Name is off while the
 * door moves. Left picks the sign of the rotation about y.
 */
using Rewired;
using UnityEngine;

public class ObjectFridgeDoor : MonoBehaviour
{
	public bool Left;

	public string Highlight_Object_Name;

	private HighlightableObject highlightFridgedoor;

	private BoxCollider colliderFridgedoor;

	public int mode;

	private Vector3 baseRotation;

	private float moveAngle;

	private float moveRange = 90f;

	private void Start()
	{
		// Requires a child named by Highlight_Object_Name that carries both a HighlightableObject
		// and a BoxCollider.
		this.highlightFridgedoor = base.transform.Find(Highlight_Object_Name).GetComponent<HighlightableObject>();
		this.colliderFridgedoor = base.transform.Find(Highlight_Object_Name).GetComponent<BoxCollider>();
		this.colliderFridgedoor.enabled = true;
		// Only the starting y angle is kept; x and z are set to 0 while the door moves.
		this.baseRotation = base.transform.localEulerAngles;
		this.moveAngle = 0f;
		this.mode = 0;
	}

	private void Update()
	{
		if (this.mode == 0)
		{
			if (this.highlightFridgedoor.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
			{
				this.colliderFridgedoor.enabled = false;
				this.moveAngle = 0f;
				MasterAudio.soundPlayAtPosition("fridgeOpen", base.transform.position, 1f, 0.01f);
				this.mode = 1;
			}
		}
		else if (this.mode == 1)
		{
			this.moveAngle += Time.deltaTime * 90f;
			if (this.moveAngle >= this.moveRange)
			{
				this.moveAngle = this.moveRange;
				this.colliderFridgedoor.enabled = true;
				this.mode = 2;
			}
			if (this.Left)
			{
				base.transform.localEulerAngles = new Vector3(0f, this.baseRotation.y + this.moveAngle, 0f);
			}
			else
			{
				base.transform.localEulerAngles = new Vector3(0f, this.baseRotation.y - this.moveAngle, 0f);
			}
		}
		else if (this.mode == 2)
		{
			if (this.highlightFridgedoor.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
			{
				MasterAudio.soundPlayAtPosition("fridgeClose", base.transform.position, 1f, 0.01f);
				this.colliderFridgedoor.enabled = false;
				this.mode = 3;
			}
		}
		else if (this.mode == 3)
		{
			this.moveAngle -= Time.deltaTime * 110f;
			// The angle can dip slightly below 0 on screen before it passes -1 and snaps back to
			// 0.
			if (this.moveAngle <= -1f)
			{
				this.moveAngle = 0f;
				this.colliderFridgedoor.enabled = true;
				this.mode = 0;
			}
			if (this.Left)
			{
				base.transform.localEulerAngles = new Vector3(0f, this.baseRotation.y + this.moveAngle, 0f);
			}
			else
			{
				base.transform.localEulerAngles = new Vector3(0f, this.baseRotation.y - this.moveAngle, 0f);
			}
		}
	}
}
