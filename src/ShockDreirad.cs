/*
 * Plays a two-part scare with two copies of a moving object, dreiradPos1 and dreiradPos2, shown in
 * place of dreiradBase. The first copy creeps forward along its local z in room 9, but only while
 * its front wheel is not rendered and the player is over 2 units away. The second copy is set off
 * when the player stands at refPos2 with garagentuere in view, and rushes along local x while the
 * player cannot move. Mode 4 re-points the wheel transforms and the audio source from the first
 * copy to the second, so later modes act on the second. The end restores dreiradBase and requests
 * the level-end note.
 */
using UnityEngine;

public class ShockDreirad : MonoBehaviour
{
	public bool shockDreiradDone = false;
	public float minDelay = 0.0f;
	public float maxDelay = 0.0f;
	public float delay;
	public int mode = 0;
	public ObjectDoor garagentuere;
	public ObjectDoor kuechenTuere;

	private float pos = 18.62f;

	public GameObject dreiradBase;
	private GameObject dreiradPos1;
	private GameObject dreiradPos2;
	private MIVEZOAudioSource soundDreirad;
	private Transform radVorne;
	private Transform radHinten;
	private float angle;

	private Vector3 refPos1;
	private Vector3 refPos2;

	void Start()
	{
		mode = 0;
		// With the default min and max of 0 the delay is 0, so mode 0 moves on after the first
		// frame.
		delay = UnityEngine.Random.Range(this.minDelay, this.maxDelay);
		this.dreiradPos1 = base.transform.Find("dreiradPos1").gameObject;
		this.dreiradPos2 = base.transform.Find("dreiradPos2").gameObject;
		this.dreiradPos1.SetActive(false);
		this.dreiradPos2.SetActive(false);
		this.soundDreirad = this.dreiradPos1.GetComponent<MIVEZOAudioSource>();
		this.radVorne = this.dreiradPos1.transform.Find("main/lenker/rad_vorne");
		this.radHinten = this.dreiradPos1.transform.Find("main/rad_hinten");
		this.angle = 0f;
		this.refPos1 = base.transform.Find("refPos1").position;
		this.refPos2 = base.transform.Find("refPos2").position;
	}

