/*
 * After one random wait, switches on the five flyGroups in order, 10 to 20 seconds apart, so
 * flyGroups needs at least five entries. Each step also waits until the player is outside a fixed
 * room: 17, 2, 6, 1 and 3 in turn. Activating the last group sets createLevelEndNotizNow on
 * chapterDefines and ends the effect.
 */
using System;
using UnityEngine;

public class ShockCritters : MonoBehaviour
{
	private void Start()
	{
		this.mode = 0;
		this.delay = UnityEngine.Random.Range(this.minDelay, this.maxDelay);
		for (int i = 0; i < this.flyGroups.Length; i++)
		{
			this.flyGroups[i].SetActive(false);
		}
	}

	private void Update()
	{
		if (this.mode == 0)
		{
			this.delay -= Time.deltaTime;
			if (this.delay < 0f)
			{
				this.mode = 1;
			}
		}
		else if (this.mode == 1)
		{
			if (GameGlobals.roomInfo.roomID != 17)
			{
				this.flyGroups[0].SetActive(true);
				this.delay = UnityEngine.Random.Range(10f, 20f);
				this.mode = 2;
			}
		}
		else if (this.mode == 2)
		{
			this.delay -= Time.deltaTime;
			// The countdown keeps going while the room check fails, so once it is below zero the
			// group appears on the first frame the player is outside that room.
			if (this.delay < 0f && GameGlobals.roomInfo.roomID != 2)
			{
				this.delay = UnityEngine.Random.Range(10f, 20f);
				this.flyGroups[1].SetActive(true);
				this.mode = 3;
			}
		}
		else if (this.mode == 3)
		{
			this.delay -= Time.deltaTime;
			if (this.delay < 0f && GameGlobals.roomInfo.roomID != 6)
			{
				this.delay = UnityEngine.Random.Range(10f, 20f);
				this.flyGroups[2].SetActive(true);
				this.mode = 4;
			}
		}
		else if (this.mode == 4)
		{
			this.delay -= Time.deltaTime;
			if (this.delay < 0f && GameGlobals.roomInfo.roomID != 1)
			{
				this.delay = UnityEngine.Random.Range(10f, 20f);
				this.flyGroups[3].SetActive(true);
				this.mode = 5;
			}
		}
		else if (this.mode == 5)
		{
			this.delay -= Time.deltaTime;
			if (this.delay < 0f && GameGlobals.roomInfo.roomID != 3)
			{
				this.flyGroups[4].SetActive(true);
				GameGlobals.chapterDefines.createLevelEndNotizNow = true;
				this.mode = -1;
			}
		}
	}

	public bool shockCrittersDone;

	public int mode;

	public float minDelay = 30f;

	public float maxDelay = 180f;

	public float delay;

	public GameObject[] flyGroups;
}
