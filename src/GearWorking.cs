using UnityEngine;

public class GearWorking : MonoBehaviour
{
	public bool turnLeft = true;
	
	// Speed
	public float speed = 5;
	
	// Save the rotation
	float angleZ;
	float angleX;
	float angleY;
	
	// Use this for initialization
	void Start ()
	{
		// Caching the start angles keeps X and Y fixed while only Z accumulates.
		angleX = transform.localEulerAngles.x;
		angleY = transform.localEulerAngles.y;
		angleZ = transform.localEulerAngles.z;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (turnLeft)
		{
			// speed is in degrees per second.
			angleZ -= Time.deltaTime * speed;
		}
		else
		{
			angleZ += Time.deltaTime * speed;
		}
		
		// Rebuilding from the stored floats avoids reading back angles Unity may return in a
		// normalised form.
		transform.localEulerAngles = new Vector3(angleX, angleY, angleZ);
	}
}
