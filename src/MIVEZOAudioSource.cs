/*
 * Plays one clip as a 3D sound through a child AudioSource created on demand, driven by the
 * playNow and stopNow request flags that Update consumes each frame. sourceIsActive marks that the
 * sound is wanted and isPlaying that a child source exists. Update creates the child only while
 * the main camera is within maxDistToCamera, destroys it when out of range or when a one-shot
 * finishes, and keeps looping sounds wanted so they restart on return. Each frame the volume is
 * rebuilt from clip, master, bus, fade-in, distance rolloff and room factors. Start must run
 * first, since it caches the audio controller and picks the detect target and room.
 */
using System;
using UnityEngine;

public class MIVEZOAudioSource : MonoBehaviour
{
	
	public AudioClip soundFile;
	public float sfxVolume = 1f;
	public float minDistance = 10f;
	public float maxDistToCamera = 50f;
	public MasterAudio.BUSNAME bus = MasterAudio.BUSNAME.EFFECTS;
	
	/// <summary>
	/// True while the sound is wanted, even with no child source, as with a looping sound waiting
	/// out of range; Update creates a child only when this is true and isPlaying is false.
	/// </summary>
	public bool sourceIsActive;
   /// <summary>
   /// One-frame request: Update clears it at its end, so a request is handled or dropped in the
   /// first Update that sees it.
   /// </summary>
   public bool playNow = false;
   public bool stopNow = false;

	public float fadeInTime =0.01f;

	/// <summary>
	/// True while a child AudioSource made by createNewAudioSource exists.
	/// </summary>
	public bool isPlaying = false;
   public bool playOnActivate = false;
   public bool loopSound = false;
   /// <summary>
   /// Lets a started child keep playing after the camera leaves maxDistToCamera.
   /// </summary>
   public bool dontStopOutOfRange=false;
	public AudioRolloffMode rollOfMode;
	public float pitch=1.0f;
	public float dopplerLevel=0.1f;
	public float panLevel = 1.0f;
	public float spread = 0.0f;
	
	[Header("Play only in Rooms - by roomID")]
	public int roomID = -1;
	public bool playBasedOnRooms = false;
	
	[Header("Start Sound when transform in Range")]
	public bool playOnceWhenInRage = false;
	public Transform transformToDetect = null;
	public float transformDistance = 1.0f;
	public float fadeRangeMultiplier = 0.5f;
	/// <summary>
	/// 0 waits for transformToDetect to come within transformDistance; 1 after triggering, and back
	/// to 0 only once playback stopped and the target left the radius, so each entry plays once.
	/// </summary>
	private int playInRangeMode=0;
	
	
	/// <summary>
	/// fadeVolume climbs from 0 to 1 while fadeTimer counts down from fadeInTime; both reset
	/// whenever a sound starts or is stopped.
	/// </summary>
	private float fadeVolume = 0.0f;
	private float fadeTimer=0.0f;

   public bool randomizeStartPosition = false;
   
	/// <summary>
	/// Child object owning the AudioSource; made anew on each start and destroyed on stop or out of
	/// range.
	/// </summary>
	[HideInInspector]public GameObject audioSourceObj;
	[HideInInspector]public AudioSource audioSource;
	
	private MasterAudioController masterAudioController;
	
	void Start ()
	{
		masterAudioController = MasterAudio.masterAudioController;
		
		stopNow    = false;
		isPlaying  = false;
		sourceIsActive = false;
		
		
		// playOnActivate becomes a one-time start request and is then cleared.
		if (playOnActivate == true)
		{
			playNow = true;
		}
		else
		{
			playNow = false;
		}
		
		playOnActivate = false;
		
		
		
		fadeVolume = 0.0f;

		fadeTimer = fadeInTime;
		
		// Without an explicit target, the range trigger watches the main camera.
		if(transformToDetect==null)
		{
			transformToDetect = Camera.main.transform;
		}
		
		// A room-based source without a roomID looks its room up from its own position; a failed
		// lookup only logs an error.
		if(playBasedOnRooms==true && roomID==-1)
		{
			roomID = GameGlobals.roomInfo.getRoomIDForPosition(this.transform.position);
			
			if(roomID==-1)
			{
				Debug.LogError("MIVEZOAudioSource - mussing Room ID - Autodectect failed");
				
			}
		}
		
		// Sources not based on rooms keep a factor of 1 in the volume product.
		roomVolume = 1.0f;
	}
	
