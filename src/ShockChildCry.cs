/*
 * Plays a crying sound at random intervals from one of a set of marker positions, inside or
 * outside. Start copies the world positions of the children of insideList and outsideList, and the
 * roomID of each inside marker, then destroys both lists, so the arrays are the only record of
 * them. After each minDelay to maxDelay wait it picks inside or outside with equal chance.
 */
using System;
using UnityEngine;

public class ShockChildCry : MonoBehaviour
{
	private void Start()
	{
		Transform insideList = base.transform.Find("insideList");
		Transform outsideList = base.transform.Find("outsideList");
		this.insidePositions = new Vector3[insideList.childCount];
		this.insideRoomIDs = new int[insideList.childCount];
		this.outsidePositions = new Vector3[outsideList.childCount];
		int i = 0;
		foreach (Transform child in insideList)
		{
			this.insidePositions[i] = child.position;
			this.insideRoomIDs[i] = child.GetComponent<RoomID>().roomID;
			i++;
		}
		i = 0;
		foreach (Transform child in outsideList)
		{
			this.outsidePositions[i] = child.position;
			i++;
		}
		UnityEngine.Object.Destroy(insideList.gameObject);
		UnityEngine.Object.Destroy(outsideList.gameObject);
		this.delay = UnityEngine.Random.Range(this.minDelay, this.maxDelay);
		this.mode = 0;
	}

	private void Update()
	{
		if (this.mode == 0)
		{
			this.delay -= Time.deltaTime;
			if (this.delay < 0f)
			{
				// The next interval is drawn before the choice, so a disabled or skipped choice
				// still waits a full new interval.
				this.delay = UnityEngine.Random.Range(this.minDelay, this.maxDelay);
				switch (UnityEngine.Random.Range(0, 2))
				{
				case 0:
					if (this.insideEnabled)
					{
						int place = UnityEngine.Random.Range(0, this.insidePositions.Length);
						// A cry is never placed in the room the player is in; that round stays
						// silent instead.
						if (this.insideRoomIDs[place] != GameGlobals.roomInfo.roomID)
						{
							MasterAudio.soundInRoomPlayAtPosition("childCryInside", this.insidePositions[place], 1f, 0.01f, this.insideRoomIDs[place]);
						}
					}
					break;
				case 1:
					if (this.outsideEnabled)
					{
						MasterAudio.soundInRoomPlayAtPosition("childCryOutside", this.outsidePositions[UnityEngine.Random.Range(0, this.outsidePositions.Length)], 1f, 0.01f, 0);
					}
					break;
				}
			}
		}
	}

	public bool insideEnabled;

	public bool outsideEnabled;

	public int mode;

	public float minDelay = 60f;

	public float maxDelay = 180f;

	public float delay;

	private Vector3[] insidePositions;

	private int[] insideRoomIDs;

	private Vector3[] outsidePositions;
}
