// The player's camera mount (on "camPos"): after the player has moved and looked, the main camera takes camPos's place
using UnityEngine;

public class FirstPersonCamSet : MonoBehaviour
{
	void LateUpdate()
	{
		GameGlobals.mainCameraTransform.position = transform.position;
		GameGlobals.mainCameraTransform.rotation = transform.rotation;
	}
}
