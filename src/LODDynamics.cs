using UnityEngine;


/// <summary>
/// Calculates if objects distance is within range and enables and disables it's renderers accordingly.
/// </summary>
public class LODDynamics : MonoBehaviour {
	float distFarQuad;
	public float dist_far = 800;
	
	// Use this for initialization
	void Start () {
		// Medium turns 800 into about 533.3 and Low into 400; other settings keep dist_far.
		if (Settings.objectDetail == ObjectDetail.Medium)
		{
			dist_far = dist_far / 1.5f;
		}
		else if (Settings.objectDetail == ObjectDetail.Low)
		{
			dist_far = dist_far / 2;
		}


		// Squared once in Start, so later changes to dist_far have no effect.
		distFarQuad = dist_far * dist_far;
	}
	
	// Update is called once per frame
	void Update () {
		gameObject.GetComponent<Renderer>().enabled = (gameObject.transform.position - GameGlobals.mainCameraTransform.position).sqrMagnitude < distFarQuad ? true : false;
	}
}
