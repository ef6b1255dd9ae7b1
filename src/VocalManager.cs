/*
 * Loads every vocal clip at Start and plays them on request by cloning two template children:
 * "_vocal", whose clone gets a clip and a VocalPlay that watches it, and "_vocalList", whose
 * clone's VocalListPlay steps through several samples. Clips come from Resources by enum name
 * under the chosen voice language's path and are indexed by VocalSample value. play lets one vocal
 * run at a time through lastVocal and sets distances and volume by 3D mode. Start must run before
 * any play call.
 */
using UnityEngine;

public class VocalManager : MonoBehaviour {
    /// <summary>
    /// Each name is also the clip's file name under the language path; ID_END marks the count and
    /// has no clip. A value indexes the vocals array, so new samples go before ID_END.
    /// </summary>
    public enum VocalSample
    {

		ID_HUSBAND_01,
		ID_HUSBAND_02,
		ID_HUSBAND_03,
		ID_HUSBAND_04,
		ID_HUSBAND_05,
		ID_HUSBAND_06,
		ID_HUSBAND_07,
		ID_HUSBAND_08,
		ID_HUSBAND_09,
		ID_HUSBAND_CALL_01,
		ID_HUSBAND_CALL_02,
		ID_HUSBAND_CALL_03,
		ID_HUSBAND_CALL_04,
		ID_HUSBAND_CALL_05,
		ID_HUSBAND_CALL_06,
		ID_NEIGHBOR_01,
		ID_NEIGHBOR_01b,
		ID_NEIGHBOR_01c,
		ID_NEIGHBOR_02,
		ID_NEIGHBOR_03,
		ID_NEIGHBOR_04,
		ID_NEIGHBOR_05,
		ID_NEIGHBOR_06,
		ID_POLICE_01,
		ID_POLICE_02,
		ID_POLICE_03,
		ID_POLICE_04,
		ID_POLICE_05,
		ID_WIFE_01,
		ID_WIFE_02,
		ID_WIFE_03,
		ID_WIFE_04,
		ID_WIFE_05,
		ID_WIFE_06,
		ID_WIFE_07,
		ID_WIFE_08,
		ID_WIFE_09,
		ID_WIFE_10,
		ID_WIFE_11,
		ID_WIFE_12,
		ID_WIFE_13,
		ID_WIFE_14,
		ID_WIFE_15,
		ID_WIFE_16,
		ID_WIFE_17,
		ID_WIFE_18,
		ID_WIFE_19,
		ID_WIFE_20,
		ID_WIFE_21,
		ID_WIFE_22,
		ID_WIFE_23,
		ID_WIFE_24,
		ID_WIFE_25,
		ID_WIFE_26,
		ID_WIFE_27,
		ID_WIFE_28,
		ID_WIFE_29,
		ID_WIFE_30,
		ID_WIFE_31,
		ID_WIFE_32,
		ID_WIFE_32b,
		ID_WIFE_32c,
		ID_WIFE_33,
		ID_WIFE_34,
		ID_WIFE_35,
		ID_WIFE_36,
		ID_WIFE_37,
		ID_WIFE_38,
		ID_WIFE_39,
		ID_WIFE_40,
		ID_WIFE_41,
		ID_WIFE_42,
		ID_WIFE_43,
		ID_WIFE_44,
		ID_WIFE_45,
		ID_WIFE_46,
		ID_WIFE_47,
		ID_WIFE_48,
		ID_WIFE_49,
		ID_WIFE_50,
		ID_WIFE_51,
		ID_WIFE_52,
		ID_NOTIZ_01_2,
		ID_NOTIZ_01_3,
		ID_NOTIZ_01_4,
		ID_NOTIZ_02_2,
		ID_NOTIZ_02_3,
		ID_NOTIZ_02_4,
		ID_NOTIZ_02_5,
		ID_NOTIZ_02_6,
		ID_NOTIZ_02_7,
		ID_NOTIZ_02_8,
		ID_NOTIZ_03_2,
		ID_NOTIZ_03_3,
		ID_NOTIZ_03_4,
		ID_NOTIZ_03_5,
		ID_NOTIZ_03_6,
		ID_NOTIZ_03_7,
		ID_NOTIZ_04_1,
		ID_NOTIZ_05_1,
		ID_NOTIZ_06_2,
		ID_NOTIZ_06_3,
		ID_NOTIZ_06_4,
		ID_NOTIZ_06_5,
		ID_NOTIZ_06_6,
		ID_NOTIZ_07_2,
		ID_NOTIZ_07_3,
		ID_NOTIZ_07_4,
		ID_NOTIZ_07_5,
		ID_NOTIZ_07_6,
		ID_NOTIZ_07_7,
		ID_NOTIZ_08_1,
		ID_NOTIZ_08_2,
		ID_NOTIZ_08_3,
		ID_NOTIZ_08_4,
		ID_NOTIZ_08_5,
		ID_NOTIZ_08_6,
		ID_NOTIZ_09_2,
		ID_NOTIZ_09_3,
		ID_NOTIZ_09_4,
		ID_NOTIZ_09_5,
		ID_NOTIZ_09_6,
		ID_NOTIZ_10_2,
		ID_NOTIZ_10_3,
		ID_NOTIZ_10_4,
		ID_NOTIZ_10_5,
		ID_NOTIZ_11_2,
		ID_NOTIZ_11_3,
		ID_NOTIZ_11_4,
		ID_NOTIZ_11_5,
		ID_NOTIZ_11_6,
		ID_NOTIZ_11_7,
		ID_NOTIZ_11_8,
		ID_NOTIZ_12_2,
		ID_NOTIZ_12_3,
		ID_NOTIZ_12_4,
		ID_NOTIZ_12_5,
		ID_NOTIZ_13_2,
		ID_NOTIZ_13_3,
		ID_NOTIZ_13_4,
		ID_NOTIZ_13_5,
		ID_NOTIZ_13_6,
		ID_NOTIZ_13_7,
		ID_NOTIZ_13_8,
		ID_NOTIZ_14_2,
		ID_NOTIZ_14_3,
		ID_NOTIZ_14_4,
		ID_NOTIZ_14_5,
		ID_NOTIZ_15_2,
		ID_NOTIZ_15_3,
		ID_NOTIZ_15_4,
		ID_NOTIZ_15_5,
		ID_NOTIZ_15_6,
		ID_NOTIZ_15_7,
		ID_NOTIZ_15_8,
		ID_NOTIZ_16_2,
		ID_NOTIZ_16_3,
		ID_NOTIZ_16_4,
		ID_NOTIZ_16_5,
		ID_NOTIZ_16_6,
		ID_NOTIZ_16_7,
		ID_NOTIZ_16_8,
		ID_NOTIZ_16_9,
		ID_NOTIZ_17_2,
		ID_NOTIZ_17_3,
		ID_NOTIZ_17_4,
		ID_NOTIZ_17_5,
		ID_NOTIZ_18_2,
		ID_NOTIZ_18_3,
		ID_NOTIZ_18_4,
		ID_NOTIZ_18_5,
		ID_NOTIZ_18_6,
		ID_NOTIZ_18_7,
		ID_NOTIZ_18_8,
		ID_NOTIZ_19_2,
		ID_NOTIZ_19_3,
		ID_NOTIZ_19_4,
		ID_NOTIZ_19_5,
		ID_NOTIZ_19_6,
		ID_NOTIZ_19_7,
		ID_NOTIZ_19_8,
		ID_NOTIZ_19_9,
		ID_NOTIZ_20_2,
		ID_NOTIZ_20_3,
		ID_NOTIZ_20_4,
		ID_NOTIZ_20_5,
		ID_NOTIZ_20_6,
		ID_NOTIZ_20_7,
		ID_NOTIZ_20_8,
		ID_NOTIZ_B_07_1,
		ID_NOTIZ_B_09_1,
		ID_NOTIZ_B_09_2,
		ID_NOTIZ_B_09_3,
		ID_NOTIZ_B_09_4,
		ID_NOTIZ_B_09_5,
		ID_NOTIZ_B_11_1,
		ID_NOTIZ_B_12_1,
		ID_NOTIZ_B_12_2,
		ID_NOTIZ_B_12_3,
		ID_NOTIZ_B_12_4,
		ID_NOTIZ_B_12_5,
		ID_NOTIZ_B_13_2,
		ID_NOTIZ_B_13_3,
		ID_NOTIZ_B_14_1,
		ID_NOTIZ_B_14_2,
		ID_NOTIZ_B_14_3,
		ID_NOTIZ_B_15_1,
		ID_NOTIZ_B_15_2,
		ID_NOTIZ_B_16_2,
		ID_NOTIZ_B_16_3,
		ID_NOTIZ_B_16_4,
		ID_NOTIZ_B_20_1,
		ID_NOTIZ_C_20_2,
		ID_NOTIZ_C_20_3,
		ID_NOTIZ_C_20_4,
		ID_NOTIZ_C_20_5,
		ID_NOTIZ_C_20_6,
		ID_NOTIZ_C_20_7,
		ID_END
		}

