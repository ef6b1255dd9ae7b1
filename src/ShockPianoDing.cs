/*
 * Plays a single piano shock once the player has spent some time in the piano's room. After a
 * random delay in mode 0, mode 1 runs a 4-second countdown that only advances while the player is
 * in that room. It then plays either the hard scare, with a scare report and a strong screen
 * flash, or a softer hit. Finally it moves to mode -1, which no branch handles, so the effect
 * fires only once.
 */
using UnityEngine;

public class ShockPianoDing : MonoBehaviour
{
    public bool pianoHardScareEnabled; 

    public int mode;
    public float delay;
    public Transform piano;
    public int roomID = -1;

    public float minDelay = 60.0f;
    public float maxDelay = 180.0f;


    void Start()
    {
        if (roomID == -1)
        {
            // The room is found from this component's own position, not from the piano transform.
            roomID = GameGlobals.roomInfo.getRoomIDForPosition(this.transform.position);
        }

        this.delay = Random.Range(this.minDelay, this.maxDelay);
        this.mode = 0;
    }

    void Update()
    {
        if (this.mode == 0)
        {
            this.delay -= Time.deltaTime;
            if (this.delay < 0.0f)
            {
                // The delay field is reused as the 4-second countdown for mode 1.
                this.delay = 4.0f;
                this.mode = 1;
            }
        }
        else if (this.mode == 1)
        {

            // Leaving the room pauses the 4-second countdown rather than resetting it.
            if (GameGlobals.roomInfo.roomID == roomID)
            {
                this.delay -= Time.deltaTime;
                if (this.delay < 0.0f)
                {
                    if (pianoHardScareEnabled == true)
                    {
                        MasterAudio.soundInRoomPlayAtPosition("shockPiano", piano.position, 1.0f, 0.01f, roomID);
                        GameGlobals.scareDetection.shockEffectCreated(ScareDetection.ShockPriority.MEDIUM, 0.5f);

                        GameGlobals.hudDisplay.showScreenFlash = true;
                        GameGlobals.hudDisplay.screenFlashValue = 0.3f;
                    }
                    else
                    {
                        MasterAudio.soundInRoomPlayAtPosition("shockPianoHit", piano.position, 1.0f, 0.01f, roomID);
                    }

                    this.mode = -1;
                }
            }

        }

    }
}
