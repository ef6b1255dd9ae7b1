using UnityEngine;
using System;

[Serializable]
public class RoomAudioDefinition : MonoBehaviour {

	/// <summary>
	/// NONE is value 0, so a default or newly added RoomConnection reads as unconnected; keep it
	/// first.
	/// </summary>
	public enum ConnectionType{ NONE, DIRECT, DOOR, WALL };

	/* RoomID defines the current room ( and where to store this connection information ). */
	[Serializable]
	public struct RoomConnection
	{ 
		public int 				connectedRoom;		// RoomID of the connected Room
		public ConnectionType 	connectionType;		// Type of the connection ( WALL, DOOR, DIRECT ) between those two rooms
		public ObjectDoor[]		doors;				// A list of doors between those two rooms ( used for sound occulusion )
		public ObjectWindow[]	windows;			// As above, only for windows
	};

	public RoomConnection[] roomConnection;
}
