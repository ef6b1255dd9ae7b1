/*
 * Runs three independent timed state machines each frame: a jack-in-the-box the player can crank,
 * and two hidden jack figures for two toilets. Start draws the delays, finds and hides the toilet
 * figures, and sets the box either to wait before appearing or to be ready at once. Each toilet
 * machine waits for its delay, puts the jack inside when the lid is in state 0, scares the player
 * when the lid reaches state 1, then returns the figure and closes the lid. The box machine loops
 * from interaction through music and jump-out back to waiting for interaction. The toilet machines
 * share state: finishing either one sets both toilet modes to -1.
 */
using UnityEngine;
using Rewired;

public class ShockDollJackInTheBox : MonoBehaviour
{

	
	
	public bool firstAppearance;
	public bool wcEnabled;
	public int mode;
	private GameObject jackInTheBox;
	private Animation jackAnimation;
	
	public int modeWcUnten;
	private GameObject jackWcUnten;
	private Animation animWcUnten;
	
	public int modeWcOben;
	private GameObject jackWcOben;
	private Animation animWcOben;
	
		/// <summary>
		/// Countdowns in seconds. Each machine reuses its own field for several waits: the start
		/// delay, the flush interval and the return delay.
		/// </summary>
		public float jackDelay;
		public float jackDelayWcUnten;
		public float jackDelayWcOben;
	
	
	
	public ObjectToiletteOben wcOben;			
	public ObjectToiletteUnten wcUnten;
	
	
	private HighlightableObject highlightBox;
	private BoxCollider colliderBox;
	private GameObject sound;
	 
	void Start () 
	{
	
		mode = 0;
		
		
		
		modeWcUnten = 0;
		modeWcOben = 0;
		
		
			jackDelay = 0;
			// Only one toilet gets a real 30 to 180 s start delay. The other gets 100000 s,
			// roughly 28 hours, so in practice one toilet is chosen per run.
			if (Random.Range(0, 2) == 1)
			{
				jackDelayWcOben = Random.Range(30f, 180f);
				jackDelayWcUnten = 100000f;
			}
			else
			{
				jackDelayWcOben = 100000f;
				jackDelayWcUnten = Random.Range(30f, 180f);
			}
		
		
		jackWcOben = transform.Find("JackBadOben").gameObject;
		jackWcOben.SetActive(false);
		animWcOben = jackWcOben.GetComponent<Animation>();
	 
		jackWcUnten = transform.Find("JackBadUnten").gameObject;
		jackWcUnten.SetActive(false);
		animWcUnten = jackWcUnten.GetComponent<Animation>();
		
		// With wcEnabled false, both toilet figures are destroyed, and jackInWcOben and
		// jackInWcUnten return at once without touching them.
		if (!wcEnabled)
		{
		    Destroy(jackWcOben);
			Destroy(jackWcUnten);
		}

		jackInTheBox = transform.Find("JackInTheBoxDoll").gameObject;
		jackAnimation = jackInTheBox.GetComponent<Animation>();
		
		highlightBox = jackInTheBox.transform.Find("JackInTheBox_M_G/M_Box").GetComponent<HighlightableObject>();
		colliderBox = jackInTheBox.transform.Find("JackInTheBox_M_G/M_Box").GetComponent<BoxCollider>();
		
		
		// firstAppearance hides the box and waits 60 to 180 s in mode 0 with its collider off.
		// Otherwise the box starts closed and usable in mode 2.
		if (firstAppearance)
		{
			jackInTheBox.SetActive(false);
			jackDelay = Random.Range(60f, 180f);
			colliderBox.enabled = false;
			mode = 0;
		}
		else
		{
			jackInTheBox.SetActive(true);
			jackAnimation.Play("stayInside");
			mode = 2;
		}

		
		 
	}
	
	
	
	
	
	
	
	
	
	
	
	
	