	/// <summary>
	/// Full volume out to minDistance plus fadeRange, then a linear fall to 0 over another
	/// fadeRange. E.g. min 10, max 50, multiplier 0.5: fadeRange 20, so 30 m gives 1, 40 m gives 1
	/// - (40-10-20)/20 = 0.5, and 50 m or more gives 0. When maxDistToCamera is not above
	/// minDistance the result stays 1.
	/// </summary>
	public float calculateDistanceRolloff()
	{
		
		
		float rolloff = 1.0f;
		
		if(maxDistToCamera>minDistance)
		{
			
			float distanceRange = (maxDistToCamera-minDistance);
			
			float dist = (transform.position - Camera.main.transform.position).magnitude;
			
			dist = dist - minDistance;
			
			float fadeRange = (distanceRange)*fadeRangeMultiplier;
			
			dist = dist - fadeRange;
			
			dist = Mathf.Max(0.0f,dist);
			dist = dist / fadeRange;
			

			rolloff = 1.0f-Mathf.Min(1.0f, dist);
		
		}
	
		return(rolloff);
		
	}
	
	/// <summary>
	/// The starting volume uses the current fadeVolume, 0 on a fresh start, so the clip begins
	/// silent and Update's fade brings it in.
	/// </summary>
	void createNewAudioSource()
	{
	   
   	  audioSourceObj = new GameObject("MIVEZOAudioSource");
	  audioSource = audioSourceObj.AddComponent<AudioSource>();

	  audioSource.volume = sfxVolume * masterAudioController.soundFXMasterVolume*fadeVolume*MasterAudio.busControl.GetVolume(bus)*calculateDistanceRolloff();
     audioSource.maxDistance = maxDistToCamera;
	  audioSource.minDistance = minDistance;
	  audioSource.clip = soundFile;
	  audioSource.loop = loopSound;
	  audioSource.pitch=pitch;
	  
	  audioSource.rolloffMode = rollOfMode;
	  audioSource.dopplerLevel=dopplerLevel;
	  audioSource.panStereo=panLevel;
	  // Fully 3D, so the engine's own attenuation between minDistance and maxDistance applies on
	  // top of calculateDistanceRolloff.
	  audioSource.spatialBlend = 1;
	  audioSource.spread=spread;
	 
	  audioSourceObj.transform.parent = gameObject.transform;
	  audioSourceObj.transform.localPosition = Vector3.zero;

	  
	  // The filter exists only for room-based sources, which calculationRoomSound needs; it starts
	  // wide open until room values are applied.
	  if(playBasedOnRooms == true)
	  {
	 	 //create low pass filter
	 	 lowPassFilter = audioSourceObj.AddComponent<AudioLowPassFilter>();
	 	 lowPassFilter.cutoffFrequency = 22000;
	 	 lowPassFilter.lowpassResonanceQ = 1;
	  }

      if (randomizeStartPosition)
      {
          // Needs a clip; picks a start time between 0 and the clip length.
          audioSource.time=UnityEngine.Random.Range(0, audioSource.clip.length);
      }
     
	  audioSource.Play();
	  
	  playNow = false;
	  isPlaying = true;
	}
	
	
	/// <summary>
	/// Squared comparison with the main camera, avoiding a square root; true only strictly inside
	/// maxDistToCamera.
	/// </summary>
	bool playerInRange()
	{
	   return((gameObject.transform.position - Camera.main.transform.position).sqrMagnitude  < maxDistToCamera*maxDistToCamera);
	}
	
