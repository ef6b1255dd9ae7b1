// The game's LOD manager: distance culling of the static objects that LOD components register.
using System.Collections.Generic;
using UnityEngine;

public class LODManager : MonoBehaviour {
	public static LODManager instance;

	public bool lodManagerActive = true;
	public bool lodManagerInsideActive = true;

	List<Transform> objTransforms = new List<Transform>();
	List<Renderer[]> objRenderers = new List<Renderer[]>();
	List<float> objDistFarQuad = new List<float>();
	bool renderersCulled;

	void Awake () {
		instance = this;
	}

	// Registers an object for distance culling; false if it has no renderers to cull
	public bool insertStaticObject(GameObject obj, float distFar) {
		if (obj == null) {
			return false;
		}

		Renderer[] renderers = obj.GetComponentsInChildren<Renderer>();
		if (renderers.Length == 0) {
			return false;
		}

		objTransforms.Add(obj.transform);
		objRenderers.Add(renderers);
		objDistFarQuad.Add(distFar * distFar);
		return true;
	}

	void Update () {
		if (GameGlobals.mainCameraTransform == null) {
			return;
		}

		if (!lodManagerActive) {
			// Manager switched off: everything is rendered again
			if (renderersCulled) {
				for (int i = 0; i < objRenderers.Count; i++) {
					setRenderers(objRenderers[i], true);
				}
				renderersCulled = false;
			}
			return;
		}

		Vector3 camPos = GameGlobals.mainCameraTransform.position;
		for (int i = 0; i < objRenderers.Count; i++) {
			if (objTransforms[i] == null) {
				continue;
			}
			bool visible = (objTransforms[i].position - camPos).sqrMagnitude < objDistFarQuad[i];
			setRenderers(objRenderers[i], visible);
		}
		renderersCulled = true;
	}

	void setRenderers(Renderer[] renderers, bool on) {
		for (int i = 0; i < renderers.Length; i++) {
			if (renderers[i] != null) {
				renderers[i].enabled = on;
			}
		}
	}
}
