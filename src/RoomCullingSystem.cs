using UnityEngine;

public class RoomCullingSystem : MonoBehaviour {

	public int					numRooms = -1;
	public RoomAudioDefinition[] roomAudioDefines;

	public float roomVolume;
	public float lowPassCutoff;
	public float lowPassResonance;
	// Use this for initialization
	void Start () 
	{

		MasterAudio.roomCullingSystem = gameObject.GetComponent<RoomCullingSystem>();
		numRooms = gameObject.transform.childCount; 
		roomAudioDefines = new RoomAudioDefinition[numRooms];

		for( int i = 0; i < numRooms; i++)
		{
			roomAudioDefines[i] = transform.Find("roomID_"+i.ToString("000")).GetComponent<RoomAudioDefinition>();
		}		

		roomVolume = 0;
	}

	/// <summary>
	/// Determines the connection between the room of a sound and the current room, and sets roomVolume and the lowpass values accordingly
	/// </summary>
	/// <returns>The type of the connection</returns>
	public RoomAudioDefinition.ConnectionType getRoomConnectionType(int soundFXRoomID)
	{			
		roomVolume = 0.0f;
		RoomAudioDefinition.ConnectionType type = RoomAudioDefinition.ConnectionType.NONE;

		int currentRoomID = GameGlobals.roomInfo.roomID;
		
		if (soundFXRoomID == currentRoomID)
		{
			roomVolume = 1;
			lowPassCutoff = 22000.0f;
			lowPassResonance = 1.0f;
			return RoomAudioDefinition.ConnectionType.DIRECT;
		}

		int numConnections = roomAudioDefines[soundFXRoomID].roomConnection.Length;

		for( int i = 0; i < numConnections; i ++ )
		{
			if( roomAudioDefines [soundFXRoomID].roomConnection [i].connectedRoom == currentRoomID)
			{
				type = roomAudioDefines [soundFXRoomID].roomConnection [i].connectionType;

				if( type == RoomAudioDefinition.ConnectionType.DIRECT )
				{
					roomVolume = 1;					
					lowPassCutoff = 17000.0f;
					lowPassResonance = 1.0f;
				}
				// If this is a door connection...
				else if( type == RoomAudioDefinition.ConnectionType.DOOR )
				{
					// Count the number of open doors and windows connecting this room
					int numDoors = roomAudioDefines [soundFXRoomID].roomConnection [i].doors.Length;
					int numWindows = roomAudioDefines [soundFXRoomID].roomConnection [i].windows.Length;
					int k;

					float dOpen = 0;

					if (roomAudioDefines [soundFXRoomID].roomConnection [i].doors.Length > 0) 
					{
						for( k = 0; k < numDoors; k ++ )
						{
							dOpen += roomAudioDefines[soundFXRoomID].roomConnection[i].doors[k].doorOpenValue;
						}
					}
					if (roomAudioDefines [soundFXRoomID].roomConnection [i].windows.Length > 0) 
					{
						for( k = 0; k < numWindows; k ++ )
						{
	                        float windowOpen = roomAudioDefines[soundFXRoomID].roomConnection[i].windows[k].windowOpenValue;
							float sqrDistance = (GameGlobals.mainCameraTransform.position-roomAudioDefines[soundFXRoomID].roomConnection[i].windows[k].transform.position).sqrMagnitude;
							if (sqrDistance > 25)												
								windowOpen = 0;
							else
								windowOpen = ( (1.0f/25.0f) * (25.0f-sqrDistance) ) * windowOpen;

							dOpen += windowOpen;						
						}
					}
					// clamp to possible 0 - 1 value
					if (dOpen > 1)
						dOpen = 1;

					int numSum = numDoors + numWindows;

					// Dampen when there is no door (e.g. an open door into another room)
					if( (numDoors+numWindows) == 0 )
					{
						roomVolume = 0.25f;
						lowPassCutoff = 2000.0f;
						lowPassResonance = 1.0f;
						break;
					}
					// treat overlapping doors in the same way of dampening as one door...
					if( numSum > 2 )
						numSum = 2;

                    roomVolume = (dOpen / numSum) * 0.75f + 0.25f;
					lowPassCutoff = 20000.0f * ( dOpen ) + 2000.0f;
					lowPassResonance = 1.0f;
				}
				else if( type == RoomAudioDefinition.ConnectionType.WALL )
				{
					roomVolume = 0.25f;
					lowPassCutoff = 2000.0f;				
					lowPassResonance = 1.0f;
				}
				else
				{
					roomVolume = 0.0f;					
					lowPassCutoff = 22000.0f;
					lowPassResonance = 1.0f;
				}
				break;
			}
		}
		
		return type;
	}
}
