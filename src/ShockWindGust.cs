/*
 * Periodically blows out every candle in the player's current room and plays a wind sound, at
 * random intervals of 10 to 300 seconds.
 */
using UnityEngine;
using System;

public class ShockWindGust : MonoBehaviour
{
	public bool useStartingTime;
	public int startTimeHours = 16;
	public int startTimeMinutes;
	
	//0 = no wind yet
	//1 = possible wind
	public int mode;
	
	public float delay;
	
	void Start ()
	{
		// With useStartingTime set, gusts stay off until the game clock reaches the start time.
		if (useStartingTime == true)
		{
			mode = 0;
		}
		else
		{
			mode = 1;
		}
		
		delay = UnityEngine.Random.Range(10f, 300f);
	}
	
	void Update ()
	{
		// While shock effects are disabled, the countdown also pauses.
		if (GameGlobals.disableShockEffects == true)
		{
			return;
		}
		
		if (mode == 0)
		{
			// Both times are compared in minutes of the day. For example, 16:00 is 960, so 16:05
			// (965) enables gusts.
			if (GameGlobals.gameTimeHours * 60 + GameGlobals.gameTimeMinutes >= startTimeHours * 60 + startTimeMinutes)
			{
				mode = 1;
			}
		}
		
		// This is not an else-if, so the countdown starts on the same frame mode becomes 1.
		if (mode == 1)
		{
			delay -= Time.deltaTime;
		
			if (delay < 0)
			{
				delay = UnityEngine.Random.Range(10f, 300f);
				
				for (int i = 0; i < GameGlobals.numCandlesInScene; i++)
				{
					if (GameGlobals.candlesInScene[i].roomID == GameGlobals.roomInfo.roomID)
					{
						GameGlobals.candlesInScene[i].blowOutCandle();
					}
				}
				
				MasterAudio.sound2DPlay("windGust", 1f, 0.01f);
			}
		}
	}
}
