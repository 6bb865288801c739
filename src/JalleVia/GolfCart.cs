/*
 * Awards points when a ball lands in a cart, and sends other contacts to a basket. A hit counts
 * only if the ball is still moving vertically faster than 0.2 and it is not the same ball that
 * scored last. Scoring goes through GolfScoreTracker as a point update, a sound, and ball state 3,
 * which shows the cart marker for that ball.
 */
using UnityEngine;

namespace JalleVia
{
    public class GolfCart : MonoBehaviour
    {
        public GameObject golfBall;
        public int points;

        public GameObject scoreTracker;
        private GolfScoreTracker s_ScoreTracker;

        public GameObject basket;
        private int ballID;

        public AudioClip scoreClip;
        // Start is called before the first frame update
        void Start()
        {
            // Must run before any collision, because OnCollisionEnter uses the cached tracker
            // without a null check.
            s_ScoreTracker = scoreTracker.GetComponent<GolfScoreTracker>();
        }

        // Update is called once per frame
        void Update()
        {

        }

        private void OnCollisionEnter(Collision collision)
        {
            // The colliding object is assumed to carry a Rigidbody, a GolfBall and a
            // TrailRenderer. If the same ball collides again, it falls through to the else branch
            // and is moved to the basket.
            if (Mathf.Abs(collision.gameObject.GetComponent<Rigidbody>().velocity.y) > 0.2f && ballID != collision.gameObject.GetInstanceID())
            {
                s_ScoreTracker.UpdateScore(points);
                s_ScoreTracker.PlayScore(scoreClip);
                s_ScoreTracker.UpdateBallState(3, collision.gameObject.GetComponent<GolfBall>().ballNumber);
                ballID = collision.gameObject.GetInstanceID();
            }
            else
            {
                collision.gameObject.GetComponent<TrailRenderer>().enabled = false;
                // The 0.1 upward offset places the ball just above the basket's origin.
                collision.gameObject.transform.position = basket.transform.position + new Vector3(0, 0.1f, 0);
            }
        }
    } 
}