	/// <summary>
	/// Resources folder paths for the German, English and French clips.
	/// </summary>
	public string vocalFilesPathDE;
	public string vocalFilesPathEN;
	public string vocalFilesPathFR;
	public VocalManager.VocalSample vocalSample;
	public AudioClip[] vocals;
	private string[] vocalsIDs;
	private GameObject vocal;
	private GameObject vocalList;
	/// <summary>
	/// Most recent vocal object; Unity reports it null once destroyed, which VocalPlay does when
	/// its clip ends.
	/// </summary>
	private GameObject lastVocal;
	private Transform baseParent;

	// Use this for initialization
	void Start () {
		
	    // Only German menus select German voices; every other language selects English.
	    if(Settings.language == Language.German)
	    {
	      	MasterAudio.masterAudioController.vocalLanguage = MasterAudioController.VocalLanguage.German;
	    }
	    else
	    {
	      	MasterAudio.masterAudioController.vocalLanguage = MasterAudioController.VocalLanguage.English;
	    }
	    	
	  
		// ID_END's value sizes the table, giving one name per sample, indexed by value.
		vocalsIDs = new string[(int)VocalSample.ID_END];
		
		for(int i=0; i<vocalsIDs.Length; i++)
		{
		  	vocalsIDs[i] =  ((VocalSample)i).ToString();
		}
	  
	  	// Templates cloned by play and by the list methods.
	  	vocal = transform.Find("_vocal").gameObject;
	    vocalList = transform.Find("_vocalList").gameObject;
	  	vocals = new AudioClip[vocalsIDs.Length];
	  
	
  	    for(int i=0; i<vocalsIDs.Length; i++)
  	    {
			if(MasterAudio.masterAudioController.vocalLanguage == MasterAudioController.VocalLanguage.German)
			{
				// A missing or non-clip asset leaves a null entry.
				vocals[i] = Resources.Load(vocalFilesPathDE + "/"+vocalsIDs[i]) as AudioClip;
		  	}
		  	else if(MasterAudio.masterAudioController.vocalLanguage == MasterAudioController.VocalLanguage.French)
		  	{ 
				vocals[i] = Resources.Load(vocalFilesPathFR + "/"+vocalsIDs[i]) as AudioClip;
		  	}
		  	else //English Language
		  	{
				vocals[i] = Resources.Load(vocalFilesPathEN + "/"+vocalsIDs[i]) as AudioClip;
		  	}
	    }
	  
	  
	    baseParent = gameObject.transform;
	
	}
	
	

