/*
 * Works out which room the player is in and what ground they stand on by sampling per-floor
 * textures at the player's position. Awake checks that every floor has a room-ID map, an
 * underground map and a start height, removes the component if not, and derives the map extents.
 * Update picks the floor from the player's height and maps x and z onto pixel coordinates. It then
 * decodes roomID from the room map's alpha and groundType from the underground map's alpha.
 * getRoomIDForPosition runs the same lookup for any position and adds a neighbour search. The two
 * visibility methods compare the player's room against per-room lists.
 */
using UnityEngine;

public class RoomInfo : MonoBehaviour
{
    /// <summary>
    /// Named room numbers in the same numbering as roomID.
    /// </summary>
    public static class Room
    {
        public const int KUECHE = 3;
        public const int BADEZIMMER = 6;
        public const int SCHLAFZIMMER = 15;
        public const int ENDING = 18;
    }

    /// <summary>
    /// Values 0..15 match the underground-map buckets that Update decodes, where the alpha value
    /// divided by 16 gives the case number.
    /// </summary>
    public enum GROUNDTYPE {NONE = 0, CARPET_MEDIUM = 1,
        CARPET_WOOD = 2, CARPET_THIN = 3,
        CONCRETE = 4, DIRT = 5, FOLIAGE = 6,
        GRASS = 7, GRAVEL = 8, MUD = 9, TILE = 10,
        WATER = 11, WOOD = 12, WOOD_HOLLOW = 13, WOOD_OUTSIDE = 14, WATER_DEEP = 15};

    /// <summary>
    /// When false, lightOcclusionCulling treats every light as visible.
    /// </summary>
    public bool doLightCulling = false;

    /// <summary>
    /// When true, Update and getRoomIDForPosition skip all map sampling and report staticRoomID and
    /// staticGroundtyp instead.
    /// </summary>
    public bool useStaticValues = false;

    public GROUNDTYPE staticGroundtyp = GROUNDTYPE.NONE;
    public int staticRoomID;

    /// <summary>
    /// These three arrays run in parallel with one entry per floor, and Awake requires their
    /// lengths to match.
    /// </summary>
    public Texture2D[] roomIdMaps;

    public Texture2D[] undergroundMaps;

    /// <summary>
    /// Floor start heights. The floor index is the number of entries at or below the tested height
    /// plus 0.3, minus one, which matches an array index only if the entries are in ascending
    /// order.
    /// </summary>
    public float[] yStartMaps;

    /// <summary>
    /// Added to the decoded map value to give floor-wide room numbers; it needs an entry for every
    /// floor in use.
    /// </summary>
    public int[] StageRoomBaseID;
    
    /// <summary>
    /// Divides the alpha-derived value before the base ID is added; with 4, bytes 12..15 all give
    /// room 3 plus the base.
    /// </summary>
    public int roomFactor = 4;

    /// <summary>
    /// World-space bounds covered by every map: xMin..xMax spans the texture width and zMin..zMax
    /// its height.
    /// </summary>
    public float xMin, xMax, zMin, zMax;

    private int lastRoomID;

    public GROUNDTYPE groundType;

    public int stage;
    public int roomID;

    public float MAP_X_LEFT;
    public float MAP_X_RIGHT;
    public float MAP_Z_TOP;
    public float MAP_Z_BOTTOM;
    public float XRANGE;
    public float ZRANGE;

    public bool lightCullingEnabled;

    /// <summary>
    /// Scratch reference shared by both visibility methods and reassigned on every call.
    /// </summary>
    private int[] roomList;

    /// <summary>
    /// For each room 0..18, the player rooms from which that room counts as visible.
    /// </summary>
    public int[] roomlist_00;
    public int[] roomlist_01;
    public int[] roomlist_02;
    public int[] roomlist_03;
    public int[] roomlist_04;
    public int[] roomlist_05;
    public int[] roomlist_06;
    public int[] roomlist_07;
    public int[] roomlist_08;
    public int[] roomlist_09;
    public int[] roomlist_10;
    public int[] roomlist_11;
    public int[] roomlist_12;
    public int[] roomlist_13;
    public int[] roomlist_14;
    public int[] roomlist_15;
    public int[] roomlist_16;
    public int[] roomlist_17;
    public int[] roomlist_18;

