/*
 * Plays car pass-by sounds on a random timer. Each time, one of three emitters is moved to a
 * random cached position and told to play.
 */
using UnityEngine;
using System;

public class SoundCarPassby : MonoBehaviour
{
	public float minDelay = 15;
	public float maxDelay = 60;
	private Vector3[] positions;
	
	public float delay;
	
	private GameObject[] sound;
	private MIVEZOAudioSource[] soundSource;
	
	void Start ()
	{
		sound = new GameObject[3];
		soundSource = new MIVEZOAudioSource[3];
		
		sound[0] = transform.Find("sound1").gameObject;
		sound[1] = transform.Find("sound2").gameObject;
		sound[2] = transform.Find("sound3").gameObject;
		
		soundSource[0] = sound[0].GetComponent<MIVEZOAudioSource>();
		soundSource[1] = sound[1].GetComponent<MIVEZOAudioSource>();
		soundSource[2] = sound[2].GetComponent<MIVEZOAudioSource>();
		
		// Positions are read from the children of positions, and the container is then destroyed.
		// The container needs at least one child.
		Transform refObject = transform.Find("positions");
		positions = new Vector3[refObject.childCount];
		int i = 0;
		foreach(Transform child in refObject)
		{
			positions[i] = child.position;
			i++;
		}
		
		Destroy(refObject.gameObject);
		
		delay = UnityEngine.Random.Range(minDelay, maxDelay);
	}
	
	void Update ()
	{
		delay -= Time.deltaTime;
		
		if (delay < 0)
		{
			delay = UnityEngine.Random.Range(minDelay, maxDelay);
			
			// The integer range excludes 3, so any of emitters 0 to 2 may be picked.
			int i = UnityEngine.Random.Range(0, 3);
			sound[i].transform.position = positions[UnityEngine.Random.Range(0, positions.Length)];
			soundSource[i].playNow = true;
		}
	}
}
