/*
 * On a random timer of minDelay to maxDelay seconds, sets doDripping on one randomly chosen tap
 * from wasserhaehne. The same tap can be picked on consecutive rounds.
 */
using UnityEngine;
using System;

public class ShockWasserhahnTropfen : MonoBehaviour
{
	public float minDelay = 60f;
	public float maxDelay = 180f;
	
	public int mode;
	
	public float delay;
	
	public ObjectWasserhahn[] wasserhaehne;
	
	void Start ()
	{
		delay = UnityEngine.Random.Range(minDelay, maxDelay);
		mode = 0;
	}
	
	void Update ()
	{
		if (mode == 0)
		{
			delay -= Time.deltaTime;
			
			if (delay < 0)
			{
				delay = UnityEngine.Random.Range(minDelay, maxDelay);
				
				wasserhaehne[UnityEngine.Random.Range(0, wasserhaehne.Length)].doDripping = true;
			}
		}
	}
}
