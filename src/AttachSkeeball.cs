/*
 * On each press of the SteamVR action while no joint exists, moves a skeeball instance to the hand
 * and binds it to the hand's Rigidbody with a FixedJoint, instantiating a new skeeball from the
 * prefab only when none exists.
 */
using Valve.VR;
using UnityEngine;

public class AttachSkeeball : MonoBehaviour
{
    // Start is called before the first frame update
    
    public GameObject skeeball;
    private GameObject skeeballClone;
    public GameObject hand;
    
    Joint joint;
    public SteamVR_Action_Boolean spawnBall;
    void Start()
    {
    }

    void SpawnSkeeball()
    {
        skeeballClone = Instantiate(skeeball);
    }

    void AttachTheSkeeball()
    {
        
        skeeballClone.transform.position = hand.transform.position;
        joint = skeeballClone.AddComponent<FixedJoint>();
       
        joint.connectedBody = hand.GetComponent<Rigidbody>();
        
    }
   
    // Update is called once per frame
    void Update()
    {
        
        // Unity's overloaded null check is also true once the joint is destroyed, so a later press
        // attaches the existing skeeball again.
        if(joint == null)
        {
            if(spawnBall.stateDown)
            {
                if(skeeballClone == null)
                {
                    SpawnSkeeball();
                }
                AttachTheSkeeball();
            }
        }
    }
}