	/// <summary>
	/// Returns the new vocal, the still-living previous one, or null when skipped for distance. The
	/// parent argument is replaced: 3D vocals go under the manager, others under the main camera.
	/// </summary>
	public GameObject play(int vocalID, Vector3 position, Transform parent, float volume, bool is3Dsound, bool ignoreDistance)
	{
		
		if(is3Dsound)
		{
		   parent = baseParent;
		}
		else
		{
		   parent = Camera.main.transform;
		}
		
		// While the previous vocal exists, this request is ignored and that object is returned.
		if(lastVocal != null)
		{
		   return(lastVocal);
		}
		
		GameObject newVocal = Instantiate(vocal);
		lastVocal = newVocal;
		
		AudioSource audioSource = newVocal.GetComponent<AudioSource>();
		audioSource.clip = vocals[vocalID];
		newVocal.name = "vocal";
		
		newVocal.transform.parent = parent;
		// Set after parenting, so this is a world position that then follows the parent.
		newVocal.transform.position = position;
	
		// Near-only 3D vocals farther than 50 units from the camera are not created; the squared
		// check compares against 2500.
		if(is3Dsound == true && ignoreDistance == false)
		{
		    
		    //definition: create only near vocals
		    if((newVocal.transform.position - Camera.main.transform.position).sqrMagnitude > 50.0f*50.0f)
		    {
		        Destroy(newVocal) ;
		        return(null);
		    }
		}
		
		
		// VocalPlay takes the source and base volume to keep the volume current and destroy the
		// object when playback ends.
		newVocal.GetComponent<VocalPlay>().audioSource = audioSource;
		newVocal.GetComponent<VocalPlay>().volume = volume;
		newVocal.SetActive(true);
		
		// 3D vocals carry 1 to 10 units, or 15 to 150 when distance is ignored; others 15 to 250
		// with spatialBlend 0.3, mostly 2D.
		if(is3Dsound == true)
		{
			if(ignoreDistance == true)
			{
				audioSource.minDistance = 15.0f;
				audioSource.maxDistance = 150.0f;
			}
			else
			{
				audioSource.minDistance = 1.0f;
				audioSource.maxDistance = 10.0f;
			}
		}
		else
		{
			audioSource.minDistance = 15.0f;
			audioSource.maxDistance = 250.0f;
			
			audioSource.spatialBlend=0.3f;
		}
		// The same product VocalPlay reapplies each frame while the bus is active.
		audioSource.volume = volume*MasterAudio.masterAudioController.vocalMasterVolume*MasterAudio.busControl.GetVolume(MasterAudio.BUSNAME.VOCAL);
		
		audioSource.Play();
		
		
		
		return (newVocal);
	}
	
