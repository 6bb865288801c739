/*
 * Debug helper, active in edit and play mode, that logs the name of every LODGroup under this
 * object, inactive ones included, then their count.
 */
using UnityEngine;

namespace MeshCombineStudio
{
    [ExecuteInEditMode]
    public class FindLodGroups : MonoBehaviour
    {
        public bool find = false;

        void Start()
        {
            FindLods();
        }

        void Update()
        {
            // Ticking the box in the inspector runs the search again.
            if (find)
            {
                // Cleared first so each tick triggers one search only.
                find = false;
                FindLods();
            }
        }
        private void FindLods()
        { 
            LODGroup[] lodGroups = GetComponentsInChildren<LODGroup>(true);
            for(int i = 0; i < lodGroups.Length; i++) {
                Debug.Log(lodGroups[i].name);
            }

            Debug.Log("---------------------------------------------");
            Debug.Log("LODGroups found " + lodGroups.Length);
            Debug.Log("---------------------------------------------");
        }
    }
}
