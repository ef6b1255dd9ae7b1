using UnityEngine;

public class RotateToCam : MonoBehaviour
{

    float xAngle;
    float zAngle;

	// Use this for initialization
	void Start ()
    {
        // The starting x and z rotation are kept, and only the yaw follows the camera.
        xAngle = transform.localEulerAngles.x;
        zAngle = transform.localEulerAngles.z;

	}
	
	// Update is called once per frame
	void Update ()
    {
        transform.localEulerAngles = new Vector3(xAngle, GameGlobals.mainCamera.transform.eulerAngles.y, zAngle);
	}
}
