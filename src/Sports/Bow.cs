using UnityEngine;
using Valve.VR.InteractionSystem;
using Valve.VR;

namespace Sports
{
    public class Bow : MonoBehaviour
    {
        public GameObject arrowAttach;
        public GameObject player;
        public GameObject lHandArrowAttach;
        public GameObject rHandArrowAttach;

        
        public Arrow arrow;
        ArrowHand arrowHand;
        public float timeStep;

        SteamVR_Behaviour_Pose trackedObj;
        private FixedJoint joint;

        private Rigidbody rbArrow;
        // Keep track of when the Bow was nocked
        private bool nocked = false;
        
        public SteamVR_Action_Boolean m_BooleanAction_attachArrow = null; // Binding the trigger button on the Bow to the nocked state

        void Start()
        {
            

        }

        // Used to attach the Bow (or arrow) to the player
        void UpdatePos(GameObject equip, Rigidbody equipAttachPoint)
        {
            equip.transform.position = equipAttachPoint.transform.position;
            equip.transform.rotation = equipAttachPoint.transform.rotation;
            joint = equip.AddComponent<FixedJoint>();
            joint.connectedBody = equipAttachPoint;
        }
      
        

        /// <summary>
        /// Distance in world units between arrowAttach's parent and the left-hand attach point.
        /// </summary>
        public float positionLerpThreshold = .15f;
        /// <summary>
        /// Lerp factor, clamped to 0..1: 0 keeps the nock end at its parent, 1 puts it on
        /// arrowAttach, 0.5 halfway.
        /// </summary>
        public float lerpTime;
        private void NockOrNah(out bool nocked)
        {
            // Only the left-hand attach point is compared.
            if (Vector3.Distance(arrowAttach.transform.parent.position, lHandArrowAttach.transform.position) < positionLerpThreshold)
            {
                // This code sets the postion to fit the players hold on the bow until its not. This is because of the nature of using the joint
                // And needing to set the position of the bow immediatley after disabling the joint
                arrow.arrowNockEnd.position = Vector3.Lerp(arrow.arrowNockEnd.parent.transform.position, arrowAttach.transform.position, lerpTime);
                arrow.arrowNockEnd.rotation = Quaternion.Lerp(arrow.arrowNockEnd.parent.transform.rotation, arrowAttach.transform.rotation, lerpTime);
            }
            // Set false whatever the distance.
            nocked = false;
        }

        // Update is called once per frame
        void Update()
        {
            NockOrNah(out nocked);
        }
    }
}