	/// <summary>
	/// A null parent falls back to the main camera; the list object itself always hangs under the
	/// camera, and each sample plays at localPosition under parent.
	/// </summary>
	public GameObject playListAtSinglePosition(VocalManager.VocalSample[] vocalPlayList, Vector3 localPosition, Transform parent, float volume)
	{
	  	if(parent==null)
	  	{
	  		
	  	 	parent = Camera.main.transform.transform;
	  		
	  	}

		GameObject newVocalList = Instantiate(vocalList);
	  
	  
  	    newVocalList.transform.parent = Camera.main.transform;

	    newVocalList.GetComponent<VocalListPlay>().createListSinglePosition(vocalPlayList,localPosition, parent ,volume);
	    newVocalList.SetActive(true);

		return(newVocalList);
	}
	
	/// <summary>
	/// Each entry carries its own parent and position.
	/// </summary>
	public GameObject playListAtPosition(MasterAudio.VocalListTyp[] vocalPlayList, float volume)
	{
		GameObject newVocalList = Instantiate(vocalList);
	  
	  
  	    newVocalList.transform.parent = Camera.main.transform;

	    newVocalList.GetComponent<VocalListPlay>().createList(vocalPlayList,volume);
	    newVocalList.SetActive(true);

		return(newVocalList);
	}

	/// <summary>
	/// Linear search over the enum names; an unknown name logs an error and yields 0, the first
	/// sample.
	/// </summary>
	private int getIDFromString(string vocalName)
	{
	  for(int i=0; i<vocalsIDs.Length; i++)
	  {
	    if(vocalsIDs[i] == vocalName)
	    {
	      return (i);
	    }
	  }
	  
	  Debug.LogError("Vocal Manager: Could not find vocal Sample named: "+vocalName);
	  return (0);
	}
	
	/// <summary>
	/// Plays as a non-3D vocal with no distance limit, so play parents it to the main camera
	/// whatever parent is given.
	/// </summary>
	public GameObject playByStringname(string vocalName, Vector3 localPosition, Transform parent, float volume)
	{
	  int id = getIDFromString(vocalName);
	  
	  return(play( id, localPosition, parent, volume, false, false));
	}

  
}
