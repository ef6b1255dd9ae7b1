/*
 * Plays a churchbell sound at a fixed point every 120 to 500 seconds.
 */
using UnityEngine;
using System;

public class SoundChurchbells : MonoBehaviour
{
	public int mode;
	public float delay;
	
	private Vector3 pos;
	
	void Start ()
	{
		// The pos marker's position is cached before the marker is destroyed.
		pos = transform.Find("pos").position;
		Destroy(transform.Find("pos").gameObject);
		
		mode = 0;
		delay = UnityEngine.Random.Range(120f, 500f);
	}
	
	void Update ()
	{
		if (mode == 0)
		{
			delay -= Time.deltaTime;
			
			if (delay < 0)
			{
				delay = UnityEngine.Random.Range(120f, 500f);
				
				MasterAudio.soundInRoomPlayAtPosition("churchbell", pos, 1, 0.01f, 0);
			}
		}
	}
}
