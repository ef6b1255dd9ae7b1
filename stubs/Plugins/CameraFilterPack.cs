// Stand-in for the Camera Filter Pack asset: the filters MainGame turns on and off (no rendering here)
using UnityEngine;

public class CameraFilterPack_Distortion_Dissipation : MonoBehaviour
{
}

public class CameraFilterPack_Film_Grain : MonoBehaviour
{
}

public class CameraFilterPack_TV_ARCADE : MonoBehaviour
{
}

public class CameraFilterPack_Real_VHS : MonoBehaviour
{
}
