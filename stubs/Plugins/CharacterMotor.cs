// Stand-in for Unity's standard character scripts: CharacterMotor and FPSInputController (walk the player's CharacterController)
using Rewired;
using UnityEngine;

public class CharacterMotor : MonoBehaviour
{
	[System.Serializable]
	public class CharacterMotorMovement
	{
		public float maxForwardSpeed = 3f;
		public float maxBackwardsSpeed = 3f;
		public float maxSidewaysSpeed = 2f;
	}

	[System.Serializable]
	public class CharacterMotorJumping
	{
		public bool enabled = true;
	}

	public CharacterMotorMovement movement = new CharacterMotorMovement();
	public CharacterMotorJumping jumping = new CharacterMotorJumping();

	// Wanted direction in the character's own frame: x sideways, z forward, length at most 1.
	public Vector3 inputMoveDirection = Vector3.zero;

	private CharacterController controller;

	void Awake()
	{
		controller = GetComponent<CharacterController>();
	}

	void Update()
	{
		if (!controller.enabled)
			return;
		float forward = inputMoveDirection.z * (inputMoveDirection.z >= 0f ? movement.maxForwardSpeed : movement.maxBackwardsSpeed);
		float sideways = inputMoveDirection.x * movement.maxSidewaysSpeed;
		// Walk on the ground plane in the direction the character faces.
		Quaternion facing = Quaternion.Euler(0f, transform.eulerAngles.y, 0f);
		controller.Move(facing * new Vector3(sideways, 0f, forward) * Time.deltaTime);
	}

	// A stopped motor leaves the character standing.
	void OnDisable()
	{
		controller.Move(Vector3.zero);
	}
}

public class FPSInputController : MonoBehaviour
{
	private CharacterMotor motor;

	void Awake()
	{
		motor = GetComponent<CharacterMotor>();
	}

	void Update()
	{
		Player player = ReInput.players.GetPlayer(0);
		Vector3 direction = new Vector3(player.GetAxis("MoveHorizontal"), 0f, player.GetAxis("MoveVertical"));
		if (direction.magnitude > 1f)
			direction = direction.normalized;
		motor.inputMoveDirection = direction;
	}

	void OnDisable()
	{
		motor.inputMoveDirection = Vector3.zero;
	}
}
