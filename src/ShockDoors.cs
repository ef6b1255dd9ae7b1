/*
 * After a random wait, picks one entry of doors and sets its scareOpenDoorABit flag when the
 * player comes within 2 units of that door's trigger point. It then waits for that door's doorMode
 * to return to 0 before starting over.
 */
using UnityEngine;
public class ShockDoors : MonoBehaviour
{
	public float minDelay = 30.0f;
	public float maxDelay = 180.0f;
	public float delay;
	public int mode; // 0 = waiting; -1 = deactivated;
	public ObjectDoor[] doors;
	public int door;

	void Start ()
	{
		mode = 0;
		delay = UnityEngine.Random.Range(minDelay, maxDelay);
	}

	void Update ()
	{
		if (mode == 0) // Wating
		{
			delay -= Time.deltaTime;
			if (delay < 0.0f)
			{
				door = UnityEngine.Random.Range(0, doors.Length);
				mode = 1;
			}
		}
		else if (mode == 1) // Waiting for Player to be next to the door
		{
			// A sqrMagnitude under 4 is the same as a distance under 2 units, without a square
			// root.
			if ((doors[door].scareOpenDoorABitTriggerPos.position - GameGlobals.player.transform.position).sqrMagnitude < 4)
			{
				doors[door].scareOpenDoorABit = true;
				delay = UnityEngine.Random.Range(minDelay, maxDelay);
				mode = 2;
			}
		}
		else if (mode == 2)
		{
			if (doors[door].doorMode == 0)
			{
				mode = 0;
			}
		}
	}
}