	[Header("Debug Stuff Room Volume Controll")]
	public float roomOldVolume=0.0f;
	public float roomNewVolume=0.0f;
	public float roomVolume=0.0f;
	
	private AudioLowPassFilter lowPassFilter;

	/// <summary>
	/// Without a culling system the source gives up rooms for good. Otherwise the connection type
	/// for roomID is read, and every branch copies the system's room volume and low-pass settings.
	/// </summary>
	void calculationRoomSound()
	{
		if(MasterAudio.roomCullingSystem==null)
		{
			playBasedOnRooms = false;
			return;
		}
		
		RoomAudioDefinition.ConnectionType connectionType;
		connectionType = MasterAudio.roomCullingSystem.getRoomConnectionType(roomID);
		
		if(connectionType == RoomAudioDefinition.ConnectionType.DIRECT)
		{
			//inside
			roomVolume=MasterAudio.roomCullingSystem.roomVolume;
			lowPassFilter.lowpassResonanceQ = MasterAudio.roomCullingSystem.lowPassResonance;
	 		lowPassFilter.cutoffFrequency = MasterAudio.roomCullingSystem.lowPassCutoff;
		}
		else if(connectionType == RoomAudioDefinition.ConnectionType.WALL)
		{
			//behind wall
			roomVolume=MasterAudio.roomCullingSystem.roomVolume;
			lowPassFilter.lowpassResonanceQ = MasterAudio.roomCullingSystem.lowPassResonance;
	 		lowPassFilter.cutoffFrequency = MasterAudio.roomCullingSystem.lowPassCutoff;
		}
		else if(connectionType == RoomAudioDefinition.ConnectionType.DOOR)
		{
			//behind door
			roomVolume=MasterAudio.roomCullingSystem.roomVolume;
			lowPassFilter.lowpassResonanceQ = MasterAudio.roomCullingSystem.lowPassResonance;
	 		lowPassFilter.cutoffFrequency = MasterAudio.roomCullingSystem.lowPassCutoff;
		}
		else
		{
			roomVolume=MasterAudio.roomCullingSystem.roomVolume;
			lowPassFilter.lowpassResonanceQ = MasterAudio.roomCullingSystem.lowPassResonance;
	 		lowPassFilter.cutoffFrequency = MasterAudio.roomCullingSystem.lowPassCutoff;
		}
	}

