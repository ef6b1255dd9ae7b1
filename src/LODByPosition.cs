using UnityEngine;

/// <summary>
/// Calculates if objects distance is within range and enables and disables it's renderers accordingly.
/// </summary>
public class LODByPosition : MonoBehaviour {
	public Transform refTransform;
	/// <summary>
	/// Squared so the test needs no square root, e.g. 800 gives 640000.
	/// </summary>
	float distFarQuad;
	public float dist_far = 800;
	
	// Use this for initialization
	void Start () {
		distFarQuad = dist_far * dist_far;
	}
	
	// Update is called once per frame
	void Update () {
		// The distance is measured from refTransform, not this object's own position.
		gameObject.GetComponent<Renderer>().enabled = (refTransform.position - GameGlobals.mainCameraTransform.position).sqrMagnitude < distFarQuad ? true : false;
	}
}
