using System.Collections.Generic;
using UnityEngine;
using JalleVia;

namespace Valve.VR.InteractionSystem
{
    //-------------------------------------------------------------------------
    public class CreateGolfball : MonoBehaviour
    {
        public GameObject golfBall;
        public SteamVR_Action_Boolean generateBallAction;
        public int maxBalls;
        public Vector3 ballOffset;
        /// <summary>
        /// currentBall is the 1-based number of the ball last handed out, so its list index is
        /// currentBall-1. At 0 no ball has been handed out yet.
        /// </summary>
        private int currentBall;
        public GameObject player;

        public GameObject scoreTracker;
        private GolfScoreTracker s_ScoreTracker;

        public Camera ballFollowCam;
        private BallFollow ballFollow;

        public GameObject mat;
        private Collider matCollider;

        public GameObject basket;
        public float basketYOffset;

        // Ball queue
        private List<GameObject> ballList = new List<GameObject>();

        private GameObject ballToEmit;
        /// <summary>
        /// Starts true so the first press hands out a ball. It is cleared on hand-out and set again
        /// only when that ball leaves the mat, so one press gives one ball.
        /// </summary>
        private bool golfballReady = true;
        private bool emitBall;

        private void Start()
        {
            if(scoreTracker != null)
            {
                s_ScoreTracker = scoreTracker.GetComponent<GolfScoreTracker>();
            }

            if(ballFollowCam != null)
            {
                ballFollow = ballFollowCam.GetComponent<BallFollow>();
            }

            matCollider = mat.GetComponent<Collider>();

            CreateStartingBalls();
        }

        private void Update() {
            if(generateBallAction.stateDown && golfballReady)
            {
                CreateBall();
                golfballReady = false;
            }

            // Only the most recently handed-out ball is checked.
            if(currentBall > 0)
            {
                CheckBallOnMat(currentBall-1);
            }
        }

        private void CreateStartingBalls()
        {
            // Spawn all golf balls for the round and store them in our ball queue
            for(int i = 0; i < maxBalls; i++)
            {
                GameObject newBall;
                newBall = Instantiate(golfBall);
                ballList.Add(newBall);
                newBall.GetComponent<TrailRenderer>().enabled = false;
                newBall.transform.position = basket.transform.position + new Vector3(0f, basketYOffset, 0f);
            }
        }

        // Take the next ball from the queue and set the currentBall idx to this
        // ball
        private GameObject CreateBall()
        {
            // Once all maxBalls are used, the next press resets the scoreboard and basket and
            // starts again at ball 1. With maxBalls 10, presses 1 to 10 give balls 1 to 10 and
            // press 11 gives ball 1.
            if(currentBall == maxBalls)
            {
                if(scoreTracker != null)
                {
                    s_ScoreTracker.ResetScoreboard();
                }
                ResetBalls();
                currentBall = 1;
            }
            else
            {
                currentBall++;
            }
            GameObject newBall;
            newBall = ballList[currentBall-1];
            newBall.GetComponent<GolfBall>().SetBallNumber(currentBall);
            Rigidbody newBallRb = newBall.GetComponent<Rigidbody>();
            // Clears any motion the ball picked up while resting in the basket.
            newBallRb.velocity = Vector3.zero;
            newBallRb.angularVelocity = Vector3.zero;
            newBall.GetComponent<Renderer>().material.color = Color.white;
            // Back on "Ball" until CheckBallOnMat moves it to "BallOffMat".
            newBall.layer = LayerMask.NameToLayer("Ball");

            emitBall = true;
            ballToEmit = newBall;

            newBall.transform.position = player.transform.position + ballOffset;
            if(scoreTracker != null)
            {
                s_ScoreTracker.UpdateBallCount();
                s_ScoreTracker.UpdateBallState(0, currentBall);
            }
            if(ballFollowCam != null)
            {
                ballFollow.ball = newBall;
            }

            return newBall;
        }

        // While the ball is in the air and drawing the trail, check when the ball is no
        // longer on the mat. Then we can draw another ball to the player hand
        private void CheckBallOnMat(int ball)
        {
            // Uses the mat's own height, so only horizontal position decides. A ball in the air
            // above the mat still counts as on it.
            Vector3 ballPos = new Vector3(ballList[ball].transform.position.x,
                                         mat.transform.position.y,
                                         ballList[ball].transform.position.z);

            // If we are not currently drawing a ball then that means we are ready to
            // create one, this also lets us know tht if we draw a ball off the mat we
            // want to give the player a new one so they can hit until conclusion
            if(!matCollider.bounds.Contains(ballPos) && !golfballReady)
            {
                ballList[ball].GetComponent<TrailRenderer>().enabled = true;
                ballList[ball].layer = LayerMask.NameToLayer("BallOffMat");
                // State 1 marks the ball off the mat (0 is set at hand-out). ball+1 turns the
                // index back into the 1-based ball number.
                if(scoreTracker != null)
                {
                    s_ScoreTracker.UpdateBallState(1, ball+1);
                }
                golfballReady = true;
            }
        }

        // This is how we give fresh new balls once all regular allotted balls have been
        // hit.
        private void ResetBalls()
        {
            foreach(GameObject ball in ballList)
            {
                // Reset balls at the top of the basket
                Rigidbody ballRB = ball.GetComponent<Rigidbody>();
                ballRB.velocity = Vector3.zero;
                ballRB.angularVelocity = Vector3.zero;
                ball.GetComponent<TrailRenderer>().enabled = false;
                ball.transform.position = basket.transform.position + new Vector3(0f, basketYOffset, 0f);
            }
        }

        private void LateUpdate() {
        }
    }
}
