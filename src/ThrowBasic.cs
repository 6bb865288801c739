/*
 * Throws a jointed object with the hand's recent motion instead of the controller's speed at the
 * release frame. Each physics step while a FixedJoint is present, the controller pose's linear and
 * angular velocities go into ring buffers of pastFrames samples. Squeezing the grip past
 * throwGripStrength arms a throw, and easing below it releases. ThrowEquip then removes the joint,
 * averages the buffers and scales the linear velocity by a speed-dependent gain.
 */
using UnityEngine;
using Valve.VR;

public class ThrowBasic : MonoBehaviour
{
    ///SteamVR input actions
    //Single actions are a single value over time from 0.0 to 1.0
    public SteamVR_Action_Single m_SingleAction_gripStrength;

    private SteamVR_Behaviour_Pose trackedObj;
    private FixedJoint joint;
    private Rigidbody rb;

    private Vector3 angularVel;
    private Vector3 linearVel;
    public int pastFrames;
    private Vector3[] pastLinearVels;
    private Vector3[] pastAngularVels;
    private int count;

    public float throwGripStrength;
    private bool readyToThrow;

    public float vMax;
    public float expGain;
    public float vGainMax;
    public float expLength;

    void Start()
    {
        rb = GetComponent<Rigidbody>();

        // pastFrames is read only here, so changing it later does not resize the buffers.
        pastLinearVels = new Vector3[pastFrames];
        pastAngularVels = new Vector3[pastFrames];
    }

    void ThrowEquip()
    {
        DestroyImmediate(joint);
        joint = null;

        // The mean divides by the full buffer length, so slots not filled since the last clear
        // count as zero.
        linearVel = GetMeanVector(pastLinearVels);
        angularVel = GetMeanVector(pastAngularVels);
        // The next hold starts from empty samples, as the first one does.
        System.Array.Clear(pastLinearVels, 0, pastFrames);
        System.Array.Clear(pastAngularVels, 0, pastFrames);

        // gain = expGain * exp(-expLength / max(vMax - speed, 0)) + vGainMax - expGain. Example:
        // expGain 1, expLength 1, vMax 3, vGainMax 2 and speed 2 give exp(-1) + 1, about 1.37. At
        // speed 0 the gain is about 1.72. At or above vMax the divisor is 0 and the gain becomes
        // vGainMax - expGain. Spin is not scaled.
        linearVel *= expGain * Mathf.Exp(-expLength * Mathf.Pow(Mathf.Max(vMax - linearVel.magnitude, 0), -1)) + (vGainMax - expGain);
        rb.velocity = linearVel;
        rb.angularVelocity = angularVel;
        print(rb.velocity);
    }

    Vector3 GetMeanVector(Vector3[] theVectorArray)
    {
        if (theVectorArray.Length == 0)
        {
            return Vector3.zero;
        }

        float x = 0;
        float y = 0;
        float z = 0;

        foreach (Vector3 v in theVectorArray)
        {
            x += v.x;
            y += v.y;
            z += v.z;
        }
        return new Vector3(x / theVectorArray.Length, y / theVectorArray.Length, z / theVectorArray.Length);
    }

    void FixedUpdate()
    {
        // The joint is looked up every step, so any script that adds a FixedJoint to this object
        // starts the sampling.
        joint = GetComponent<FixedJoint>();
        if (joint != null)
        {
            trackedObj = joint.connectedBody.GetComponentInParent<SteamVR_Behaviour_Pose>();

            pastLinearVels[count] = trackedObj.GetVelocity();
            pastAngularVels[count] = trackedObj.GetAngularVelocity();

            // The write index wraps, so the buffer keeps the most recent pastFrames samples.
            count++;
            if (count >= pastFrames)
            {
                count = 0;
            }

            if (m_SingleAction_gripStrength.axis > throwGripStrength)
            {
                readyToThrow = true;
            }
            // A grip exactly at the threshold neither arms nor releases.
            if ((m_SingleAction_gripStrength.axis < throwGripStrength) && readyToThrow)
            {
                readyToThrow = false;
                ThrowEquip();
            }
        }
    }
}
