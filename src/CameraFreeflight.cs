// The main camera's free flight (PlayerMode.FREEFLIGHT, player object off): view and move keys fly the camera
using UnityEngine;
using Rewired;

public class CameraFreeflight : MonoBehaviour
{
	public float speed = 2.0f;
	public float runSpeed = 6.0f;
	public float sensitivity = 15.0f;

	private float rotationX;
	private float rotationY;


	void OnEnable()
	{
		rotationX = transform.eulerAngles.y;
		rotationY = -Mathf.DeltaAngle(0.0f, transform.eulerAngles.x);
	}


	void Update()
	{
		Player player = ReInput.players.GetPlayer(0);

		float invertFactor = Settings.invertMouseAxis ? -1 : 1;
		float sensitivityFactor = Settings.mouseSensitivityFactor / 4;

		rotationX += player.GetAxis("ViewHorizontal") * sensitivity * sensitivityFactor;
		rotationY += player.GetAxis("ViewVertical") * sensitivity * sensitivityFactor * invertFactor;
		rotationY = Mathf.Clamp(rotationY, -89.0f, 89.0f);

		transform.eulerAngles = new Vector3(-rotationY, rotationX, 0.0f);

		float moveSpeed = player.GetButton("Run") ? runSpeed : speed;

		transform.position += (transform.forward * player.GetAxis("MoveVertical") + transform.right * player.GetAxis("MoveHorizontal")) * moveSpeed * Time.deltaTime;
	}
}
