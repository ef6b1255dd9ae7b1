// The main camera's inside view mode: MainGame only reads whether it is on (wider field of view under pressure)
using UnityEngine;

public class CameraInside : MonoBehaviour
{
}