	void Update()
	{
		if (this.mode == 0)//Delay
		{
			this.delay -= Time.deltaTime;
			if (this.delay < 0f)
			{
				this.mode = 1;
			}
		}
		else if (this.mode == 1)
		{
			// The first copy is placed only while the player is outside room 9 and garagentuere is
			// at doorMode 0.
			if ((GameGlobals.roomInfo.roomID != 9) && (this.garagentuere.doorMode == 0))
			{
				this.dreiradBase.SetActive(false);
				this.dreiradPos1.SetActive(true);
				this.angle = 0f;
				this.mode = 2;
			}
		}
		else if (this.mode == 2)//wait for proximity without camera
		{
			if (((GameGlobals.roomInfo.roomID == 9) && !this.radVorne.GetComponent<Renderer>().isVisible) && (Vector3.Distance(GameGlobals.player.transform.position, this.dreiradPos1.transform.position) > 2f))
			{
				this.soundDreirad.playNow = true;
				this.pos = 18.62f;
				this.mode = 3;
			}
		}
		else if (this.mode == 3)//movement
		{
			if ((GameGlobals.roomInfo.roomID == 9) && (Vector3.Distance(GameGlobals.player.transform.position, this.dreiradPos1.transform.position) > 2f))
			{
				if (!this.radVorne.GetComponent<Renderer>().isVisible)
				{
					// While unseen, delay is held at 1 as a speed factor. Once the object is seen
					// it drains to 0 within a second and scales both movement and wheel spin, so
					// the object coasts to a halt instead of stopping instantly.
					this.delay = 1f;
					this.angle += Time.deltaTime * 60f;
					// At 0.2 units per second the full run from 18.62 to 20.2, 1.58 units, takes
					// about 7.9 seconds of being unseen.
					this.pos += Time.deltaTime * 0.2f;
					if (this.pos >= 20.2f)
					{
						this.mode = 4;
						this.soundDreirad.stopNow = true;
					}
					else
					{
						if (!this.soundDreirad.isPlaying)
						{
							this.soundDreirad.playNow = true;
						}
					}
				}
				else
				{
					this.delay -= Time.deltaTime * 1f;
					if (this.delay < 0f)
					{
						this.delay = 0f;
						this.soundDreirad.stopNow = true;
					}
					else
					{
						this.angle += (Time.deltaTime * 60f) * this.delay;
						this.pos += (Time.deltaTime * 0.2f) * this.delay;
						if (this.pos >= 20.2f)
						{
							this.mode = 4;
							this.soundDreirad.stopNow = true;
						}
						else
						{
							if (!this.soundDreirad.isPlaying)
							{
								this.soundDreirad.playNow = true;
							}
						}
					}
				}
			}
			else
			{
				this.soundDreirad.stopNow = true;
			}
			// Applied every frame of mode 3, even while stopped; the rear wheel turns 1.3 times
			// the front wheel's angle.
			this.dreiradPos1.transform.localPosition = new Vector3(this.dreiradPos1.transform.localPosition.x, this.dreiradPos1.transform.localPosition.y, this.pos);
			this.radVorne.transform.localEulerAngles = new Vector3(-this.angle, 0f, 0f);
			this.radHinten.transform.localEulerAngles = new Vector3(-this.angle * 1.3f, 0f, 0f);
		}
		else if (this.mode == 4)//wait for player
		{
			if (Vector3.Distance(this.refPos1, GameGlobals.player.transform.position) < 1f)
			{
				this.dreiradPos1.SetActive(false);
				this.dreiradPos2.SetActive(false);
				// Both copies are hidden here; dreiradPos2 is shown only when mode 6 fires.
				this.soundDreirad = this.dreiradPos2.GetComponent<MIVEZOAudioSource>();
				this.radVorne = this.dreiradPos2.transform.Find("main/lenker/rad_vorne");
				this.radHinten = this.dreiradPos2.transform.Find("main/rad_hinten");
				this.angle = 0f;
				this.mode =		5;
			}
		}
		else if (this.mode == 5)// wait for door and player.
		{
			if (		(this.kuechenTuere.doorMode == 0) && 
					(GameGlobals.roomInfo.roomID == 4))
			{
				this.mode = 6;
				this.pos = -43.84f;
			}
		}
		else if (this.mode == 6)//Trigger
		{
			if ((this.kuechenTuere.doorMode == 0) && (Vector3.Distance(this.refPos2, GameGlobals.player.transform.position) < 1f) && this.garagentuere.gameObject.GetComponent<Renderer>().isVisible)
			{
				this.dreiradPos2.SetActive(true);
				GameGlobals.playerCantMove = true;
				GameGlobals.playerUnderPressure = true;
				GameGlobals.playerPressureValue = 0f;
				MasterAudio.sound2DPlayClip("shockRiser", "shock_riser_1s_01", 1f, 0.01f);
				this.mode = 7;
			}
		}
		else if (this.mode == 7)//movement to player
		{
			// Example: the run from -43.84 down to -50.1 is 6.26 units at 6.5 per second, about
			// 0.96 seconds, so pressure climbs to roughly 0.1 before it is reset. The wheels spin
			// at 720 degrees per second.
			GameGlobals.playerPressureValue += (Time.deltaTime * 0.1f);
			if (!this.soundDreirad.isPlaying)
			{
				this.soundDreirad.playNow = true;
			}
			this.angle += (Time.deltaTime * 60f) * 12f;
			this.pos -= (Time.deltaTime * 6.5f);
			if (this.pos <= -50.1f)
			{
				GameGlobals.playerCantMove = false;
				GameGlobals.playerUnderPressure = false;
				GameGlobals.playerPressureValue = 0f;
				GameGlobals.hudDisplay.screenFlashValue = 0.5f;
				GameGlobals.hudDisplay.showScreenFlash = true;
				this.soundDreirad.stopNow = true;
				this.dreiradPos2.SetActive(false);
				this.mode = 8;
			}
			this.dreiradPos2.transform.localPosition = new Vector3(this.pos, this.dreiradPos2.transform.localPosition.y, this.dreiradPos2.transform.localPosition.z);
			this.radVorne.transform.localEulerAngles = new Vector3(-this.angle, 0f, 0f);
			this.radHinten.transform.localEulerAngles = new Vector3(-this.angle * 1.3f, 0f, 0f);
		}
		else if (this.mode == 8)//back to base
		{
			// Runs once; -1 has no branch, so the component does nothing further.
			GameGlobals.chapterDefines.createLevelEndNotizNow = true;
			this.dreiradBase.SetActive(true);
			this.mode = -1;
		}
	}
}
