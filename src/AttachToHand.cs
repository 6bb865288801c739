using UnityEngine;

public class AttachToHand : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject hand;

    private Rigidbody rb;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        // Snaps to the hand only once, at start, and does not follow it afterwards.
        rb.transform.position = hand.transform.position;
        rb.transform.rotation = hand.transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
