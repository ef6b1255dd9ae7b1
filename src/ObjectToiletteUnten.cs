/*
 * Drives two independent parts of a toilet each frame while mode is 0. The "deckel" rotates about
 * local X between 90 (closed) and 0 (open). The flush handle's holder "spuelung_halterung" turns
 * while its child "null" counter-rotates by the same amount. The lid's state is shared through
 * GameGlobals.toiletteUntenOffen and restored in Start, and both parts play their sounds in room
 * 6.
 */
using Rewired;
using UnityEngine;

public class ObjectToiletteUnten : MonoBehaviour
{
	public int mode;
	
	public int deckelMode;
	
	public int griffMode;
	
	public bool closeWcNow;
	
	public BoxCollider colliderDeckel;
	
	private Transform deckel;
	
	private Transform spuelungHalterung;
	
	private Transform spuelungGriff;
	
	private HighlightableObject highlightDeckel;
	
	private HighlightableObject highlightGriff;
	
	private BoxCollider colliderGriff;
	
	private float griffAngle;
	
	private float deckelAngle;
	
	private GameObject sound;
	
	private void Start()
	{
		this.deckel = base.transform.Find("deckel");
		this.spuelungHalterung = base.transform.Find("spuelung_halterung");
		// The handle's highlight and collider sit on "spuelung_griff" below "null", so the
		// interactive part inherits both rotations.
		this.spuelungGriff = this.spuelungHalterung.transform.Find("null");
		this.highlightDeckel = this.deckel.GetComponent<HighlightableObject>();
		this.highlightGriff = this.spuelungGriff.transform.Find("spuelung_griff").GetComponent<HighlightableObject>();
		this.colliderDeckel = this.deckel.GetComponent<BoxCollider>();
		this.colliderGriff = this.spuelungGriff.transform.Find("spuelung_griff").GetComponent<BoxCollider>();
		this.mode = 0;
		this.closeWcNow = false;
		if (GameGlobals.toiletteUntenOffen)
		{
			this.deckelAngle = 0f;
			this.deckelMode = 2;
		}
		else
		{
			this.deckelAngle = 90f;
			this.deckelMode = 0;
		}
		this.deckel.localEulerAngles = new Vector3(this.deckelAngle, 0f, 0f);
		this.griffAngle = 0f;
		this.griffMode = 0;
		this.spuelungHalterung.localEulerAngles = new Vector3(this.griffAngle, 0f, 0f);
		// With griffAngle at 0, these writes zero all rotation on both transforms.
		this.spuelungGriff.localEulerAngles = new Vector3(-this.griffAngle, 0f, 0f);
	}
	
	/// <summary>
	/// Lid state machine: 0 closed, 1 opening, 2 open, 3 closing. The global flag changes only when
	/// an animation finishes, so a scene loaded mid-animation restores the last completed state.
	/// </summary>
	private void deckelControl()
	{
		if (this.deckelMode == 0)
		{
			if (this.highlightDeckel.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
			{
				MasterAudio.soundInRoomPlayAtPosition("toiletteAuf", this.deckel.position, 1f, 0.01f, 6);
				this.colliderDeckel.enabled = false;
				this.deckelAngle = 90f;
				this.deckelMode = 1;
				return;
			}
		}
		else if (this.deckelMode == 1)
		{
			this.deckelAngle -= Time.deltaTime * 150f;
			if (this.deckelAngle <= 0f)
			{
				this.deckelAngle = 0f;
				GameGlobals.toiletteUntenOffen = true;
				this.colliderDeckel.enabled = true;
				this.deckelMode = 2;
			}
			this.deckel.localEulerAngles = new Vector3(this.deckelAngle, 0f, 0f);
			return;
		}
		else if (this.deckelMode == 2)
		{
			// closeWcNow lets other code shut the open lid without input. It is consumed only
			// here, so a request made in another state stays pending until the lid is open.
			if ((this.highlightDeckel.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact")) || this.closeWcNow)
			{
				this.closeWcNow = false;
				MasterAudio.soundInRoomPlayAtPosition("toiletteZu", this.deckel.position, 1f, 0.01f, 6);
				this.colliderDeckel.enabled = false;
				this.deckelAngle = 0f;
				this.deckelMode = 3;
				return;
			}
		}
		else if (this.deckelMode == 3)
		{
			this.deckelAngle += Time.deltaTime * 150f;
			if (this.deckelAngle >= 90f)
			{
				this.deckelAngle = 90f;
				GameGlobals.toiletteUntenOffen = false;
				this.colliderDeckel.enabled = true;
				this.deckelMode = 0;
			}
			this.deckel.localEulerAngles = new Vector3(this.deckelAngle, 0f, 0f);
		}
	}
	
	/// <summary>
	/// Flush handle sequence: Interact starts the flush sound and disables the handle collider.
	/// Mode 1 pushes the handle to -45 degrees at 120 degrees per second, about 0.38 seconds. Mode
	/// 2 returns it to 0 at 60 degrees per second, 0.75 seconds. Mode 3 waits for the flush sound
	/// object to be null or destroyed before re-enabling the collider.
	/// </summary>
	private void griffControl()
	{
		if (this.griffMode == 0)
		{
			if (this.highlightGriff.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
			{
				this.sound = MasterAudio.soundInRoomPlayAtPosition("toiletteSpuelung", base.transform.position, 1f, 0.01f, 6);
				this.colliderGriff.enabled = false;
				this.griffAngle = 0f;
				this.griffMode = 1;
				return;
			}
		}
		else if (this.griffMode == 1)
		{
			this.griffAngle -= Time.deltaTime * 120f;
			if (this.griffAngle < -45f)
			{
				this.griffAngle = -45f;
				this.griffMode = 2;
			}
			this.spuelungHalterung.localEulerAngles = new Vector3(0f, 0f, this.griffAngle);
			// Counter-rotating the child cancels the holder's turn, so the handle keeps its
			// orientation while it moves with the holder.
			this.spuelungGriff.localEulerAngles = new Vector3(0f, 0f, -this.griffAngle);
			return;
		}
		else if (this.griffMode == 2)
		{
			this.griffAngle += Time.deltaTime * 60f;
			if (this.griffAngle >= 0f)
			{
				this.griffAngle = 0f;
				this.griffMode = 3;
			}
			this.spuelungHalterung.localEulerAngles = new Vector3(0f, 0f, this.griffAngle);
			this.spuelungGriff.localEulerAngles = new Vector3(0f, 0f, -this.griffAngle);
			return;
		}
		else if (this.griffMode == 3)
		{
			if (this.sound == null)
			{
				this.colliderGriff.enabled = true;
				this.griffMode = 0;
			}
		}
	}
	
	private void Update()
	{
		if (this.mode == 0)
		{
			this.deckelControl();
			this.griffControl();
		}
	}
}