   // Update is called once per frame
   void Update ()
   {
   
      if(playOnceWhenInRage==true)
      {
   	   if(playInRangeMode == 0)
   	   {
   	   	 if((transformToDetect.position - transform.position).sqrMagnitude < transformDistance*transformDistance)
   	   	 {
   	   		 playInRangeMode=1;
   	   		 playNow = true;
   	   	 }
   	   }
   	   else //==1
   	   {
   	   
   	   	  if(isPlaying==false)
   	   	  {
	

   	   	     if((transformToDetect.position - transform.position).sqrMagnitude > transformDistance*transformDistance)
   	   	     {
   	   		    playInRangeMode=0;
   	   	     }
   	   	  }
   	   }
      }
      
	   // Stop runs before start, so a stop and play in the same frame restart the sound from
	   // silence.
	   if (stopNow == true)
	   {
	      if(audioSourceObj!=null )
	      {
	         
	         Destroy(audioSourceObj);
	         isPlaying = false;
	       
	         fadeVolume = 0.0f;
	         fadeTimer = fadeInTime;
	      }
	      sourceIsActive = false;
	      
	      stopNow=false;
	      
	      
	   }
	   
	   if (sourceIsActive == false)
	   {
	     if(playNow == true)
	     {
	        //start playing
	        
	        fadeVolume = 0.0f;

     		fadeTimer = fadeInTime;
     		
	        playNow = false;
	        
	        // Out of range at the start: a looping sound stays wanted and is created later when
	        // the camera comes near; a one-shot is dropped.
	        if (playerInRange() == true)
	        {
	          sourceIsActive = true;
	          createNewAudioSource();
	        }
	        else
	        {
	            if (loopSound == true)
	            {
	              sourceIsActive = true;
	            }
	            else
	            {
	              sourceIsActive = false;
	            }
	        }
	     }
	   }
	   else if (sourceIsActive == true)
	   {
	   
	   	  // Linear fade-in adding deltaTime/fadeInTime each frame, capped at 1; e.g. fadeInTime
	   	  // 0.5 at 60 fps adds about 0.033 per frame and reaches 1 after about 30 frames.
	   	  if(fadeTimer > 0.0f)
	   	  {
	   	  	fadeVolume+=(1.0f/fadeInTime)*Time.deltaTime;
	   	  	fadeTimer-=Time.deltaTime;
	   	  	fadeVolume = Mathf.Min(fadeVolume,1.0f);
	   	  }
	   
	   
	      // A wanted sound with no child, such as a looping sound that was out of range, is
	      // created once the camera is in range.
	      if(isPlaying==false)
	      {
	   		
	   		if (playerInRange() == true)
	      	{
	               createNewAudioSource();
	      	}
	      	else
	      	{
	         	 if (loopSound == false)
	         	 {
	            	sourceIsActive = false;
	         	 }
	         	
	      	}
	      
	      }
	      else
	      {
	         // Pitch and volume are reapplied every frame so master, bus and fade changes take
	         // effect while playing; room values are read first because roomVolume is a factor.
	         audioSource.pitch=pitch;
	         
	         //playOnRooms
		      if(playBasedOnRooms == true)
		      {
		      	calculationRoomSound();
		      }
	         audioSource.volume = sfxVolume * masterAudioController.soundFXMasterVolume*fadeVolume*MasterAudio.busControl.GetVolume(bus)*calculateDistanceRolloff()*roomVolume;
		      audioSource.dopplerLevel=dopplerLevel;
		      audioSource.panStereo=0.0f;//human sounds always stereo pan =0
		      audioSource.spread = spread;
		      
		      
		      // An inactive bus silences the source without stopping it.
		      if(MasterAudio.busControl.busActive[(int)bus]==false)
		      {
		      	audioSource.volume = 0.0f;
		      }
	         
	         
	         if (playerInRange() == true)
	         {
	            audioSource.loop = loopSound; //if loop sound is set from ouside after play has started

	            if (loopSound == true)
	            {
	               // Unity reports a destroyed object as null, so a looping sound whose child was
	               // destroyed is recreated here.
	               if (audioSourceObj == null)
	               {
	             		createNewAudioSource();
	               }
	            }
	            else
	            {
		            // A finished one-shot is torn down and reset so it can be requested again.
		            if (audioSource.isPlaying == false)
		            {
		               
		               Destroy(audioSourceObj);//destroying speaker
		               audioSourceObj = null;
		               isPlaying = false;
		               sourceIsActive = false;
		               
		               fadeVolume = 0.0f;
		     			fadeTimer = fadeInTime;
		            
		            }
	            }
	         }
	         else
	         {
	            // Leaving the range destroys the child; a looping sound stays wanted and restarts
	            // on return.
	            if (dontStopOutOfRange == false)
	            {
	                
	               if (audioSourceObj != null)
	               {
	         			Destroy(audioSourceObj); //destroying speaker
	         			audioSourceObj = null;
	         			isPlaying = false;
	               }
	            
	               if (loopSound == false)
	               {
	            		sourceIsActive = false;
	            	}
	            }
	         }
	       }
	       
	   }
	   
	   
	   // Requests never carry over to the next frame.
	   stopNow = false;
	   playNow = false;
	   
	   
	}
	
   
}
