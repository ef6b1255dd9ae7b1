/*
 * Turns a bust's two eyes together about their local Y axis between -14 and +14 degrees, waiting a
 * random minDelay to maxDelay seconds of time spent in roomID before each turn. mode 0 waits for a
 * game clock time, 1 and 3 count down, 2 turns at 25 degrees per second and 4 turns back at 15,
 * then it loops to 1. Each turn starts with a sound that follows the bust and a low-priority
 * report to scareDetection.
 */
using System;
using UnityEngine;

public class ShockBuestenAugen : MonoBehaviour
{
	private void Start()
	{
		if (this.roomID == -1)
		{
			Debug.LogError("Bueste missing RoomID");
		}
		this.angle = -14f;
		this.augeLinks.transform.localEulerAngles = new Vector3(0f, this.angle, 0f);
		this.augeRechts.transform.localEulerAngles = new Vector3(0f, this.angle, 0f);
		this.delay = UnityEngine.Random.Range(this.minDelay, this.maxDelay);
		if (this.useStartingTime)
		{
			this.mode = 0;
		}
		else
		{
			this.mode = 1;
		}
	}

	private void Update()
	{
		// While shock effects are disabled the whole state machine pauses, even in the middle of a
		// turn.
		if (GameGlobals.disableShockEffects)
		{
			return;
		}
		if (this.mode == 0)
		{
			// Both times become minutes since midnight: the default start of 16:00 becomes 960, so
			// the eyes stay still until the game clock reaches it.
			if (GameGlobals.gameTimeHours * 60 + GameGlobals.gameTimeMinutes >= this.startTimeHours * 60 + this.startTimeMinutes)
			{
				this.mode = 1;
			}
		}
		else if (this.mode == 1)
		{
			if (GameGlobals.roomInfo.roomID == this.roomID)
			{
				this.delay -= Time.deltaTime;
				if (this.delay < 0f)
				{
					this.mode = 2;
					MasterAudio.soundPlayAtPositionAndFollowTransform("statueMove", base.gameObject.transform, Vector3.zero, this.volume, 0.01f);
					GameGlobals.scareDetection.shockEffectCreated(ScareDetection.ShockPriority.LOW, 0.1f);
				}
			}
		}
		else if (this.mode == 2)
		{
			// The 28 degree sweep takes about 1.1 seconds here and about 1.9 seconds on the way
			// back; the last step can pass the limit slightly because the angle is applied after
			// the check.
			this.angle += Time.deltaTime * 25f;
			if (this.angle >= 14f)
			{
				this.delay = UnityEngine.Random.Range(this.minDelay, this.maxDelay);
				this.mode = 3;
			}
			this.augeLinks.transform.localEulerAngles = new Vector3(0f, this.angle, 0f);
			this.augeRechts.transform.localEulerAngles = new Vector3(0f, this.angle, 0f);
		}
		else if (this.mode == 3)
		{
			if (GameGlobals.roomInfo.roomID == this.roomID)
			{
				this.delay -= Time.deltaTime;
				if (this.delay < 0f)
				{
					this.mode = 4;
					MasterAudio.soundPlayAtPositionAndFollowTransform("statueMove", base.gameObject.transform, Vector3.zero, this.volume, 0.01f);
					GameGlobals.scareDetection.shockEffectCreated(ScareDetection.ShockPriority.LOW, 0.1f);
				}
			}
		}
		else if (this.mode == 4)
		{
			this.angle -= Time.deltaTime * 15f;
			if (this.angle <= -14f)
			{
				this.delay = UnityEngine.Random.Range(this.minDelay, this.maxDelay);
				this.mode = 1;
			}
			this.augeLinks.transform.localEulerAngles = new Vector3(0f, this.angle, 0f);
			this.augeRechts.transform.localEulerAngles = new Vector3(0f, this.angle, 0f);
		}
	}

	public bool useStartingTime;

	public int startTimeHours = 16;

	public int startTimeMinutes;

	public int roomID;

	public float volume = 1f;

	[Header("-------- Debug Outputs --------------------------------------------------------")]
	public int mode;

	public Transform augeLinks;

	public Transform augeRechts;

	public float minDelay = 20f;

	public float maxDelay = 90f;

	public float delay;

	private float angle;
}
