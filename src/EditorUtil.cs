using UnityEngine;

public static class EditorUtil {
	private static readonly Vector3[] s_unitBox = new Vector3[8] {
		// top
		new Vector3( -1, +1, +1), new Vector3(+1, +1, +1), new Vector3(+1,-1,+1), new Vector3(-1,-1,+1),
		// bottom
		new Vector3( -1, +1, -1), new Vector3(+1, +1, -1), new Vector3(+1,-1,-1), new Vector3(-1,-1,-1),
	};
	
	/// <summary>
	/// Returns the center and half-extents of the bounds of all renderers under go, rounded with
	/// MathUtil.ReduceDecimals. Without renderers the result is a zero-size box at the origin.
	/// </summary>
	public static void CalcOBB(GameObject go, out Vector3 obbCenter, out Vector3 obbExtents) {
		obbCenter = Vector3.zero;
		obbExtents = 0.5f * Vector3.one;

		Bounds bounds_ws = new Bounds( Vector3.zero, Vector3.zero);
		
		// store the transform here to re-apply it later
		Vector3 localPos = go.transform.localPosition;
		Quaternion localRot = go.transform.localRotation;
		
		// unparent and move the raw asset to origin prior to calculation, otherwise the bounds extents are going to be wrong!
		Transform parent = go.transform.parent;
		go.transform.parent = null;
		// After unparenting, go is its own root, so these lines move go itself.
		go.transform.root.position = Vector3.zero;
		go.transform.root.rotation = Quaternion.identity;
		
		// for all the renderers we also want to include, set the obb manually
		Renderer[] rends = go.transform.GetComponentsInChildren<Renderer>();
		if( rends != null && rends.Length > 0) {
			// Starting from the first renderer's bounds, not the zero-size default, keeps the
			// origin out of the union.
			bounds_ws = rends[0].bounds;
			for( int n=0; n<rends.Length; ++n) {
				if( rends[n] != null )
					bounds_ws.Encapsulate( rends[n].bounds );
			}
		}
		// The parent is restored first, so the saved local position and rotation apply relative to
		// it again.
		go.transform.parent = parent;
		go.transform.localPosition = localPos;
		go.transform.localRotation = localRot;

		obbCenter = 0.5f * (bounds_ws.min + bounds_ws.max); 
		obbCenter = MathUtil.ReduceDecimals( obbCenter, 1000f);
		obbExtents = 0.5f * (bounds_ws.max - bounds_ws.min); 
		obbExtents = MathUtil.ReduceDecimals( obbExtents, 1000f);
	}

	/// <summary>
	/// Each corner is a unit-box corner scaled by the half-extents, rotated, then offset. Indices
	/// 0-3 and 4-7 are the two faces. Gizmos draw only from OnDrawGizmos or OnDrawGizmosSelected.
	/// </summary>
	public static void DrawOrientedBox(Quaternion rotation, Vector3 obbCenter, Vector3 obbExtents ) {
		Vector3[] P = new Vector3[8];
		for(int n=0; n<8; ++n) {
			P[n] = obbCenter + (rotation * Vector3.Scale( s_unitBox[n] , obbExtents));
		}
		// top
		Gizmos.DrawLine( P[0], P[1] );
		Gizmos.DrawLine( P[1], P[2] );
		Gizmos.DrawLine( P[2], P[3] );
		Gizmos.DrawLine( P[3], P[0] );
		// bottom
		Gizmos.DrawLine( P[4], P[5] );
		Gizmos.DrawLine( P[5], P[6] );
		Gizmos.DrawLine( P[6], P[7] );
		Gizmos.DrawLine( P[7], P[4] );
		// connections
		Gizmos.DrawLine( P[0], P[4] );
		Gizmos.DrawLine( P[1], P[5] );
		Gizmos.DrawLine( P[2], P[6] );
		Gizmos.DrawLine( P[3], P[7] );	
	}
}
