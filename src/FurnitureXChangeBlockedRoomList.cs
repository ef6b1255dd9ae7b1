/*
 * Holds only an inspector-editable integer array named blockedRooms, with no behaviour.
 */
using UnityEngine;

public class FurnitureXChangeBlockedRoomList : MonoBehaviour {
	
	public int[] blockedRooms;
}
