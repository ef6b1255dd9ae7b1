using System;
using UnityEngine;

public class ShockChildCry : MonoBehaviour
{
	private void Start()
	{
		Transform transform = base.transform.Find("insideList");
		Transform transform2 = base.transform.Find("outsideList");
		this.insidePositions = new Vector3[transform.childCount];
		this.insideRoomIDs = new int[transform.childCount];
		this.outsidePositions = new Vector3[transform2.childCount];
		int num = 0;
		foreach (object obj in transform)
		{
			Transform transform3 = (Transform)obj;
			this.insidePositions[num] = transform3.position;
			this.insideRoomIDs[num] = transform3.GetComponent<RoomID>().roomID;
			num++;
		}
		num = 0;
		foreach (object obj2 in transform2)
		{
			Transform transform4 = (Transform)obj2;
			this.outsidePositions[num] = transform4.position;
			num++;
		}
		UnityEngine.Object.Destroy(transform.gameObject);
		UnityEngine.Object.Destroy(transform2.gameObject);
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
				this.delay = UnityEngine.Random.Range(this.minDelay, this.maxDelay);
				switch (UnityEngine.Random.Range(0, 2))
				{
				case 0:
					if (this.insideEnabled)
					{
						int num = UnityEngine.Random.Range(0, this.insidePositions.Length);
						if (this.insideRoomIDs[num] != GameGlobals.roomInfo.roomID)
						{
							MasterAudio.soundInRoomPlayAtPosition("childCryInside", this.insidePositions[num], 1f, 0.01f, this.insideRoomIDs[num]);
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
