/*
 * Bakes reflection cubemaps on request at runtime from positions taken from child probes. Setting
 * createLightOffNow renders every light-off cubemap, while setting createLightOnNow renders only
 * the light-on cubemap for roomID. Start collects probe positions by room ID from the children of
 * Probes. Update runs a three-state machine in which mode 0 validates the request and the next
 * frame does the rendering. A request is refused while the LOD manager or RoomInfo light culling
 * is active.
 */
using UnityEngine;

public class ReflectionProbeCreator : MonoBehaviour {

    public bool createLightOffNow = false;
    public bool createLightOnNow = false;

    public int roomID;

    public Cubemap[] cubemapsLightsOff;
    public Cubemap[] cubemapsLightsOn;

    private Camera reflectionCamera;
    private int mode;

    /// <summary>
    /// Indexed by room ID (0..127); rooms without a probe keep Vector3.zero, and for a duplicate ID
    /// the later child's position wins.
    /// </summary>
    private Vector3[] reflectionProbePositions;

    void Start()
    {
        reflectionCamera = transform.Find("ReflectionCamera").GetComponent<Camera>();

        Transform probes = transform.Find("Probes");

        reflectionProbePositions = new Vector3[128];

        foreach(Transform probe in probes)
        {
            int probeRoomID = probe.gameObject.GetComponent<MIVEZOReflectionProbe>().roomID;
            // IDs outside 0..127 would overflow the fixed 128-entry array, so they are only
            // logged.
            if (probeRoomID >= 0 && probeRoomID < 128)
            {
                reflectionProbePositions[probeRoomID] = probe.transform.position;
            }
            else
            {
                Debug.LogWarning("Reflectionprobe with wrong Room ID. Room ID = " + probeRoomID);
            }
        }

        mode = 0;
    }

    void Update()
    {
        if (mode == 0)
        {
            // createLightOffNow wins when both flags are set, and both flags are cleared either
            // way.
            if (createLightOffNow)
            {
                mode = 1;

                createLightOnNow = false;
                createLightOffNow = false;

                // Both checks run even when the first one fails, so each active condition is
                // logged.
                if(LODManager.instance.lodManagerActive || LODManager.instance.lodManagerInsideActive)
                {
                    Debug.LogError("LOD Manager is active! Should be inactive while baking Lightprobes!!");
                    mode = 0;
                }
                if (GameGlobals.roomInfo.doLightCulling)
                {
                    Debug.LogError("RoomInfo: LightCulling is active! Should be inactive while baking Lightprobes!!");
                    mode = 0;
                }
            }
            else if (createLightOnNow)
            {
                mode = 2;

                createLightOnNow = false;
                createLightOffNow = false;

                if (LODManager.instance.lodManagerActive || LODManager.instance.lodManagerInsideActive)
                {
                    Debug.LogError("LOD Manager is Active! Should be inactive while baking Lightprobes!!");
                    mode = 0;
                }
                if (GameGlobals.roomInfo.doLightCulling)
                {
                    Debug.LogError("RoomInfo: LightCulling is active! Should be inactive while baking Lightprobes!!");
                    mode = 0;
                }
            }
        }
        else if (mode == 1)
        {
            // All maps are baked in a single frame; index i pairs cubemap i with the probe of room
            // i, so the array may hold at most 128 entries.
            for (int i = 0; i < cubemapsLightsOff.Length; i++)
            {
                reflectionCamera.enabled = true;
                reflectionCamera.transform.position = reflectionProbePositions[i];
                reflectionCamera.renderingPath = RenderingPath.DeferredLighting;
                // 63 is the face mask with all six bits set, so every cubemap face is rendered.
                reflectionCamera.RenderToCubemap(cubemapsLightsOff[i], 63);
                reflectionCamera.enabled = false;
            }
            mode = 0;
 
            createLightOnNow = false;
            createLightOffNow = false;

            Debug.Log("All ReflectionProbes for lights off generated!");
        }
        else if (mode == 2)
        {
            reflectionCamera.enabled = true;
            // roomID here is this component's inspector field, not the player's current room.
            reflectionCamera.transform.position = reflectionProbePositions[roomID];
            reflectionCamera.renderingPath = RenderingPath.DeferredLighting;
            reflectionCamera.RenderToCubemap(cubemapsLightsOn[roomID], 63);
            reflectionCamera.enabled = false;
            mode = 0;

            createLightOnNow = false;
            createLightOffNow = false;

            Debug.Log("ReflectionProbe for lights on for current Room generated!");
        }
    }
}
