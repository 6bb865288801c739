using UnityEngine;

public class BladeRotate : MonoBehaviour
{
    // Start is called before the first frame update

    Rigidbody m_Rigidbody;
    Vector3 m_EulerAngleVelocity;
    public float speed;
    void Start()
    {
        // speed is read only here, in degrees per second about local Z, so later edits have no
        // effect.
        m_EulerAngleVelocity = new Vector3(0,0, speed);
        m_Rigidbody = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime is the fixed step. For example, speed 90 at 0.02 s turns
    /// 1.8 degrees per step.
    /// </summary>
    void FixedUpdate()
    {
        //Increment Rigidbody rotation each fixed frame using Quaternion.Euler multiplied by time
        Quaternion deltaRotation = Quaternion.Euler(m_EulerAngleVelocity * Time.deltaTime);
        //Increment the rotation of the Rigidbody (make sure to reverse the order of multiplication)
        m_Rigidbody.MoveRotation(m_Rigidbody.rotation * deltaRotation);
    }
}
