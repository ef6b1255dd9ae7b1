/*
 * Plays a foliage sound at one of this object's child positions at random intervals between
 * minDelay and maxDelay seconds.
 */
using UnityEngine;
using System;

public class SoundGrassMove : MonoBehaviour
{
	public float minDelay = 15;
	public float maxDelay = 60;
	public Vector3[] positions;
	
	public float delay;
	
	void Start ()
	{
		// Child positions are copied and the children destroyed. Unity defers the Destroy calls,
		// so the loop still sees every child. At least one child is needed.
		positions = new Vector3[gameObject.transform.childCount];
		
		int i = 0;
		foreach(Transform child in gameObject.transform)
		{
			positions[i] = child.position;
			Destroy(child.gameObject);
			i++;
		}
		
		delay = UnityEngine.Random.Range(minDelay, maxDelay);
	}
	
	void Update ()
	{
		delay -= Time.deltaTime;
		
		if (delay < 0)
		{
			delay = UnityEngine.Random.Range(minDelay, maxDelay);

			MasterAudio.soundInRoomPlayAtPosition("foliageMove", positions[UnityEngine.Random.Range(0, positions.Length)], 1, 0.01f, 0);
		}
	}
}
