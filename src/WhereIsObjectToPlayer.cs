// Where a position lies to the player (on "Player"): behind them (out of view), or in front of them (in view)
using UnityEngine;

public class WhereIsObjectToPlayer : MonoBehaviour
{
	// More than 90 degrees from the player's facing: beyond any field of view
	public bool isPositionBehindPlayer(Vector3 position)
	{
		return facing(position) < 0.0f;
	}


	// Within 60 degrees of the player's facing: on screen
	public bool isPositionInFrontOfPlayer(Vector3 position)
	{
		return facing(position) > 0.5f;
	}


	float facing(Vector3 position)
	{
		Vector3 direction = position - transform.position;
		direction.y = 0.0f;

		return Vector3.Dot(transform.forward, direction.normalized);
	}
}
