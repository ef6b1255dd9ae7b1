/*
 * Holds an inspector-set room ID that stays -1 when unassigned.
 */
using UnityEngine;

public class MIVEZOReflectionProbe : MonoBehaviour {

    public int roomID = -1;
}
