/*
 * Swaps furniture between two variants. groupVar1[i] and groupVar2[i] form a pair, and Start and
 * Update toggle them together so that one is on and the other off. Start restores each pair from
 * GameGlobals.furnitureGroup1Active. Update counts down, picks a random group, waits until the
 * player is outside that group's blocked rooms, then flips it, records the flag and plays a
 * rumble.
 */
using UnityEngine;

public class ShockFurnitureXChange : MonoBehaviour 
{
	public bool isEnabled;
	public float minDelay = 20;
	public float maxDelay = 60;
	public float delay;
	
	int numGroups;
	public GameObject[] groupVar1;
	public GameObject[] groupVar2;
	
	FurnitureXChangeBlockedRoomList blockedRoomsList;
	public int mode;
	int groupIndex;
	
	void Start() 
	{
		delay = Random.Range(minDelay,maxDelay);
		// The group count comes from groupVar1, so groupVar2 and furnitureGroup1Active need at
		// least as many entries.
		numGroups = groupVar1.Length;

		for (int i=0; i<groupVar1.Length; i++)
		{
			if (GameGlobals.furnitureGroup1Active[i])
			{
				groupVar1[i].SetActive(true);
				groupVar2[i].SetActive(false);
			}
			else
			{
				groupVar1[i].SetActive(false);
				groupVar2[i].SetActive(true);
			}
		}

		if (isEnabled)
		{
			mode = 0;
		}
		else
		{
			mode = -1;
			// The layout is applied before the object is destroyed, so the stored states still
			// show even when swapping is disabled.
			Destroy(this.gameObject);
		}
	}
	
	void Update() 
	{
		if (GameGlobals.mainGameState!=GameGlobals.MainGameState.MAIN)
		{
			return;
		}
		
		
		if (mode==0)
		{
			delay -= Time.deltaTime;
			if (delay<0)
			{
				groupIndex = Random.Range(0, numGroups);
				// The blocked-room list is always read from the groupVar1 object, even while that
				// variant is inactive.
				blockedRoomsList = groupVar1[groupIndex].GetComponent<FurnitureXChangeBlockedRoomList>();
				mode = 1;
			}
		}
		else if (mode==1)
		{
			int currentID = GameGlobals.roomInfo.roomID;

			int i;
			bool xChange = true;

			// Any match among the blocked rooms stops the swap; the group stays picked and is
			// checked again next frame.
			for(i=0; i<blockedRoomsList.blockedRooms.Length;i++)
			{
				if (blockedRoomsList.blockedRooms[i] == currentID) 
				{
					xChange = false;
				}
			}

			if (xChange)
			{
				if (groupVar1[groupIndex].activeInHierarchy)
				{
					groupVar1[groupIndex].SetActive(false);
					groupVar2[groupIndex].SetActive(true);
					GameGlobals.furnitureGroup1Active[groupIndex] = false;
				}
				else
				{
					groupVar1[groupIndex].SetActive(true);
					groupVar2[groupIndex].SetActive(false);
					GameGlobals.furnitureGroup1Active[groupIndex] = true;
				}
				// The rumble plays at the first child of the groupVar1 object, whichever variant
				// is now active, so that object needs at least one child.
				MasterAudio.soundPlayAtPosition("rumble", groupVar1[groupIndex].transform.GetChild(0).position, 4f, 0.01f);
				delay = Random.Range(minDelay,maxDelay);
				mode = 0;
			}
		}
	}
}
