/*
 * Once the scene starts, passes the assigned GameObjects to the mesh combiner as search parents
 * and runs a full combine.
 */
using UnityEngine;

namespace MeshCombineStudio
{
	public class CombineRuntime : MonoBehaviour
	{
        public MeshCombiner meshCombiner;
        public GameObject[] gos;
        public bool useSearchConditions = true;

        void Start()
        {
            Combine();
            
        }

        private void Combine()
        {
            // The flag passed next comes from the inspector toggle, true by default.
            meshCombiner.searchOptions.parentGOs = gos;  
            meshCombiner.CombineAll(useSearchConditions);
        }
    }
}
