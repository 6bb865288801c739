/*
 * While the object is selected in the editor, draws a green sphere at each vertex of the
 * MeshFilter's shared mesh. It also draws blue normals and red tangents, each scaled by 0.5, all
 * in world space. The filter and mesh are cached the first time they are found.
 */
using UnityEngine;

public class VisualizeMesh : MonoBehaviour {

	MeshFilter mf;
	Mesh m;


	void OnDrawGizmosSelected() {
		if (!mf) { mf = GetComponent<MeshFilter>(); }
		if (!mf) { return; }
		if (!m) { m = mf.sharedMesh; }
		if (!m) { return; }
		
		var verts = m.vertices;
		var normals = m.normals;
		var tangents = m.tangents;
		var localToWorld = transform.localToWorldMatrix;
		// Transforming normals by the inverse-transpose keeps them perpendicular to the surface
		// under non-uniform scale.
		var normalMatrix = localToWorld.inverse.transpose;
		
		for (int i = 0; i < verts.Length; i++) {
			Gizmos.color = Color.green;
			var worldPos = localToWorld.MultiplyPoint3x4(verts[i]);
			Gizmos.DrawSphere(worldPos, sphereRadius);
			Gizmos.color = Color.blue;
			if (i < normals.Length) { Gizmos.DrawLine(worldPos, worldPos + normalMatrix.MultiplyVector(normals[i]) * 0.5f); }
			Gizmos.color = Color.red;
			if (i < tangents.Length) { Gizmos.DrawLine(worldPos, worldPos + localToWorld.MultiplyVector(new Vector3(tangents[i].x, tangents[i].y, tangents[i].z)) * 0.5f); }
		}
	}

	public float sphereRadius = 0.05f;

}
