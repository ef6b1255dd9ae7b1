/*
 * Holds per-bus volume levels: Awake registers this component in MasterAudio.busControl, marks
 * every bus active with its enum name, and loads the inspector's volume definitions into a lookup
 * that GetVolume scales by globalAttenuation.
 */
using UnityEngine;
using System.Collections.Generic;


public class BusControl : MonoBehaviour
{


    public bool[] busActive;
    public string[] busName;

    public BusVolume[] busVolumeDefinition;
    public float globalAttenuation = 0.5f;


    Dictionary<MasterAudio.BUSNAME, float> busVolumes = new Dictionary<MasterAudio.BUSNAME, float>();    
   
    void Awake()
    {
        MasterAudio.busControl = gameObject.GetComponent<BusControl>();

        // NONE is the last enum value (28), so its number equals the count of real busses.
        MasterAudio.numBusses = (int) MasterAudio.BUSNAME.NONE ;
        busActive = new bool[MasterAudio.numBusses];
        busName   = new string[MasterAudio.numBusses];

        for (int i = 0; i < MasterAudio.numBusses;i++ )
        {
            busActive[i] = true;
            busName[i] = ((MasterAudio.BUSNAME) i).ToString();
        }


        for (int i = 0; i < busVolumeDefinition.Length; i++)
        {
            // Dictionary.Add throws if two definitions share a busId.
            busVolumes.Add(busVolumeDefinition[i].busId,busVolumeDefinition[i].busVolume);
        }

      
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    public void Update()
    {
        // nur fuer DEBUG
        if (Application.isEditor)
        {        
            // Editor only: definitions are recopied every frame so inspector edits apply live.
            for (int i = 0; i < busVolumeDefinition.Length; i++)
            {
                busVolumes[busVolumeDefinition[i].busId] =  busVolumeDefinition[i].busVolume;
            }
        }
    }

    public float GetVolume(MasterAudio.BUSNAME bus)
    {
        if (busVolumes.ContainsKey(bus))
        {
            return busVolumes[bus] * globalAttenuation;
        }
        else
        {
            Debug.LogError("No volume set for bus " + bus);
            // A bus without a definition falls back to full volume, e.g. 1.0 × 0.5 = 0.5 with the
            // default attenuation.
            return 1.0f * globalAttenuation;
        }
    }
}
