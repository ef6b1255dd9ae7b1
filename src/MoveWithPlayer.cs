using UnityEngine;

public class MoveWithPlayer : MonoBehaviour {

	// Update is called once per frame
	void Update () {

        // Follows the player on X and Z while keeping its own height.
        transform.position = new Vector3(GameGlobals.player.transform.position.x, transform.position.y, GameGlobals.player.transform.position.z);

    }
}
