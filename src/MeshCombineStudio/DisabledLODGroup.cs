/*
 * Holds an LOD group alongside a hidden mesh combiner reference.
 */
using UnityEngine;

namespace MeshCombineStudio
{
    public class DisabledLODGroup : MonoBehaviour
    {
        [HideInInspector]
        public MeshCombiner meshCombiner;
        public LODGroup lodGroup;
    }
}
