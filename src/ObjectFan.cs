/*
 * Spins the object about local y at speed degrees per second, keeping angle below 360.
 */
using UnityEngine;

public class ObjectFan : MonoBehaviour
{
	public float speed = 20f;

	private float angle;

	private void Update()
	{
		this.angle += Time.deltaTime * this.speed;
		if (this.angle >= 360f)
		{
			this.angle -= 360f;
		}
		base.transform.localEulerAngles = new Vector3(0f, this.angle, 0f);
	}
}
