// Stand-in for Unity's engine (UnityEngine): colliders, Rigidbody and CharacterController without collisions
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class MeshCollider : Collider { }

	public class CapsuleCollider : Collider { }

	public enum ForceMode { Force, Impulse }

	// no simulation: forces change the velocity it keeps
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool freezeRotation;
		public Vector3 velocity;

		// a mass of 1
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (!isKinematic)
				velocity = velocity + force * (mode == ForceMode.Impulse ? 1f : Time.deltaTime);
		}
	}

	// Move moves the transform as asked (nothing collides); the ground is always under it
	public class CharacterController : Collider
	{
		public Vector3 velocity { get; private set; }
		public bool isGrounded { get { return true; } }

		public void Move(Vector3 motion)
		{
			transform.position = transform.position + motion;
			velocity = Time.deltaTime > 0f ? motion * (1f / Time.deltaTime) : Vector3.zero;
		}
	}
}
