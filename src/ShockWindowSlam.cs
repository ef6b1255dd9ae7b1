/*
 * On a random timer, tries to slam open one window in the player's current room.
 */
using UnityEngine;
using System;

public class ShockWindowSlam : MonoBehaviour
{
	public int mode;
	public float minDelay;
	public float maxDelay;
	public float delay;
	
	public ObjectWindow[] windows;
	
	void Start ()
	{
		mode = 0;
		
		delay = UnityEngine.Random.Range(minDelay, maxDelay);
	}
	
	void Update ()
	{
		if (mode == 0)
		{
			delay -= Time.deltaTime;
			
			if (delay < 0)
			{
				delay = UnityEngine.Random.Range(minDelay, maxDelay);
				
				// Makes up to 30 random picks and stops at the first window whose roomID matches.
				// If none matches, no window slams until the next timer expiry.
				for (int i = 30; i > 0; i--)
				{
					int windowNumber = UnityEngine.Random.Range(0, windows.Length);
					
					if (windows[windowNumber].roomID == GameGlobals.roomInfo.roomID)
					{
						windows[windowNumber].windowSlamOpen = true;
						
						break;
					}
				}
			}
		}
	}
}
