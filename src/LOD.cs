using UnityEngine;

/// <summary>
/// Static LOD, distance culling, rendering handler.
/// </summary>
public class LOD : MonoBehaviour {
	/// <summary>
	/// Cull distance for LODManager; this component removes itself once inserted.
	/// </summary>
	public float dist_far = 200;
	
	// Use this for initialization
	void Start () {
		// Try to insert into lod system
		if (LODManager.instance.insertStaticObject(gameObject, dist_far)) {
			
			// Lod objects was inserted succesfully
			Destroy(this);
			
		}
	}
}
