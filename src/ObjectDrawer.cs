/*
 * Slides a drawer along one local axis, opening and closing it in turn each time the player
 * presses Interact while it is highlighted. Start records the closed local position; Update moves
 * movePos at 0.2 units per second and rebuilds the position from that base each frame, passing
 * through modes 0 to 3 in order.
 */
using UnityEngine;
using Rewired;

public class ObjectDrawer : MonoBehaviour
{
	public enum Axis {XAxis,YAxis,ZAxis};
	public Axis axis = Axis.ZAxis;
	/// <summary>
	/// Travel distance in local units; the default 0.3 takes 1.5 s at 0.2 units per second.
	/// </summary>
	public float moveRange = 0.3f;

	private HighlightingSystem.HighlightableObject highlightDrawer;
	private BoxCollider colliderDrawer;
	/// <summary>
	/// Optional object that supplies the highlight and collider; when null, this object's own
	/// components are used.
	/// </summary>
	public Transform highlightTransform;

	public int mode; //0 - closed and waiting, 1 - opening, 2 - open and waiting, 3 - closing

	/// <summary>
	/// Closed local position; each frame's offset is added to it rather than to the current
	/// position, so small steps never add up to drift.
	/// </summary>
	private Vector3 pos;
	float movePos;

	void Start()
	{
		if(highlightTransform == null)
		{
			highlightDrawer = GetComponent<HighlightingSystem.HighlightableObject>();
			colliderDrawer = GetComponent<BoxCollider>();
		}
		else
		{
			highlightDrawer = highlightTransform.GetComponent<HighlightingSystem.HighlightableObject>();
			colliderDrawer = highlightTransform.GetComponent<BoxCollider>();
		}
		colliderDrawer.enabled = true;
		pos = transform.localPosition;

		movePos = 0f;
		mode = 0;
	}

	void Update()
	{
		if(mode == 0) //waiting
		{
			if(highlightDrawer.currentState)
			{
				if(ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
				{
					// The collider stays off for the whole slide and comes back at either end.
					colliderDrawer.enabled = false;
					movePos = 0f;
					MasterAudio.soundPlayAtPosition("drawerOpen", transform.position, 1f, 0.01f);
					mode = 1; //opening
				}
			}
		}
		else if(mode == 1) //opening drawer
		{
			movePos += Time.deltaTime*0.2f;
			// Clamping makes the open position exactly pos plus moveRange along the chosen axis.
			if(movePos >= moveRange)
			{
				movePos = moveRange;
				colliderDrawer.enabled = true;
				mode = 2; //open and waiting
			}
			switch(axis)
			{
				case Axis.XAxis : transform.localPosition = new Vector3(pos.x + movePos, pos.y, pos.z);break;
				case Axis.YAxis : transform.localPosition = new Vector3(pos.x, pos.y + movePos, pos.z);break;
				case Axis.ZAxis : transform.localPosition = new Vector3(pos.x, pos.y, pos.z + movePos);break;
			}
		}
		else if(mode == 2) //open and waiting
		{
			if(highlightDrawer.currentState)
			{
				if(ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
				{
					MasterAudio.soundPlayAtPosition("drawerClose", transform.position, 1f, 0.01f);
					colliderDrawer.enabled = false;
					mode = 3; //closing
				}
			}
		}
		else if(mode == 3) //closing
		{
			movePos -= Time.deltaTime*0.2f;
			// Clamping at zero returns the drawer exactly to pos.
			if(movePos <= 0f)
			{
				movePos = 0f;
				colliderDrawer.enabled = true;
				mode = 0; //closed and waiting
			}
			switch(axis)
			{
				case Axis.XAxis : transform.localPosition = new Vector3(pos.x + movePos, pos.y, pos.z);break;
				case Axis.YAxis : transform.localPosition = new Vector3(pos.x, pos.y + movePos, pos.z);break;
				case Axis.ZAxis : transform.localPosition = new Vector3(pos.x, pos.y, pos.z + movePos);break;
			}
		}
	}
}
