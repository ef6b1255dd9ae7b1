/*
 * Plays a list of vocal samples one after another. Either create method copies the list and starts
 * the first sample at once; Update then starts the next sample once the previous vocal object is
 * gone, and destroys its own GameObject after the last.
 */
using UnityEngine;

public class VocalListPlay : MonoBehaviour
{
    public MasterAudio.VocalListTyp[] vocalList;
    private float voiceVolume;
    public int current;
    public int numSamples;
    private GameObject vocal;

	public void createList(MasterAudio.VocalListTyp[] vocals, float volume)
	{
	  voiceVolume = volume;
	  
	  vocalList = new MasterAudio.VocalListTyp[vocals.Length];
	  
	  for(int i=0; i<vocals.Length; i++)
	  {
	    vocalList[i] = vocals[i];
	  }
	  
	  current = 0;
	  numSamples = vocals.Length;
	  
	  // The array must hold at least one entry, since the first sample starts here.
	  vocal = MasterAudio.vocalPlayAtPositionAndFollowTransform(vocalList[current].vocalID, vocalList[current].parent, vocalList[current].localPosition, voiceVolume);
	}
	
	public void createListSinglePosition(VocalManager.VocalSample[] vocals,Vector3 position,Transform parent, float volume)
	{
	  voiceVolume = volume;
	  
	  vocalList = new MasterAudio.VocalListTyp[vocals.Length];
	  
	  for(int i=0; i<vocals.Length; i++)
	  {
	    // Every entry shares the one position and parent.
	    vocalList[i]= new MasterAudio.VocalListTyp();
	    vocalList[i].vocalID = vocals[i];
	    vocalList[i].localPosition = position;
	    vocalList[i].parent = parent;
	  }
	  
	  current = 0;
	  numSamples = vocals.Length;
	  
	  vocal = MasterAudio.vocalPlayAtPositionAndFollowTransform(vocalList[current].vocalID, vocalList[current].parent, vocalList[current].localPosition, voiceVolume);
	  
	  
	}

	// Update is called once per frame
	void Update () {
	  // Unity reports a destroyed GameObject as null, so this fires once the current sample's
	  // object is gone or when none was returned.
	  if(vocal == null)
	  {
	    current++;
	    
	    if(current>=numSamples)
	    {
	      Destroy(gameObject);
	    }
	    else
	    {
	      vocal = MasterAudio.vocalPlayAtPositionAndFollowTransform(vocalList[current].vocalID, vocalList[current].parent, vocalList[current].localPosition, voiceVolume);
	    }
	  }
	}
	
	
}
