/*
 * On each press of the SteamVR action while no joint exists, moves a ring instance to the hand and
 * binds it to the hand's Rigidbody with a FixedJoint, instantiating a new ring from the prefab
 * only when none exists.
 */
using Valve.VR;
using UnityEngine;

public class AttachRingToss : MonoBehaviour
{
    // Start is called before the first frame update
    
    public GameObject ring;
    private GameObject ringClone;
    public GameObject hand;
    
    Joint joint;
    public SteamVR_Action_Boolean spawnBall;
    void Start()
    {
    }

    void SpawnRing()
    {
        ringClone = Instantiate(ring);
    }

    void AttachTheRing()
    {
        ringClone.transform.position = hand.transform.position;
        joint = ringClone.AddComponent<FixedJoint>();
       
        joint.connectedBody = hand.GetComponent<Rigidbody>();
        
    }
   
    // Update is called once per frame
    void Update()
    {
        
        // Unity's overloaded null check is also true once the joint is destroyed, so a later press
        // attaches the ring again.
        if(joint == null)
        {
            if(spawnBall.stateDown)
            {
                if(ringClone == null)
                {
                    SpawnRing();
                }
                AttachTheRing();
            }
        }
    }
}
