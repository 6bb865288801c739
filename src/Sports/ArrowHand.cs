using UnityEngine;
namespace Sports
{
    /// <summary>
    /// Holds the attachment rigidbody and hand references. This class adds no behaviour.
    /// </summary>
    public class ArrowHand : MonoBehaviour
    {
        public Rigidbody arrowAttachmentPoint;
        public GameObject hand;
        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            
        }
    }

}
