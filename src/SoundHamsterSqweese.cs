/*
 * Plays a squeak at this object's position repeatedly.
 */
using UnityEngine;
using System;

public class SoundHamsterSqweese : MonoBehaviour
{
	public float delay;

	void Start ()
	{
		// The first squeak comes after 5 to 40 s, and later ones every 15 to 40 s.
		delay = UnityEngine.Random.Range(5f, 40f);
	}
	
	void Update ()
	{
		delay -= Time.deltaTime;
		
		if (delay < 0)
		{
			MasterAudio.soundInRoomPlayAtPosition("ratSqueak", transform.position, 1, 0.01f, 14);
			delay = UnityEngine.Random.Range(15f, 40f);
		}
	}
}
