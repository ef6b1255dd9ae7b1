// The main camera's targeting: highlights the one usable object the camera looks at, within reach (Interact reads it)
using UnityEngine;
using HighlightingSystem;

public class CameraTargeting : MonoBehaviour
{
	// The game's reach: objects answer within 1.5 m of the player's centre, about 2 m from the eyes
	public float targetDistance = 2.0f;
	public float targetAngle = 10.0f;

	private HighlightableObject target;


	void Update()
	{
		HighlightableObject nearest = null;
		float nearestDistance = targetDistance;

		foreach (HighlightableObject highlight in FindObjectsOfType<HighlightableObject>())
		{
			highlight.currentState = false;

			// Switched off, or its collider is off while it moves: not usable
			Collider collider = highlight.GetComponent<Collider>();
			if (!highlight.enabled || (collider != null && !collider.enabled))
				continue;

			Renderer renderer = highlight.GetComponent<Renderer>();
			Vector3 direction = (renderer != null ? renderer.bounds.center : highlight.transform.position) - transform.position;
			float distance = direction.magnitude;

			if (distance < nearestDistance && Vector3.Angle(transform.forward, direction) <= targetAngle)
			{
				nearest = highlight;
				nearestDistance = distance;
			}
		}

		target = nearest;
		if (target != null)
			target.currentState = true;
	}


	// Player disabled (menus, scares): nothing stays highlighted
	void OnDisable()
	{
		if (target != null)
			target.currentState = false;
		target = null;
	}
}
