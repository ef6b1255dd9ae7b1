/*
 * Sounds a clown horn once, quietly and behind the player at playerRefPosBack, after a random wait
 * of 30 to 300 seconds; mode -1 then leaves it idle.
 */
using System;
using UnityEngine;

public class ShockClownHorn : MonoBehaviour
{
	private void Start()
	{
		this.mode = 0;
		this.delay = UnityEngine.Random.Range(this.minDelay, this.maxDelay);
	}

	private void Update()
	{
		if (this.mode == 0)
		{
			this.delay -= Time.deltaTime;
			if (this.delay < 0f)
			{
				MasterAudio.soundPlayAtPosition("clownHorn", GameGlobals.playerRefPosBack.position, 0.25f, 0.01f);
				this.mode = -1;
			}
		}
	}

	public int mode;

	public float minDelay = 30f;

	public float maxDelay = 300f;

	public float delay;
}