    void Awake()
    {
        // roomID holds 256 until Update first decodes a room pixel.
        roomID = 256;
        stage = 0;
        groundType = GROUNDTYPE.NONE;

        // Each failed check logs an error, destroys this component and stops Awake before the
        // extents are computed.
        if (yStartMaps.Length != roomIdMaps.Length || yStartMaps.Length != undergroundMaps.Length)
        {
            Debug.LogError("RoomInfo: Different number of maps and Y-Start-Positions. Script will be terminated");
            Destroy(gameObject.GetComponent<RoomInfo>());
            return;
        }

        if (roomIdMaps.LongLength != undergroundMaps.Length)
        {
            Debug.LogError("RoomInfo: Different Number of Stage Maps. Script will be terminated");
            Destroy(gameObject.GetComponent<RoomInfo>());
            return;
        }

        for (int i = 0; i < roomIdMaps.LongLength; i++)
        {
            if (roomIdMaps[i] == null)
            {
                Debug.LogError("RoomInfo: Missing Room ID Map. Script will be terminated");
                Destroy(gameObject.GetComponent<RoomInfo>());
                return;
            }
        }

        for (int i = 0; i < undergroundMaps.Length; i++)
        {
            if (undergroundMaps[i] == null)
            {
                Debug.LogError("RoomInfo: Missing Underground Map. Script will be terminated");
                Destroy(gameObject.GetComponent<RoomInfo>());
                return;
            }
        }

        // XRANGE and ZRANGE are divisors in every lookup, so the bounds need xMax > xMin and zMax
        // > zMin.
        MAP_X_LEFT = xMin;
        MAP_X_RIGHT = xMax;
        MAP_Z_TOP = zMin;
        MAP_Z_BOTTOM = zMax;

        // Example: xMin -50 and xMax 50 give XRANGE 100.
        XRANGE = -MAP_X_LEFT + MAP_X_RIGHT;
        ZRANGE = MAP_Z_BOTTOM - MAP_Z_TOP;
    }

    /// <summary>
    /// Looks up the list for the light's room and returns true if the player's current room appears
    /// in it; an empty list returns false.
    /// </summary>
    public bool lightOcclusionCulling(int lightRoomID)
    {
        if (doLightCulling)
        {
            // Reads the player's room from the RoomInfo stored in GameGlobals rather than from
            // this instance's field.
            int playerRoomID = GameGlobals.roomInfo.roomID;

            switch (lightRoomID)
            {
                case 0:
                    roomList = roomlist_00;
                    break;
                case 1:
                    roomList = roomlist_01;
                    break;
                case 2:
                    roomList = roomlist_02;
                    break;
                case 3:
                    roomList = roomlist_03;
                    break;
                case 4:
                    roomList = roomlist_04;
                    break;
                case 5:
                    roomList = roomlist_05;
                    break;
                case 6:
                    roomList = roomlist_06;
                    break;
                case 7:
                    roomList = roomlist_07;
                    break;
                case 8:
                    roomList = roomlist_08;
                    break;
                case 9:
                    roomList = roomlist_09;
                    break;
                case 10:
                    roomList = roomlist_10;
                    break;
                case 11:
                    roomList = roomlist_11;
                    break;
                case 12:
                    roomList = roomlist_12;
                    break;
                case 13:
                    roomList = roomlist_13;
                    break;
                case 14:
                    roomList = roomlist_14;
                    break;
                case 15:
                    roomList = roomlist_15;
                    break;
                case 16:
                    roomList = roomlist_16;
                    break;
                case 17:
                    roomList = roomlist_17;
                    break;
                case 18:
                    roomList = roomlist_18;
                    break;
                // Any light room outside 0..18, including -1, uses roomlist_00.
                default:
                    roomList = roomlist_00;
                    break;
            }

            for (int i = 0; i < roomList.Length; i++)
            {
                if (playerRoomID == roomList[i])
                {
                    return true;
                }
            }
            return false;
        }
        else
        {
            return true;
        }
    }
    
