/*
 * Loops random animations on the child named chicken and plays a heartbeat sound at its position
 * every two seconds while the public enableChicken flag is on. Turning the flag off stops the
 * animation and ends the effect for good.
 */
using System;
using UnityEngine;

public class ShockChicken : MonoBehaviour
{
	private void Start()
	{
		this.mode = 0;
		this.chicken = base.transform.Find("chicken");
		this.chickenAnimation = this.chicken.GetComponent<Animation>();
		this.soundDelay = 1f;
		this.delay = UnityEngine.Random.Range(this.minDelay, this.maxDelay);
	}

	private void Update()
	{
		if (this.mode == 0)
		{
			if (this.enableChicken)
			{
				this.mode = 1;
			}
		}
		else if (this.mode == 1)
		{
			if (!this.enableChicken)
			{
				this.chickenAnimation.Stop();
				this.mode = -1;
				return;
			}
			if (!this.chickenAnimation.isPlaying)
			{
				// Unity's integer Range excludes 6, so anim2 and anim3 each get one chance in six
				// and anim1 gets four.
				int animChoice = UnityEngine.Random.Range(0, 6);
				if (animChoice != 0)
				{
					if (animChoice != 1)
					{
						this.chickenAnimation.Play("anim1");
					}
					else
					{
						this.chickenAnimation.Play("anim3");
					}
				}
				else
				{
					this.chickenAnimation.Play("anim2");
				}
			}
			// soundDelay starts at 1, so the first heartbeat comes one second in; subtracting 2
			// rather than zeroing keeps the beat steady when a frame overshoots.
			this.soundDelay += Time.deltaTime;
			if (this.soundDelay >= 2f)
			{
				this.soundDelay -= 2f;
				MasterAudio.soundInRoomPlayAtPosition("heartbeat", this.chicken.position, 1f, 0.01f, 3);
			}
		}
	}

	public bool enableChicken;

	public int mode;

	public float minDelay = 30f;

	public float maxDelay = 180f;

	public float delay;

	private Animation chickenAnimation;

	private float soundDelay;

	private Transform chicken;
}
