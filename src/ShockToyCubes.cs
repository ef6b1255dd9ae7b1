/*
 * Shows exactly one of several cube groups and swaps which one on a random timer. The active index
 * is kept in GameGlobals.currentActiveToyCubeGroup so it survives a reload of this object. Swaps
 * are skipped when the current room ID is 14 or the door's doorMode is not 0.
 */
using UnityEngine;
using System;

public class ShockToyCubes : MonoBehaviour 
{
	public float minDelay = 30f;
	public float maxDelay = 90f;
	
	public bool switchOnly = true;

	public int mode;
	public GameObject[] cubeGroups; 
	public ObjectDoor door;
	
	private int currentActiveGroup;
	
	public float delay;
	
	void Start ()
	{
		currentActiveGroup = GameGlobals.currentActiveToyCubeGroup;
		setGroups();
		
		delay = UnityEngine.Random.Range(minDelay, maxDelay);
	}
	
	/// <summary>
	/// Disables every group and then enables one. currentActiveGroup must be a valid index into
	/// cubeGroups.
	/// </summary>
	void setGroups ()
	{
		for (int i = 0; i < cubeGroups.Length; i++)
		{
			cubeGroups[i].SetActive(false);
		}
		
		cubeGroups[currentActiveGroup].SetActive(true);
	}
	
	void Update () 
	{
		delay -= Time.deltaTime;
		
		if (delay < 0)
		{
			delay = UnityEngine.Random.Range(minDelay, maxDelay);
			
			if (GameGlobals.roomInfo.roomID != 14)
			{
				if (door.doorMode == 0)
				{
					// Toggle mode flips only between groups 0 and 1. The other branch may pick the
					// same group again.
					if (switchOnly == true)
					{
						if (currentActiveGroup == 0)
						{
							currentActiveGroup = 1;
						}
						else
						{
							currentActiveGroup = 0;
						}
						
						setGroups();
					}
					else
					{
						currentActiveGroup = UnityEngine.Random.Range(0, cubeGroups.Length);
						setGroups();
					}
				}
			}
		}
		
		// Written back every frame, so the shared value always matches the shown group.
		GameGlobals.currentActiveToyCubeGroup = currentActiveGroup;
	}
}
