/*
 * Blends the scene's global reflection cubemaps between two shader slots, _CubeMap1 and _CubeMap2,
 * when the player changes room or a room's light status changes. Each LateUpdate runs a small
 * state machine. Mode 0 seeds both slots from the room's light-off map. Mode 1 waits for a refresh
 * request or a room change and writes the new map into the slot the fade is heading toward. Modes
 * 2 and 3 then ramp _CubemapFadeValue to the far end and flip the direction. The instance is
 * published in GameGlobals.reflectionProbeController, and a light change is requested by setting
 * its public refreshNow flag.
 */
using UnityEngine;

public class ReflectionProbeController : MonoBehaviour
{

    /// <summary>
    /// One-shot request flag: mode 1 consumes it to start a fast fade, and mode 2 consumes it to
    /// reverse a fade already running.
    /// </summary>
    public bool refreshNow = false;
    /// <summary>
    /// Both arrays are indexed by room ID, so each needs an entry for every room ID that RoomInfo
    /// can report; a negative or too-large ID throws.
    /// </summary>
    public Cubemap[] cubemapsLightOff;
    public Cubemap[] cubemapsLightOn;

    /// <summary>
    /// Room whose maps were last written; mode 1 compares it against RoomInfo each frame to detect
    /// a room change.
    /// </summary>
    public int currentRoom = 0;

    /// <summary>
    /// 0 = seed, 1 = wait, 2 = fast fade after a refresh, 3 = slow fade after a room change.
    /// </summary>
    public int mode = 0;

    public float fadeValue = 0f;

    /// <summary>
    /// True while the next fade runs from 0 to 1 with the new map in _CubeMap2, false while it runs
    /// from 1 to 0 with the new map in _CubeMap1. It is flipped after every completed fade, so the
    /// slot just faded to is kept and the other slot is reused.
    /// </summary>
    private bool switchDirection1to2;

    void Start()
    {

        // Publishes this component so it can be reached through GameGlobals.
        GameGlobals.reflectionProbeController = gameObject.GetComponent<ReflectionProbeController>();

        currentRoom = -1;
        mode = 0;
        switchDirection1to2 = true;

    }

    void LateUpdate()
    {

        // Running in LateUpdate means the roomID that RoomInfo computed in its Update this frame
        // is already available.
        if (mode == 0)
        {
            currentRoom = GameGlobals.roomInfo.roomID;
            Shader.SetGlobalTexture("_CubeMap1", cubemapsLightOff[currentRoom]);
            Shader.SetGlobalTexture("_CubeMap2", cubemapsLightOff[currentRoom]);
            Shader.SetGlobalFloat("_CubemapFadeValue", 0f);
            fadeValue = 0f;
            mode = 1;
        }
        else if (mode == 1)
        {
            // A refresh takes priority over a room change in the same frame; the room change is
            // noticed once the fade ends and mode 1 runs again.
            if (refreshNow)
            {
                refreshNow = false;
                if (switchDirection1to2)
                {

                    // roomsLightStatus is read per room: true selects the light-on map, false the
                    // light-off map.
                    if (GameGlobals.roomsLightStatus[currentRoom])
                    {
                        Shader.SetGlobalTexture("_CubeMap2", cubemapsLightOn[currentRoom]);
                    }
                    else
                    {
                        Shader.SetGlobalTexture("_CubeMap2", cubemapsLightOff[currentRoom]);
                    }

                    // The fade restarts from 0, the end that still holds the old map.
                    fadeValue = 0f;
                }
                else
                {

                    if (GameGlobals.roomsLightStatus[currentRoom])
                    {
                        Shader.SetGlobalTexture("_CubeMap1", cubemapsLightOn[currentRoom]);
                    }
                    else
                    {
                        Shader.SetGlobalTexture("_CubeMap1", cubemapsLightOff[currentRoom]);
                    }

                    fadeValue = 1f;
                }
                // Mode 2 fades at 3 units per second, which takes about 0.33 s; at 60 fps that is
                // roughly 20 frames.
                mode = 2;
            }
            else
            {
                // Only a room change starts the slower fade; the new room's light status picks
                // which of its two maps is loaded.
                if (currentRoom != GameGlobals.roomInfo.roomID)
                {
                    currentRoom = GameGlobals.roomInfo.roomID;
                    if (switchDirection1to2)
                    {

                        if (GameGlobals.roomsLightStatus[currentRoom])
                        {
                            Shader.SetGlobalTexture("_CubeMap2", cubemapsLightOn[currentRoom]);
                        }
                        else
                        {
                            Shader.SetGlobalTexture("_CubeMap2", cubemapsLightOff[currentRoom]);
                        }

                        fadeValue = 0f;
                    }
                    else
                    {

                        if (GameGlobals.roomsLightStatus[currentRoom])
                        {
                            Shader.SetGlobalTexture("_CubeMap1", cubemapsLightOn[currentRoom]);
                        }
                        else
                        {
                            Shader.SetGlobalTexture("_CubeMap1", cubemapsLightOff[currentRoom]);
                        }

                        fadeValue = 1f;
                    }
                    // Mode 3 fades at 1 unit per second, so each room change takes a full second.
                    mode = 3;
                }
            }
           
        }
        else if (mode == 2)
        {

            // A second refresh during a fade reverses it, so the fade returns toward the slot
            // holding the previous map without loading anything new.
            if (refreshNow)
            {
                switchDirection1to2 = !switchDirection1to2;
                refreshNow = false;
            }

            if (switchDirection1to2)
            {
                fadeValue += Time.deltaTime * 3f;
                // Clamping to exactly 1 or 0 leaves the shader on a single map; flipping the
                // direction makes the next change write the other slot.
                if (fadeValue >= 1f)
                {
                    fadeValue = 1f;
                    switchDirection1to2 = !switchDirection1to2;
                    mode = 1;
                }

                Shader.SetGlobalFloat("_CubemapFadeValue", fadeValue);
            }
            else
            {
                fadeValue -= Time.deltaTime * 3f;
                if (fadeValue <= 0f)
                {
                    fadeValue = 0f;
                    switchDirection1to2 = !switchDirection1to2;
                    mode = 1;
                }

                Shader.SetGlobalFloat("_CubemapFadeValue", fadeValue);
            }
        }
        else if (mode == 3)
        {

            // Same as mode 2 but at a third of the speed and without refresh handling; a
            // refreshNow set during this fade stays pending and is consumed by mode 1 afterwards.
            if (switchDirection1to2)
            {
                fadeValue += Time.deltaTime * 1f;
                if (fadeValue >= 1f)
                {
                    fadeValue = 1f;
                    switchDirection1to2 = !switchDirection1to2;
                    mode = 1;
                }

                Shader.SetGlobalFloat("_CubemapFadeValue", fadeValue);
            }
            else
            {
                fadeValue -= Time.deltaTime * 1f;
                if (fadeValue <= 0f)
                {
                    fadeValue = 0f;
                    switchDirection1to2 = !switchDirection1to2;
                    mode = 1;
                }

                Shader.SetGlobalFloat("_CubemapFadeValue", fadeValue);
            }
        }

    }
}
