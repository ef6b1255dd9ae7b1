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
	int rnd;
	
	void Start() 
	{
		delay = Random.Range(minDelay,maxDelay);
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
				rnd = Random.Range(0, numGroups);
				blockedRoomsList = groupVar1[rnd].GetComponent<FurnitureXChangeBlockedRoomList>();
				mode = 1;
			}
		}
		else if (mode==1)
		{
			int currentID = GameGlobals.roomInfo.roomID;

			int i;
			bool xChange = true;

			for(i=0; i<blockedRoomsList.blockedRooms.Length;i++)
			{
				if (blockedRoomsList.blockedRooms[i] == currentID) 
				{
					xChange = false;
				}
			}

			if (xChange)
			{
				if (groupVar1[rnd].activeInHierarchy)
				{
					groupVar1[rnd].SetActive(false);
					groupVar2[rnd].SetActive(true);
					GameGlobals.furnitureGroup1Active[rnd] = false;
				}
				else
				{
					groupVar1[rnd].SetActive(true);
					groupVar2[rnd].SetActive(false);
					GameGlobals.furnitureGroup1Active[rnd] = true;
				}
				MasterAudio.soundPlayAtPosition("rumble", groupVar1[rnd].transform.GetChild(0).position, 4f, 0.01f);
				delay = Random.Range(minDelay,maxDelay);
				mode = 0;
			}
		}
	}
}
