// Stand-in for the SteamVR plugin (Valve.VR), which talks to the VR device. The host presses the
// buttons, sets the grip and sets what the tracked hands report.
using UnityEngine;

namespace Valve.VR
{
    public class SteamVR_Action_Boolean
    {
        int downFrame = -1;

        public bool stateDown
        {
            get { return downFrame == Time.frameCount; }
        }

        /// <summary>
        /// Host side: the button reads as pressed down for the next frame.
        /// </summary>
        public void Press()
        {
            downFrame = Time.frameCount + 1;
        }
    }

    public class SteamVR_Action_Single
    {
        public float axis;
    }

    public class SteamVR_Behaviour_Pose : MonoBehaviour
    {
        public Transform origin;
        // What the tracked device reports, set by the host.
        public Vector3 velocity;
        public Vector3 angularVelocity;

        public Vector3 GetVelocity()
        {
            return velocity;
        }

        public Vector3 GetAngularVelocity()
        {
            return angularVelocity;
        }
    }
}
