using UnityEngine;

/// <summary>
/// Distance culling, rendering handler for object rendering.
/// </summary>
public class LODInside : MonoBehaviour {
	public Renderer[] objRenderer;
	public int[] visibilityList;

	public bool[] objRendererDistanceCullingEnabled;
	
	Renderer[] tempList;
	
	// Use this for initialization
	void Start () {
		int amount = 0;
		
		tempList = transform.GetComponentsInChildren<Renderer>();
		
		for(int i = 0; i < tempList.Length; i++) {
			// Only objects without Dynamics LOD components should be handled by this type of LOD
			if(tempList[i].gameObject.GetComponent<LODDynamics>() == null) {
				amount++;
			}
		}
		
		objRenderer = new Renderer[amount];
		objRendererDistanceCullingEnabled = new bool[amount];
		
		amount = 0;
		
		for(int i = 0; i < tempList.Length; i++) {
			if(tempList[i].gameObject.GetComponent<LODDynamics>() == null) {
				objRendererDistanceCullingEnabled[amount] = true;
				objRenderer[amount] = tempList[i];
				
				if(objRenderer[amount].gameObject.GetComponent<LOD>() == null) {
					LOD lod = objRenderer[amount].gameObject.AddComponent<LOD>();
					lod.dist_far = 1000;
				}
				
				amount++;
			}
		}
		
		tempList = null;
	}
}
