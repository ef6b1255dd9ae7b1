/*
 * Plays the bust's "left" and "right" animation clips in turn, each after a countdown that only
 * runs while the player is in roomID, so a bust never starts turning in an empty room. The first
 * wait is 10 to 60 seconds; later waits use minDelay to maxDelay. Modes 1 and 3 wait for the clip
 * to end wherever the player is, then the cycle starts over from mode 0.
 */
using System;
using UnityEngine;

public class ShockBuestenMove : MonoBehaviour
{
	private void Start()
	{
		if (this.roomID == -1)
		{
			Debug.LogError("Bueste missing RoomID");
		}
		this.mode = 0;
		this.delay = UnityEngine.Random.Range(10f, 60f);
	}

	private void Update()
	{
		if (GameGlobals.disableShockEffects)
		{
			return;
		}
		if (this.mode == 0)
		{
			if (GameGlobals.roomInfo.roomID == this.roomID)
			{
				this.delay -= Time.deltaTime;
				if (this.delay < 0f)
				{
					base.GetComponent<Animation>().Play("left");
					MasterAudio.soundPlayAtPositionAndFollowTransform("statueMove", base.gameObject.transform, Vector3.zero, this.volume, 0.01f);
					GameGlobals.scareDetection.shockEffectCreated(ScareDetection.ShockPriority.LOW, 0.1f);
					this.mode = 1;
				}
			}
		}
		else if (this.mode == 1)
		{
			if (!base.GetComponent<Animation>().isPlaying)
			{
				this.delay = UnityEngine.Random.Range(this.minDelay, this.maxDelay);
				this.mode = 2;
			}
		}
		else if (this.mode == 2)
		{
			if (GameGlobals.roomInfo.roomID == this.roomID)
			{
				this.delay -= Time.deltaTime;
				if (this.delay < 0f)
				{
					base.GetComponent<Animation>().Play("right");
					MasterAudio.soundPlayAtPositionAndFollowTransform("statueMove", base.gameObject.transform, Vector3.zero, this.volume, 0.01f);
					GameGlobals.scareDetection.shockEffectCreated(ScareDetection.ShockPriority.LOW, 0.1f);
					this.mode = 3;
				}
			}
		}
		else if (this.mode == 3 && !base.GetComponent<Animation>().isPlaying)
		{
			this.delay = UnityEngine.Random.Range(this.minDelay, this.maxDelay);
			this.mode = 0;
		}
	}

	public int roomID;

	public float volume = 1f;

	[Header("-------- Debug Outputs --------------------------------------------------------")]
	public int mode;

	public float minDelay = 20f;

	public float maxDelay = 90f;

	public float delay;
}
