/*
 * Raises a bust once, right in front of a player standing close and looking at it, then lowers it
 * again. After an unconditional 30 to 300 second wait, mode 1 needs four things at once: the
 * player in roomID, the bust's renderer visible, its position in front of the player and the
 * player within 1 unit. Its 3 to 5 second delay only counts down while all four hold, but is not
 * reset when they stop.
 */
using System;
using UnityEngine;

public class ShockBuestenRise : MonoBehaviour
{
	private void Start()
	{
		if (this.roomID == -1)
		{
			Debug.LogError("Bueste missing RoomID");
		}
		this.mode = 0;
		this.delay = UnityEngine.Random.Range(30f, 300f);
	}

	private void Update()
	{
		if (GameGlobals.disableShockEffects)
		{
			return;
		}
		if (this.mode == 0)
		{
			this.delay -= Time.deltaTime;
			if (this.delay < 0f)
			{
				this.delay = UnityEngine.Random.Range(3f, 5f);
				this.mode = 1;
			}
		}
		else if (this.mode == 1)
		{
			if (GameGlobals.roomInfo.roomID == this.roomID && this.buesteRenderer.isVisible && GameGlobals.whereIsObjectToPlayer.isPositionInFrontOfPlayer(base.gameObject.transform.position) && (GameGlobals.player.transform.position - base.gameObject.transform.position).sqrMagnitude < 1f)
			{
				this.delay -= Time.deltaTime;
				if (this.delay < 0f)
				{
					base.GetComponent<Animation>().Play("rise");
					GameGlobals.hudDisplay.showScreenFlash = true;
					GameGlobals.hudDisplay.screenFlashValue = 0.6f;
					MasterAudio.sound2DPlayClip("shockInstant", "shock_instant_06", 1f, 0.01f);
					// This counts as a high-priority scare of weight 4; the bust then stays up 10
					// to 30 seconds before it lowers.
					GameGlobals.scareDetection.shockEffectCreated(ScareDetection.ShockPriority.HIGH, 4f);
					this.delay = UnityEngine.Random.Range(10f, 30f);
					this.mode = 2;
				}
			}
		}
		else if (this.mode == 2)
		{
			this.delay -= Time.deltaTime;
			if (this.delay < 0f)
			{
				this.mode = 3;
			}
		}
		else if (this.mode == 3)
		{
			MasterAudio.soundPlayAtPositionAndFollowTransform("statueMove", base.gameObject.transform, Vector3.zero, this.volume, 0.01f);
			base.GetComponent<Animation>().Play("lower");
			this.mode = -1;
		}
	}

	public int roomID;

	public float volume = 1f;

	[Header("-------- Debug Outputs --------------------------------------------------------")]
	public int mode;

	public Renderer buesteRenderer;

	public float delay;
}
