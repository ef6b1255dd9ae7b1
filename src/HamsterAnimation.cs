/*
 * Whenever no clip is playing, starts "idle" or "eat" with even odds, since Random.Range(0, 2)
 * returns 0 or 1.
 */
using UnityEngine;

public class HamsterAnimation : MonoBehaviour
{
	private Animation hamsterAnimation;
	
	void Start ()
	{
		hamsterAnimation = GetComponent<Animation>();
	}
	
	void Update()
	{
		if (hamsterAnimation.isPlaying == false)
		{
			if (Random.Range(0, 2) == 0)
			{
				hamsterAnimation.Play("idle");
			}
			else
			{
				hamsterAnimation.Play("eat");
			}
		}
	}
}