    /// <summary>
    /// Same lookup as lightOcclusionCulling, but it always runs whatever doLightCulling is set to.
    /// </summary>
    public bool isRoomVisibleFromPlayer(int roomID)
    {
        int playerRoomID = GameGlobals.roomInfo.roomID;

        switch (roomID)
        {
            case 0:
                roomList = roomlist_00;
                break;
            case 1:
                roomList = roomlist_01;
                break;
            case 2:
                roomList = roomlist_02;
                break;
            case 3:
                roomList = roomlist_03;
                break;
            case 4:
                roomList = roomlist_04;
                break;
            case 5:
                roomList = roomlist_05;
                break;
            case 6:
                roomList = roomlist_06;
                break;
            case 7:
                roomList = roomlist_07;
                break;
            case 8:
                roomList = roomlist_08;
                break;
            case 9:
                roomList = roomlist_09;
                break;
            case 10:
                roomList = roomlist_10;
                break;
            case 11:
                roomList = roomlist_11;
                break;
            case 12:
                roomList = roomlist_12;
                break;
            case 13:
                roomList = roomlist_13;
                break;
            case 14:
                roomList = roomlist_14;
                break;
            case 15:
                roomList = roomlist_15;
                break;
            case 16:
                roomList = roomlist_16;
                break;
            case 17:
                roomList = roomlist_17;
                break;
            case 18:
                roomList = roomlist_18;
                break;
            default:
                roomList = roomlist_00;
                break;
        }

        for (int i = 0; i < roomList.Length; i++)
        {
            if (playerRoomID == roomList[i])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the room for any world position, or -1 when the position is below every floor or no
    /// room pixel is found. Unlike Update, it searches neighbouring pixels when the centre pixel
    /// holds no room.
    /// </summary>
    public int getRoomIDForPosition(Vector3 objPosition)
    {
        if (useStaticValues)
        {
            return staticRoomID;
        }

        int objStage = -1;

        // With a single floor the height is ignored. Example: with yStartMaps {0, 3.5}, y = 4
        // counts both entries and gives floor 1, while y = -1 counts none and gives -1.
        if (yStartMaps.Length != 1)
        {
            for (int i = 0; i < yStartMaps.Length; i++)
            {
                if (objPosition.y + 0.3f >= yStartMaps[i])
                {
                    objStage++;
                }
            }
            if (objStage == -1)
            {
                return -1;
            }
        }
        else
        {
            objStage = 0;
        }

        int width = roomIdMaps[objStage].width;
        int height = roomIdMaps[objStage].height;

        // x simplifies to xMax - position.x, so the horizontal axis is mirrored: xMax maps to
        // column 0 and xMin to column width.
        float x = XRANGE - (-MAP_X_LEFT + objPosition.x);
        // z simplifies to position.z - zMin, so zMin maps to iZ 0.
        float z = ZRANGE + (-MAP_Z_BOTTOM + objPosition.z);

        // Example: with bounds -50..50 on both axes, a 512x512 map and position (25, y, -25), x =
        // 25 gives iX 128 and z = 25 gives iZ 128, so the pixel read below is (128, 384).
        int iX = (int)((x / XRANGE) * width);
        int iZ = (int)((z / ZRANGE) * height);

        // Clamping puts positions outside the bounds onto the map's edge pixels.
        if (iX >= width)
        {
            iX = width - 1;
        }
        if (iX < 0)
        {
            iX = 0;
        }
        if (iZ >= height)
        {
            iZ = height - 1;
        }
        if (iZ < 0)
        {
            iZ = 0;
        }

        // Alpha times 256 yields the alpha byte for bytes 0..254 and 256 for a fully opaque pixel,
        // so any value of 255 or more means there is no room at this pixel.
        int mapValue = (int)(roomIdMaps[objStage].GetPixel(iX, height - iZ).a * 256);

        if (mapValue < 255)
        {
            // Example: byte 13 with roomFactor 4 and base 20 gives 13 / 4 + 20 = 3 + 20 = 23.
            return mapValue / roomFactor + StageRoomBaseID[objStage];
        }
        else
        {
            // Fallback search over rings at distances 1 to 4 pixels, each tried in the order +x,
            // -x, +row, -row; the first pixel that holds a room is returned.
            mapValue = (int)(roomIdMaps[objStage].GetPixel(iX + 1, height - iZ).a * 256);
            if (mapValue < 255)
            {
                return mapValue / roomFactor + StageRoomBaseID[objStage];
            }
            else
            {
                mapValue = (int)(roomIdMaps[objStage].GetPixel(iX - 1, height - iZ).a * 256);
                if (mapValue < 255)
                {
                    return mapValue / roomFactor + StageRoomBaseID[objStage];
                }
                else
                {
                    mapValue = (int)(roomIdMaps[objStage].GetPixel(iX, height - iZ + 1).a * 256);
                    if (mapValue < 255)
                    {
                        return mapValue / roomFactor + StageRoomBaseID[objStage];
                    }
                    else
                    {
                        mapValue = (int)(roomIdMaps[objStage].GetPixel(iX, height - iZ - 1).a * 256);
                        if (mapValue < 255)
                        {
                            return mapValue / roomFactor + StageRoomBaseID[objStage];
                        }
                        else
                        {
                            mapValue = (int)(roomIdMaps[objStage].GetPixel(iX + 2, height - iZ).a * 256);
                            if (mapValue < 255)
                            {
                                return mapValue / roomFactor + StageRoomBaseID[objStage];
                            }
                            else
                            {
                                mapValue = (int)(roomIdMaps[objStage].GetPixel(iX - 2, height - iZ).a * 256);
                                if (mapValue < 255)
                                {
                                    return mapValue / roomFactor + StageRoomBaseID[objStage];
                                }
                                else
                                {
                                    mapValue = (int)(roomIdMaps[objStage].GetPixel(iX, height - iZ + 2).a * 256);
                                    if (mapValue < 255)
                                    {
                                        return mapValue / roomFactor + StageRoomBaseID[objStage];
                                    }
                                    else
                                    {
                                        mapValue = (int)(roomIdMaps[objStage].GetPixel(iX, height - iZ - 2).a * 256);
                                        if (mapValue < 255)
                                        {
                                            return mapValue / roomFactor + StageRoomBaseID[objStage];
                                        }
                                        else
                                        {
                                            mapValue = (int)(roomIdMaps[objStage].GetPixel(iX + 3, height - iZ).a * 256);
                                            if (mapValue < 255)
                                            {
                                                return mapValue / roomFactor + StageRoomBaseID[objStage];
                                            }
                                            else
                                            {
                                                mapValue = (int)(roomIdMaps[objStage].GetPixel(iX - 3, height - iZ).a * 256);
                                                if (mapValue < 255)
                                                {
                                                    return mapValue / roomFactor + StageRoomBaseID[objStage];
                                                }
                                                else
                                                {
                                                    mapValue = (int)(roomIdMaps[objStage].GetPixel(iX, height - iZ + 3).a * 256);
                                                    if (mapValue < 255)
                                                    {
                                                        return mapValue / roomFactor + StageRoomBaseID[objStage];
                                                    }
                                                    else
                                                    {
                                                        mapValue = (int)(roomIdMaps[objStage].GetPixel(iX, height - iZ - 3).a * 256);
                                                        if (mapValue < 255)
                                                        {
                                                            return mapValue / roomFactor + StageRoomBaseID[objStage];
                                                        }
                                                        else
                                                        {
                                                            mapValue = (int)(roomIdMaps[objStage].GetPixel(iX + 4, height - iZ).a * 256);
                                                            if (mapValue < 255)
                                                            {
                                                                return mapValue / roomFactor + StageRoomBaseID[objStage];
                                                            }
                                                            else
                                                            {
                                                                mapValue = (int)(roomIdMaps[objStage].GetPixel(iX - 4, height - iZ).a * 256);
                                                                if (mapValue < 255)
                                                                {
                                                                    return mapValue / roomFactor + StageRoomBaseID[objStage];
                                                                }
                                                                else
                                                                {
                                                                    mapValue = (int)(roomIdMaps[objStage].GetPixel(iX, height - iZ + 4).a * 256);
                                                                    if (mapValue < 255)
                                                                    {
                                                                        return mapValue / roomFactor + StageRoomBaseID[objStage];
                                                                    }
                                                                    else
                                                                    {
                                                                        mapValue = (int)(roomIdMaps[objStage].GetPixel(iX, height - iZ - 4).a * 256);
                                                                        if (mapValue < 255)
                                                                        {
                                                                            return mapValue / roomFactor + StageRoomBaseID[objStage];
                                                                        }
                                                                        else
                                                                        {
                                                                            // All 17 sampled pixels were empty, so the position
                                                                            // counts as outside every room.
                                                                            return -1;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Recomputes the floor, roomID and groundType for the player every frame, using the same
    /// mapping as getRoomIDForPosition.
    /// </summary>
    void Update()
    {
        if (useStaticValues)
        {
            roomID = staticRoomID;
            groundType = staticGroundtyp;
            return;
        }

        // Reset each frame so that stage reflects only this frame's height test.
        stage = -1;

        if (yStartMaps.Length != 1)
        {
            for (int i = 0; i < yStartMaps.Length; i++)
            {
                if (GameGlobals.player.transform.position.y + 0.3f >= yStartMaps[i])
                {
                    stage++;
                }
            }
            // Below every floor the player is reported as on concrete in room -1, and no map is
            // sampled.
            if (stage == -1)
            {
                groundType = GROUNDTYPE.CONCRETE;
                roomID = -1;
                stage = -1;
                return;
            }
        }
        else
        {
            stage = 0;
        }

        int width = roomIdMaps[stage].width;
        int height = roomIdMaps[stage].height;

        float x = XRANGE - (-MAP_X_LEFT + GameGlobals.player.transform.position.x);
        float z = ZRANGE + (-MAP_Z_BOTTOM + GameGlobals.player.transform.position.z);

        int iX = (int)((x / XRANGE) * width);
        int iZ = (int)((z / ZRANGE) * height);

        if (iX >= width)
        {
            iX = width - 1;
        }
        if (iX < 0)
        {
            iX = 0;
        }
        if (iZ >= height)
        {
            iZ = height - 1;
        }
        if (iZ < 0)
        {
            iZ = 0;
        }

        // There is no neighbour search here: an empty pixel leaves roomID at its previous value,
        // so the last room persists while the player crosses gaps in the map.
        int tmpRoomID = (int)(roomIdMaps[stage].GetPixel(iX, height - iZ).a * 256);
        if (tmpRoomID < 255)
        {
            roomID = tmpRoomID / roomFactor + StageRoomBaseID[stage];
        }

        // The underground map may have a different resolution, so the pixel coordinates are
        // recomputed with its own width and height.
        width = undergroundMaps[stage].width;
        height = undergroundMaps[stage].height;

        x = XRANGE - (-MAP_X_LEFT + GameGlobals.player.transform.position.x);
        z = ZRANGE + (-MAP_Z_BOTTOM + GameGlobals.player.transform.position.z);

        iX = (int)((x / XRANGE) * width);
        iZ = (int)((z / ZRANGE) * height);

        if (iX >= width)
        {
            iX = width - 1;
        }
        if (iX < 0)
        {
            iX = 0;
        }
        if (iZ >= height)
        {
            iZ = height - 1;
        }
        if (iZ < 0)
        {
            iZ = 0;
        }

        int alpha = (int)(undergroundMaps[stage].GetPixel(iX, height - iZ).a * 256);
        // Splits the byte into sixteen buckets of 16: bytes 0..15 give 0 and 112..127 give 7
        // (GRASS). A fully opaque pixel gives 256 / 16 = 16, which matches no case and leaves
        // groundType unchanged.
        alpha /= 16;
        // Bucket 0 also keeps the previous groundType, so the last ground type persists over
        // unpainted areas.
        if (alpha == 0)
        {
            return;
        }
        else
        {
            // Case numbers equal the GROUNDTYPE values, so each bucket maps to the enum member
            // with the same number.
            switch (alpha)
            {
                case 1:
                    groundType = GROUNDTYPE.CARPET_MEDIUM;
                    break;
                case 2:
                    groundType = GROUNDTYPE.CARPET_WOOD;
                    break;
                case 3:
                    groundType = GROUNDTYPE.CARPET_THIN;
                    break;
                case 4:
                    groundType = GROUNDTYPE.CONCRETE;
                    break;
                case 5:
                    groundType = GROUNDTYPE.DIRT;
                    break;
                case 6:
                    groundType = GROUNDTYPE.FOLIAGE;
                    break;
                case 7:
                    groundType = GROUNDTYPE.GRASS;
                    break;
                case 8:
                    groundType = GROUNDTYPE.GRAVEL;
                    break;
                case 9:
                    groundType = GROUNDTYPE.MUD;
                    break;
                case 10:
                    groundType = GROUNDTYPE.TILE;
                    break;
                case 11:
                    groundType = GROUNDTYPE.WATER;
                    break;
                case 12:
                    groundType = GROUNDTYPE.WOOD;
                    break;
                case 13:
                    groundType = GROUNDTYPE.WOOD_HOLLOW;
                    break;
                case 14:
                    groundType = GROUNDTYPE.WOOD_OUTSIDE;
                    break;
                case 15:
                    groundType = GROUNDTYPE.WATER_DEEP;
                    break;
            }
        }
    }
}
