// Stand-in for the Mesh Combine Studio asset: CombineAll merges the meshes under the search
// parents into one combined mesh object, in world space, and turns their renderers off.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MeshCombineStudio
{
    public class MeshCombiner : MonoBehaviour
    {
        public SearchOptions searchOptions = new SearchOptions();

        public class SearchOptions
        {
            public GameObject[] parentGOs;
        }

        public void CombineAll(bool useSearchConditions)
        {
            var vertices = new List<Vector3>();
            foreach (GameObject parent in searchOptions.parentGOs)
                foreach (MeshFilter filter in parent.transform.GetComponentsInChildren<MeshFilter>())
                {
                    Matrix4x4 toWorld = filter.transform.localToWorldMatrix;
                    vertices.AddRange(filter.sharedMesh.vertices.Select(toWorld.MultiplyPoint3x4));
                    filter.GetComponent<MeshRenderer>().enabled = false;
                }
            var combined = new GameObject(name + " (Combined)");
            combined.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = vertices.ToArray() };
            combined.AddComponent<MeshRenderer>();
        }
    }

    public class MCS_RemoveTris : MonoBehaviour
    {
    }
}
