using UnityEngine;

public class AddVelocity : MonoBehaviour
{
    // Start is called before the first frame update
    private Rigidbody rb;
    private Vector3 _velocity;
    
    
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        AddObjectVelocity();
    }

    void AddObjectVelocity()
    {
        // Reassigned every frame, so any change from gravity or collisions is overwritten on the
        // next frame.
        rb.velocity = new Vector3(50.0f,50.0f,50.0f);
    }
}
