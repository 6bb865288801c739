using UnityEngine;

namespace Sports
{
    public class Arrow : MonoBehaviour
    {

      /// <summary>
      /// Bow moves this transform toward its attach point, lerping from the transform's parent.
      /// </summary>
      public Transform arrowNockEnd; 

        // Start is called before the first frame update
        void Start()
        {
            
        }

        private void OnCollisionEnter(Collision collision) {
           

        }

        // Update is called once per frame
        void Update()
        {
        }
    }
}
