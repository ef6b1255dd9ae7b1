/*
 * Turns a wall clock's two child hands from the global game time each frame and plays alternating
 * tick and tock sounds about once per second in its room. Start looks up the hands by name, warns
 * when the room ID is unset, and randomizes the sound timing and which sound plays first.
 */
using UnityEngine;

public class Wanduhr : MonoBehaviour {

    private Transform minutenzeiger;
    private Transform stundenzeiger;
    private bool tick;
    private float delay;
    public int roomID = -1;


    void Start () {
        minutenzeiger = transform.Find("minutenzeiger");
        stundenzeiger = transform.Find("stundenzeiger");

        if(roomID == -1) {
            Debug.LogError("Uhr hat falsche Raum-ID: " + this.gameObject.name);
        }

        delay = Random.Range(0.0f, 1.0f);
        tick = false;
        if (Random.Range(0, 2) == 0) {
            tick = true;
        }
    }

	void Update () {
        int stunden = GameGlobals.gameTimeHours;
        int minuten = GameGlobals.gameTimeMinutes;

        // 15 minutes gives 90 degrees. The hour hand adds half a degree per minute, so 3:30 gives
        // 90 + 15 = 105.
        float minutenWinkel = 360 / 60 * minuten;
        float stundenWinkel = 360 / 12 * stunden + (360f / 12 / 60 * minuten);

        minutenzeiger.localEulerAngles = new Vector3(0, 0, minutenWinkel);
        stundenzeiger.localEulerAngles = new Vector3(0, 0, stundenWinkel);

        delay -= Time.deltaTime;

        if (delay < 0) {
            // Adding 1 instead of resetting to 1 keeps the one-second rhythm from drifting.
            delay = delay + 1.0f;

            if (tick) {
                MasterAudio.soundInRoomPlayAtPosition("wallclockTick", transform.position, 1.0f, 0.01f, this.roomID);
            } else {
                MasterAudio.soundInRoomPlayAtPosition("wallclockTock", transform.position, 1.0f, 0.01f, this.roomID);
            }

            tick = !tick;
        }
    }
}
