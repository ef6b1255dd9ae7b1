/*
 * Stores a room number on an object; -1 unless set.
 */
using UnityEngine;

public class RoomID : MonoBehaviour {

    public int roomID = -1;

}
