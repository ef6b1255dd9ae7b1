/*
 * Sends every child object, each with an Animation and a "destPos" child, flying toward its
 * destination once the player comes within `triggerRadius`. Awake fills parallel arrays indexed by
 * child order. Update waits in mode 0, then may play a scare sound and flash, reports to
 * scareDetection, and enters mode 1. In mode 1, batControll moves each child through take off, fly
 * and removal until none remain.
 */
using UnityEngine;

public class ShockBatStart : MonoBehaviour
{
	public int mode = 0;
	
	/// <summary>
	/// Per-child state: 0 waiting, 1 taking off, 2 flying, -1 destroyed.
	/// </summary>
	private int[] batMode;
	
	private GameObject[] bats;
	private Animation[] batAnimation;
	private Vector3[] destPositions;
	private Vector3[] direction;
	private float[] batDelay;
	private Quaternion[] destRotation;
	
	public bool playScareSound = true;
	
	public float triggerRadius = 3.0f;
	public float speed = 5.0f;
	
	void Awake()
	{
		int childs = transform.childCount;
		
		bats = new GameObject[childs];
		batAnimation = new Animation[childs];
		destPositions = new Vector3[childs];
		direction = new Vector3[childs];
		batDelay = new float[childs];
		batMode = new int[childs];
		destRotation = new Quaternion[childs];
		
		int i = 0;
		
		foreach(Transform child in transform)
		{	
			bats[i] = child.gameObject;
			batAnimation[i] = bats[i].GetComponent<Animation>();
			destPositions[i] = bats[i].transform.Find("destPos").position;
			direction[i] = (destPositions[i] - bats[i].transform.position).normalized;
			destRotation[i] = Quaternion.LookRotation(direction[i]);
			batMode[i] = 0;
			// Adds a random stagger of up to 0.1 s so the children do not all start in the same
			// frame.
			batDelay[i] = Random.Range(0.0f,0.1f);
			
			i++;
		}
		
		mode = 0;
	}
	
	/// <summary>
	/// Returns how many children are not yet destroyed; 0 tells Update the sequence is over.
	/// </summary>
	private int batControll()
	{
		int bat;
		
		int batsInAction = 0;
		
		for(bat=0;bat<bats.Length;bat++)
		{
			if(batMode[bat] == 0)
			{
				batsInAction++;
				
				batDelay[bat] -= Time.deltaTime;
				if(batDelay[bat] <= 0.0f)
				{
					batAnimation[bat].Stop();
					batAnimation[bat].Play("take off");
					MasterAudio.soundPlayAtPositionAndFollowTransform("owlWingFlap", bats[bat].transform, Vector3.zero, 1.0f,0.01f);
					batMode[bat] = 1;
				}
			}
			else if(batMode[bat] == 1)
			{
				batsInAction++;
				
				bats[bat].transform.position += Time.deltaTime * direction[bat] * speed;
				// A Slerp factor of 2 × deltaTime turns each child toward its travel direction
				// gradually instead of snapping.
				bats[bat].transform.rotation = Quaternion.Slerp(bats[bat].transform.rotation, destRotation[bat], 2.0f * Time.deltaTime);
				
				// Switches to "fly" once "take off" has finished playing.
				if(!batAnimation[bat].isPlaying)
				{
					batAnimation[bat].Play("fly");
					batMode[bat] = 2;	
				}
			}
			else if(batMode[bat] == 2)
			{
				batsInAction++;
				
				bats[bat].transform.position += Time.deltaTime * direction[bat] * speed;
				bats[bat].transform.rotation = Quaternion.Slerp(bats[bat].transform.rotation, destRotation[bat], 2.0f * Time.deltaTime);
				
				// A child is removed once within about 3.16 units of its destination (squared
				// distance under 10).
				if((bats[bat].transform.position - destPositions[bat]).sqrMagnitude < 10.0f)
				{
					Destroy(bats[bat]);
					batMode[bat] = -1;
				}
			}
		}
		
		return batsInAction;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(mode == 0)
		{
			// With shock effects disabled, the trigger never fires and the children stay where
			// they are.
			if(GameGlobals.disableShockEffects)
				return;
			
			if((GameGlobals.player.transform.position - transform.position).sqrMagnitude < triggerRadius*triggerRadius)
			{
				if(playScareSound)
				{
					// The integer Range excludes 2, so each subtle shock clip is picked half the
					// time.
					if(Random.Range(0, 2) == 0)
						MasterAudio.sound2DPlayClip("shockSubtle", "shock_subtle_01", 1.0f, 0.01f);
					else
						MasterAudio.sound2DPlayClip("shockSubtle", "shock_subtle_03", 1.0f, 0.01f);
					
					GameGlobals.hudDisplay.showScreenFlash = true;
					GameGlobals.hudDisplay.screenFlashValue = 0.1f;
				}
				
				GameGlobals.scareDetection.shockEffectCreated(ScareDetection.ShockPriority.HIGH, 1.0f);
				
				mode = 1;
			}
		}
		else if(mode == 1)
		{
			if(batControll() == 0)
			{
				mode = -1;
			}
		}
	}
}
