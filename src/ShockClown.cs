/*
 * Runs one of two clown effects chosen by flags: clownDigging (modes 0 to 3) or clownWalk (modes
 * 10 and 11); clownDigging wins if both are set. The digging clown is hidden at Start, shown after
 * a random wait when the player enters room 15, and loops its animation with two timed digging
 * sounds. The walk version activates a random walking clown object and waits until something else
 * deactivates it before drawing the next wait.
 */
using System;
using UnityEngine;

public class ShockClown : MonoBehaviour
{
	private void Start()
	{
		if (this.clownDigging)
		{
			this.delay = UnityEngine.Random.Range(this.minDelay, this.maxDelay);
			this.clown = base.transform.Find("ClownDigging").gameObject;
			this.clown.SetActive(false);
			this.clownAnim = this.clown.GetComponent<Animation>();
			this.clownAnim["mixamo.com"].speed = this.clownAnimSpeedDigging;
			this.clownRenderer = this.clown.transform.Find("Body").GetComponent<Renderer>();
			this.mode = 0;
		}
		else if (this.clownWalk)
		{
			this.delay = UnityEngine.Random.Range(this.minDelay, this.maxDelay);
			for (int i = 0; i < this.clownWalks.Length; i++)
			{
				this.clownWalks[i].SetActive(false);
			}
			this.mode = 10;
		}
	}

	private void Update()
	{
		if (this.mode == 0)
		{
			this.delay -= Time.deltaTime;
			if (this.delay < 0f)
			{
				// delay is zeroed here because mode 2 reuses it to add up how long the clown has
				// been seen from room 16.
				this.delay = 0f;
				this.mode = 1;
			}
		}
		else if (this.mode == 1)
		{
			if (GameGlobals.roomInfo.roomID == 15)
			{
				this.clown.SetActive(true);
				this.clownAnim.Stop();
				this.mode = 2;
			}
		}
		else if (this.mode == 2)
		{
			// Leaving rooms 15 and 16 hides the clown; once it has been seen for 15 seconds or
			// more in total it ends for good, otherwise mode 3 brings it back on the next visit to
			// room 15.
			if (GameGlobals.roomInfo.roomID != 15 && GameGlobals.roomInfo.roomID != 16)
			{
				this.mode = 3;
				this.clownAnim.Stop();
				this.clown.SetActive(false);
				if (this.delay >= 15f)
				{
					this.mode = -1;
				}
				return;
			}
			if (GameGlobals.roomInfo.roomID == 16 && this.clownRenderer.isVisible)
			{
				this.delay += Time.deltaTime;
			}
			if (!this.clownAnim.isPlaying)
			{
				// Each restart of the clip schedules the down sound 1.1 seconds in and the up
				// sound 2.2 seconds after that, at 3.3 seconds.
				this.soundDelay = 1.1f;
				this.soundMode = 0;
				this.clownAnim.Play();
			}
			if (this.soundMode == 0)
			{
				this.soundDelay -= Time.deltaTime;
				if (this.soundDelay <= 0f)
				{
					MasterAudio.soundInRoomPlayAtPosition("clownDiggingDown", base.transform.position, 1f, 0.01f, 0);
					this.soundDelay = 2.2f;
					this.soundMode = 1;
				}
			}
			else if (this.soundMode == 1)
			{
				this.soundDelay -= Time.deltaTime;
				if (this.soundDelay <= 0f)
				{
					MasterAudio.soundInRoomPlayAtPosition("clownDiggingUp", base.transform.position, 1f, 0.01f, 0);
					this.soundMode = -1;
				}
			}
		}
		else if (this.mode == 3)
		{
			if (GameGlobals.roomInfo.roomID == 15)
			{
				this.clown.SetActive(true);
				this.clownAnim.Stop();
				this.mode = 2;
			}
		}
		else if (this.mode == 10)
		{
			this.delay -= Time.deltaTime;
			if (this.delay < 0f)
			{
				this.clownID = UnityEngine.Random.Range(0, this.clownWalks.Length);
				this.clown = this.clownWalks[this.clownID];
				this.clownAnim = this.clown.GetComponent<Animation>();
				this.clown.SetActive(true);
				this.mode = 11;
			}
		}
		else if (this.mode == 11 && !this.clown.activeInHierarchy)
		{
			this.delay = UnityEngine.Random.Range(this.minDelay, this.maxDelay);
			this.mode = 10;
		}
	}

	public bool clownDigging;

	public bool clownWalk;

	public int mode;

	public float minDelay = 30f;

	public float maxDelay = 180f;

	public float delay;

	public float clownAnimSpeedWalking = 0.5f;

	public float clownAnimSpeedDigging = 0.5f;

	public float soundDelay;

	public int soundMode;

	private GameObject clown;

	private Animation clownAnim;

	private Renderer clownRenderer;

	public GameObject[] clownWalks;

	private int clownID;
}