	void jackInWcUnten()
	{
		if (!wcEnabled)
		{return;}
		
		if (modeWcUnten == 0)			// waitForStart
		{
		    jackDelayWcUnten -= Time.deltaTime;
			if (jackDelayWcUnten <= 0)
			{
			    // This fresh 30 to 180 s draw becomes the first flush-sound interval in mode 2.
			    jackDelayWcUnten = Random.Range(30f, 180f);
			    modeWcUnten = 1;
			}
		}
		else
		if (modeWcUnten == 1)			// wcEnabled
		{
			// The jack is placed inside once deckelMode is 0. Otherwise, while the player is in
			// neither room 5 nor 6, a deckelMode of 2 sets closeWcNow on the toilet.
			if (wcUnten.deckelMode == 0)		// warteAufSpieler
			{
			    modeWcUnten = 2;
				jackWcUnten.SetActive(true);
				animWcUnten.Stop();
				animWcUnten.Play("stayInside");
			}
			else
			if (GameGlobals.roomInfo.roomID != 5 && GameGlobals.roomInfo.roomID != 6)
			{
			    if (wcUnten.deckelMode == 2)
				{
				    wcUnten.closeWcNow = true;
				}		
			}
		}
		else
		if (modeWcUnten == 2)			// wait to flush
		{
		    // While waiting for the lid, a flush sound bound to room 6 repeats every 30 to 180 s.
		    jackDelayWcUnten -= Time.deltaTime;
			if (jackDelayWcUnten < 0)
			{
			    jackDelayWcUnten = Random.Range(30f, 180f);
				MasterAudio.soundInRoomPlayAtPosition("toiletteSpuelung", jackWcUnten.transform.position, 1f, 0.01f, 6); 
			}
			// deckelMode 1 triggers the scare: the jump clip, a 0.1 screen flash, a MEDIUM shock
			// report, and two sounds. The lid collider is switched off until mode 5 turns it back
			// on.
			if (wcUnten.deckelMode == 1)		// deskelClosed
			{
			    modeWcUnten = 3;
				animWcUnten.Stop();
				animWcUnten.Play("jumpOut");
				GameGlobals.hudDisplay.showScreenFlash = true;
				GameGlobals.hudDisplay.screenFlashValue = 0.1f;
				GameGlobals.scareDetection.shockEffectCreated(ScareDetection.ShockPriority.MEDIUM, 0.5f);
				MasterAudio.soundPlayAtPosition("jackScare", jackWcUnten.transform.position, 1f, 0.01f); 
				MasterAudio.sound2DPlayClip("shockInstant", "shock_instant_04", 1f, 0.01f);
				wcUnten.colliderDeckel.enabled = false;
			}
		}
		else
		if (modeWcUnten == 3)			// waitForReturn
		{
		    // Turned off again every frame in modes 3 and 4, so it stays off even if something
		    // else enables it during the sequence.
		    wcUnten.colliderDeckel.enabled = false;
		    if (!animWcUnten.isPlaying)
			{
			    animWcUnten.Stop();
				animWcUnten.Play("returnToBox");
				modeWcUnten = 4;
				jackDelayWcUnten = 0.5f;
			}
		}
		else
		if (modeWcUnten == 4)			// waitForToiletteView
		{
		    wcUnten.colliderDeckel.enabled = false;
		    jackDelayWcUnten -= Time.deltaTime;
			if (jackDelayWcUnten <= 0)
			{
			    wcUnten.closeWcNow = true;
				MasterAudio.soundPlayAtPosition("jackBackToToilette", jackWcUnten.transform.position, 1f, 0.01f);
				modeWcUnten = 5;
			}
		}
		else
		if (modeWcUnten == 5)			// waitFinishRemoveJack
		{
		    
			if (!animWcUnten.isPlaying)
			{
			    jackWcUnten.SetActive(false);
			    wcUnten.colliderDeckel.enabled = true;
				
				// Both machines go to -1, which no branch handles, so this scare happens at most
				// once across both toilets.
				modeWcOben = -1;
				modeWcUnten = -1;
			}
		}
		
	}			
	
	
	
	
	/// <summary>
	/// Mirrors jackInWcUnten for the other toilet. Rooms 15 and 17 are the exclusion rooms, the
	/// flush sound is tied to room 17, and the return delay is 1 s instead of 0.5 s.
	/// </summary>
	void jackInWcOben()
	{
	    if (!wcEnabled)
		{return;}
		
		if (modeWcOben == 0)			// waitForStart
		{
		    jackDelayWcOben -= Time.deltaTime;
			if (jackDelayWcOben <= 0)
			{
			    jackDelayWcOben = Random.Range(30f, 180f);
			    modeWcOben = 1;
			}
		}
		else
		if (modeWcOben == 1)			// wcEnabled
		{
			if (wcOben.deckelMode == 0)		// warteAufSpieler
			{
			    modeWcOben = 2;
				jackWcOben.SetActive(true);
				animWcOben.Stop();
				animWcOben.Play("stayInside");
			}
			else
			if (GameGlobals.roomInfo.roomID != 15 && GameGlobals.roomInfo.roomID != 17)
			{
			        if (wcOben.deckelMode == 2)
				{
				    wcOben.closeWcNow = true;
				}		
			}
		}
		else
		if (modeWcOben == 2)			// wait to flush
		{
		    jackDelayWcOben -= Time.deltaTime;
			if (jackDelayWcOben < 0)
			{
			    jackDelayWcOben = Random.Range(30f, 180f);
				MasterAudio.soundInRoomPlayAtPosition("toiletteSpuelung", jackWcOben.transform.position, 1f, 0.01f, 17); 
			}
			if (wcOben.deckelMode == 1)		// deskelClosed
			{
			    modeWcOben = 3;
				animWcOben.Stop();
				animWcOben.Play("jumpOut");
				GameGlobals.hudDisplay.showScreenFlash = true;
				GameGlobals.hudDisplay.screenFlashValue = 0.1f;
				GameGlobals.scareDetection.shockEffectCreated(ScareDetection.ShockPriority.MEDIUM, 0.5f);
				MasterAudio.soundPlayAtPosition("jackScare", jackWcOben.transform.position, 1f, 0.01f); 
				MasterAudio.sound2DPlayClip("shockInstant", "shock_instant_04", 1f, 0.01f);
				wcOben.colliderDeckel.enabled = false;
			}
		}
		else
		if (modeWcOben == 3)			// waitForReturn
		{
		    wcOben.colliderDeckel.enabled = false;
		    if (!animWcOben.isPlaying)
			{
			    animWcOben.Stop();
				animWcOben.Play("returnToBox");
				modeWcOben = 4;
				jackDelayWcOben = 1f;
			}
		}
		else
		if (modeWcOben == 4)			// waitForToiletteView
		{
		    wcOben.colliderDeckel.enabled = false;
		    jackDelayWcOben -= Time.deltaTime;
			if (jackDelayWcOben <= 0)
			{
				MasterAudio.soundPlayAtPosition("jackBackToToilette", jackWcOben.transform.position, 1f, 0.01f);
			    wcOben.closeWcNow = true;
				modeWcOben = 5;
			}
		}
		else
		if (modeWcOben == 5)			// waitFinishRemoveJack
		{
		    
			if (!animWcOben.isPlaying)
			{
			    jackWcOben.SetActive(false);
			    wcOben.colliderDeckel.enabled = true;
				
				
				modeWcOben = -1;
				modeWcUnten = -1;
			}
		}
		
		
	}
	
	
	
	
	void jackInTheBoxMain()
	{
		if (mode == 0)			// waitForStart
		{
		    jackDelay -= Time.deltaTime;
			// The box only appears while the player is in neither room 15 nor room 16.
			if (jackDelay < 0 && GameGlobals.roomInfo.roomID != 15 && GameGlobals.roomInfo.roomID != 16)
			{
			    jackInTheBox.SetActive(true);
				jackAnimation.Play("stayInside");
				colliderBox.enabled = true;
				mode = 2;
			}
		} 
		else
		if (mode == 2)			// waitForInteract
		{
		    // Needs both the highlight state and a fresh Interact press from Rewired player 0.
		    // Turning the collider off keeps the sequence from being started again while it runs.
		    if (highlightBox.currentState && ReInput.players.GetPlayer(0).GetButtonDown("Interact"))
			{
			    colliderBox.enabled = false;
				jackAnimation.Stop();
				jackAnimation.Play("handle");
			    sound = MasterAudio.soundInRoomPlayAtPosition("jackMusic", jackInTheBox.transform.position, 1f, 0.01f, 16); 
				mode = 3;
			}
		} 
		else
		if (mode == 3)			// jackmusic playing
		{
		    // sound holds the jackMusic object. In Unity, a destroyed UnityEngine.Object also
		    // compares equal to null, so the jump waits until that object is gone. Until then, the
		    // handle clip restarts each time it ends.
		    if (sound == null)
			{
			    jackAnimation.Stop();
				jackAnimation.Play("jumpOut");
				sound = MasterAudio.soundInRoomPlayAtPosition("jackScare", jackInTheBox.transform.position, 1f, 0.01f, 16);
				MasterAudio.soundInRoomPlayAtPosition("jackBox", jackInTheBox.transform.position, 0.5f, 0.01f, 16);  
				// The flash shows only when the player is in room 16. The sounds play either way,
				// bound to room 16.
				if (GameGlobals.roomInfo.roomID == 16)
				{
				    GameGlobals.hudDisplay.screenFlashValue = 0.3f;
				    GameGlobals.hudDisplay.showScreenFlash = true;
				}
				mode = 4;
			}
			else
			if (!jackAnimation.isPlaying)
			{
			    jackAnimation.Play("handle");
			}
		}
		else				
		if (mode == 4)			// jackmusic finished
		{
		    // sound now holds jackScare, so the return waits for the scare sound's object to be
		    // gone.
		    if (sound == null)
			{
				jackAnimation.Stop();
				jackAnimation.Play("returnToBox");
				jackDelay = 0.5f;
				mode = 5;
			}
		}
		else
		if (mode == 5)			// waitForReturn
		{
		    jackDelay -= Time.deltaTime;
			if (jackDelay < 0)
			{
			    MasterAudio.soundInRoomPlayAtPosition("jackBox", jackInTheBox.transform.position, 0.5f, 0.01f, 16); 
			    // 5000 s parks the timer, so the lid sound plays once per return instead of every
			    // frame.
			    jackDelay = 5000;
			}
		    if (!jackAnimation.isPlaying)
			{
			    
				jackAnimation.Stop();
				jackAnimation.Play("stayInside");
		   
				colliderBox.enabled = true;
				// Returns to mode 2 with the collider on, so the box can be cranked again any
				// number of times.
				mode = 2;
			}
		}
		
	}
	       
    


	void Update () 
	{
	    // Both toilet machines run first, then the box. Either toilet machine can end both toilets
	    // by setting their modes to -1.
	    jackInWcOben();
		jackInWcUnten();
		jackInTheBoxMain();
	    	
	}




}
