/*
 * Watches one vocal's AudioSource each frame: destroys its GameObject when playback ends,
 * otherwise pulls the shared music ducking volume down and sets the voice volume from the vocal
 * master and bus volumes, or silences it while the bus is inactive.
 */
using UnityEngine;

public class VocalPlay : MonoBehaviour {
	public AudioSource audioSource;
	public MasterAudio.BUSNAME bus = MasterAudio.BUSNAME.VOCAL;
	public float volume =0.0f;
	
    void Update ()
    {
        if (audioSource.isPlaying == false)
        {
         Destroy(this.gameObject);
        }
        else
        {
           if(MasterAudio.masterAudioController.useMusicDucking==true)
           {
           		// Falls by 2 per second and stops at 0.66; e.g. from 1.0 the floor is reached
           		// after 0.17 s.
           		MasterAudio.masterAudioController.musicDuckingVolume -= Time.deltaTime*2.0f;
           		
           		if(MasterAudio.masterAudioController.musicDuckingVolume<0.66f)
           		{
           			MasterAudio.masterAudioController.musicDuckingVolume =0.66f;
           		}
           }
           
           
           if(MasterAudio.busControl.busActive[(int)bus]==true)
           {
           	  audioSource.volume =volume*MasterAudio.masterAudioController.vocalMasterVolume*MasterAudio.busControl.GetVolume(MasterAudio.BUSNAME.VOCAL);
           }
           else
           {
           	audioSource.volume = 0.0f;
           }
           
        }
    }
    
    
    
}
