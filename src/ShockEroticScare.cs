/*
 * Plays a single sound and sets a HUD flag after a random delay. The countdown runs only while the
 * main state is MAIN, scareEnabled is set, eroticScareDone is false and no atari game is playing.
 * Otherwise the timer is frozen, not reset.
 */
using UnityEngine;

public class ShockEroticScare : MonoBehaviour 
{
	public int mode;
	
	public bool scareEnabled;
	public float minDelay = 30;
	public float maxDelay = 180;
	public float delay;
	
	
	void Start() 
	{
		mode = 0;
		delay = Random.Range(minDelay, maxDelay);
	}
	
	void Update() 
	{
		if (GameGlobals.mainGameState!=GameGlobals.MainGameState.MAIN)
		{
			return;
		}
		
		if (!scareEnabled)
		{
			return;
		}
		if (GameGlobals.eroticScareDone)
		{
			return;
		}
		if (GameGlobals.atariGameIsPlaying)
		{
			return;
		}
		
		if (mode==0)
		{
			delay -= Time.deltaTime;
			
			if (delay<0)
			{
				mode = 1;
				
				MasterAudio.sound2DPlay("eroticScare", 0.44f, 0.01f);
				GameGlobals.hudDisplay.showEroticScare = true;
				// Clearing scareEnabled and leaving mode at -1 keeps this component from firing
				// again.
				scareEnabled = false;

				mode = -1;
			}
		}
	}
}
