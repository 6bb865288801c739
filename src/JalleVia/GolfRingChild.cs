/*
 * Detects a ball entering one ring's trigger and passes it to the GolfRingParent two levels up, as
 * ring 1 for inner and ring 0 for outer. It stores the last ball's instance ID so one ball is not
 * sent twice on the same ring. Update lifts that block once GolfScoreTracker.ballCycle differs
 * from the value seen at the last entry, which happens after a scoreboard reset.
 */
using UnityEngine;

namespace JalleVia
{
    public class GolfRingChild : MonoBehaviour
    {
        public Rings ring;
        public GameObject scoreTracker;
        private GolfScoreTracker s_ScoreTracker;

        private int tempBallCycle;

        private int ballID;
        private bool acceptBall;

        void Start()
        {
            if(scoreTracker != null)
                s_ScoreTracker = scoreTracker.GetComponent<GolfScoreTracker>();
        }

        public void OnTriggerEnter(Collider other)
        {
            tempBallCycle = s_ScoreTracker.ballCycle;

            if (ballID != other.gameObject.GetInstanceID() || acceptBall)
            {
                ballID = other.gameObject.GetInstanceID();
                int ringNumber = 0;

                if (ring == Rings.inner)
                    ringNumber = 1;

                // The transform's grandparent must carry a GolfRingParent, or this line throws.
                transform.parent.parent.gameObject.GetComponent<GolfRingParent>().Score(ringNumber, other.gameObject);
            }
        }

        private void Update()
        {
            if (s_ScoreTracker.ballCycle == tempBallCycle)
            {
                acceptBall = false;
            }
            else
                acceptBall = true;
        }
        public enum Rings { outer, inner}
    }
}
