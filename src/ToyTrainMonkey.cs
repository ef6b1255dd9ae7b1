/*
 * Keeps a cymbals animation looping, with a sound each time it restarts. It also plays a laugh
 * every 1 to 2.3 seconds.
 */
using UnityEngine;
using System;

public class ToyTrainMonkey : MonoBehaviour
{
	Animation monkeyAnimation;
	float delay;
	
	void Start ()
	{
		monkeyAnimation = GetComponent<Animation>();
	}
	
	void Update ()
	{
		if (monkeyAnimation.isPlaying == false)
		{
			monkeyAnimation.Play("cymbals");
			MasterAudio.soundPlayAtPositionAndFollowTransform("monkeyCymbals", transform, Vector3.zero, 1, 0.01f);
		}
		
		// The delay field starts at 0, so the first laugh plays on the first frame.
		delay -= Time.deltaTime;
		
		if (delay < 0)
		{
			MasterAudio.soundPlayAtPositionAndFollowTransform("monkeyLaugh", transform, Vector3.zero, 1f, 0.01f);
			delay = UnityEngine.Random.Range(1f, 2.3f);
		}
		
	}
}
