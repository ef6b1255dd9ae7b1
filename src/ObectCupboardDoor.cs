/*
 * Swings a cupboard door open and shut when the player presses Interact while the door is
 * highlighted. The mode field runs as a loop: 0 is closed and waiting, 1 is opening, 2 is open and
 * waiting, and 3 is closing. In the opening and closing states the door turns about its local Y
 * axis by moveAngle, relative to the rotation captured in Start. The collider is off while the
 * door moves and comes back on when it stops.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class ObectCupboardDoor : MonoBehaviour
{
	public bool leftSided;

	/// <summary>
	/// When this is set, the highlight and the collider are read from this transform instead of
	/// from the door itself.
	/// </summary>
	public Transform highlighTransform;

	private HighlightableObject highlightCupboard;

	private BoxCollider colliderCupboard;

	public int mode;

	private float moveAngle;

	public float moveRange = 90f;

	private Vector3 baseRotation;

	private void Start()
	{
		baseRotation = base.transform.localEulerAngles;
		if (highlighTransform == null)
		{
			highlightCupboard = GetComponent<HighlightableObject>();
			colliderCupboard = GetComponent<BoxCollider>();
		}
		else
		{
			highlightCupboard = highlighTransform.GetComponent<HighlightableObject>();
			colliderCupboard = highlighTransform.GetComponent<BoxCollider>();
		}
		colliderCupboard.enabled = true;
		moveAngle = 0f;
		mode = 0;
	}

	private void Update()
	{
		if (mode == 0)
		{
			if (highlightCupboard.currentState && Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
			{
				colliderCupboard.enabled = false;
				moveAngle = 0f;
				MasterAudio.soundPlayAtPosition("cupboardOpen", base.transform.position, 1f, 0.01f);
				mode = 1;
			}
		}
		else if (mode == 1)
		{
			// The door opens at 90 degrees per second, so the default moveRange of 90 takes one
			// second.
			moveAngle += Time.deltaTime * 90f;
			if (moveAngle >= moveRange)
			{
				// The angle is clamped before the rotation below is applied, so the door never
				// turns past moveRange.
				moveAngle = moveRange;
				colliderCupboard.enabled = true;
				mode = 2;
			}
			// leftSided picks the sign: left-sided doors add the angle to their base yaw, and
			// right-sided doors subtract it.
			if (leftSided)
			{
				base.transform.localEulerAngles = new Vector3(baseRotation.x, baseRotation.y + moveAngle, baseRotation.z);
			}
			else
			{
				base.transform.localEulerAngles = new Vector3(baseRotation.x, baseRotation.y - moveAngle, baseRotation.z);
			}
		}
		else if (mode == 2)
		{
			if (highlightCupboard.currentState && Rewired.ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
			{
				MasterAudio.soundPlayAtPosition("cupboardClose", base.transform.position, 1f, 0.01f);
				colliderCupboard.enabled = false;
				mode = 3;
			}
		}
		else if (mode == 3)
		{
			moveAngle -= Time.deltaTime * 90f;
			if (moveAngle <= 0f)
			{
				moveAngle = 0f;
				colliderCupboard.enabled = true;
				mode = 0;
			}
			if (leftSided)
			{
				base.transform.localEulerAngles = new Vector3(baseRotation.x, baseRotation.y + moveAngle, baseRotation.z);
			}
			else
			{
				base.transform.localEulerAngles = new Vector3(baseRotation.x, baseRotation.y - moveAngle, baseRotation.z);
			}
		}
	}
}
