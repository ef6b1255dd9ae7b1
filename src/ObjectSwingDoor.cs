/*
 * Swings a door about its local Y axis, starting from the yaw it had at Start. Either of two
 * handles, "griff1" and "griff2", accepts Interact or a left mouse click. Mode 0 waits closed, 1
 * opens to 100 degrees, 2 holds open until the player moves away, 3 closes, 4 waits out the locked
 * sound and 5 waits out the unlock sound before opening. Both handle colliders stay off from the
 * moment the door is used until it is closed again or the locked sound ends.
 */
using Rewired;
using UnityEngine;

public class ObjectSwingDoor : MonoBehaviour
{
	public int mode;
	
	public bool doorIsLocked;
	
	public int keyID = -1;
	
	/// <summary>
	/// Picks the direction of the swing: true adds the angle to the base yaw, false subtracts it.
	/// </summary>
	public bool doorIsLeftSided = true;
	
	private float angle;
	
	private float baseAngle;
	
	private HighlightableObject highlightGriff1;
	
	private HighlightableObject highlightGriff2;
	
	private BoxCollider colliderGriff1;
	
	private BoxCollider colliderGriff2;
	
	private GameObject sound;
	
	private void Start()
	{
		this.baseAngle = base.transform.localEulerAngles.y;
		this.highlightGriff1 = base.transform.Find("griff1").GetComponent<HighlightableObject>();
		this.highlightGriff2 = base.transform.Find("griff2").GetComponent<HighlightableObject>();
		this.colliderGriff1 = base.transform.Find("griff1").GetComponent<BoxCollider>();
		this.colliderGriff2 = base.transform.Find("griff2").GetComponent<BoxCollider>();
		this.angle = 0f;
		this.mode = 0;
	}
	
	private void Update()
	{
		if (this.mode == 0)
		{
			if ((this.highlightGriff1.currentState || this.highlightGriff2.currentState) && (ReInput.players.GetPlayer(0).GetButtonDown("Interact") || Input.GetKeyDown(KeyCode.Mouse0)))
			{
				if (this.doorIsLocked)
				{
					// A keyID of -1 means no key opens the door; checking it first also keeps -1
					// from being used as a list index.
					if (this.keyID == -1)
					{
						this.sound = MasterAudio.soundPlayAtPosition("doorMetalLocked", base.transform.position, 1f, 0.01f);
						this.colliderGriff1.enabled = false;
						this.colliderGriff2.enabled = false;
						this.mode = 4;
						return;
					}
					if (!GameGlobals.collectedKeyList[this.keyID])
					{
						this.sound = MasterAudio.soundPlayAtPosition("doorMetalLocked", base.transform.position, 1f, 0.01f);
						this.colliderGriff1.enabled = false;
						this.colliderGriff2.enabled = false;
						this.mode = 4;
						return;
					}
					GameGlobals.collectedKeyList[this.keyID] = false;
					GameGlobals.keysCollected--;
					this.sound = MasterAudio.soundPlayAtPosition("doorMetalUnlock", base.transform.position, 1f, 0.01f);
					this.colliderGriff1.enabled = false;
					this.colliderGriff2.enabled = false;
					this.doorIsLocked = false;
					// The key is spent: its flag in the shared list is cleared and keyID is reset
					// to -1.
					this.keyID = -1;
					this.mode = 5;
					return;
				}
				else
				{
					MasterAudio.soundPlayClipAtPosition("doorMetalOpen", "door_metal_open_03", base.transform.position, 1f, 0.01f);
					this.colliderGriff1.enabled = false;
					this.colliderGriff2.enabled = false;
					this.angle = 0f;
					this.mode = 1;
				}
			}
		}
		else if (this.mode == 1)
		{
			// At 80 degrees per second opening takes 1.25 seconds. The angle is clamped at 100,
			// and the final frame still writes the rotation.
			this.angle += Time.deltaTime * 80f;
			if (this.angle >= 100f)
			{
				this.angle = 100f;
				this.mode = 2;
			}
			if (this.doorIsLeftSided)
			{
				base.transform.localEulerAngles = new Vector3(0f, this.baseAngle + this.angle, 0f);
				return;
			}
			base.transform.localEulerAngles = new Vector3(0f, this.baseAngle - this.angle, 0f);
			return;
		}
		else if (this.mode == 2)
		{
			// Comparing the squared distance with 3 means the door starts closing once the player
			// is more than about 1.73 units away.
			if ((GameGlobals.player.transform.position - base.transform.position).sqrMagnitude > 3f)
			{
				this.mode = 3;
				return;
			}
		}
		else if (this.mode == 3)
		{
			this.angle -= Time.deltaTime * 80f;
			if (this.angle <= 0f)
			{
				MasterAudio.soundPlayAtPosition("doorMetalClose", base.transform.position, 1f, 0.01f);
				this.angle = 0f;
				this.colliderGriff1.enabled = true;
				this.colliderGriff2.enabled = true;
				this.mode = 0;
			}
			if (this.doorIsLeftSided)
			{
				base.transform.localEulerAngles = new Vector3(0f, this.baseAngle + this.angle, 0f);
				return;
			}
			base.transform.localEulerAngles = new Vector3(0f, this.baseAngle - this.angle, 0f);
			return;
		}
		else
		{
			if (this.mode == 4)
			{
				if (this.sound == null)
				{
					this.colliderGriff1.enabled = true;
					this.colliderGriff2.enabled = true;
					this.mode = 0;
					return;
				}
			}
			else if (this.mode == 5 && this.sound == null)
			{
				MasterAudio.soundPlayClipAtPosition("doorMetalOpen", "door_metal_open_03", base.transform.position, 1f, 0.01f);
				this.angle = 0f;
				this.mode = 1;
			}
		}
	}
}
