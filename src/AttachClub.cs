using UnityEngine;

public class AttachClub : MonoBehaviour
{
    // Start is called before the first frame update

    public GameObject club;
    public GameObject player;
    void Start()
    {
        
        // The club is moved onto the player before the joint is added, because the joint holds
        // whatever offset exists when it connects.
        club.transform.position = player.transform.position;
        var joint = club.AddComponent<FixedJoint>();
        joint.connectedBody = player.GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
