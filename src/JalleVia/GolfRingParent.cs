/*
 * Turns ring hits reported by GolfRingChild triggers into points, a sound, a scoreboard colour and
 * a one-second light flash. An inner hit stores the ball in ballCheck. That ball's next outer
 * entry is then dropped once instead of scoring again. Every other outer entry scores outerPoints.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace JalleVia
{
    public class GolfRingParent : MonoBehaviour
    {
        public GameObject scoreTracker;
        private GolfScoreTracker s_ScoreTracker;

        public GameObject lightScore;
        public int innerPoints;
        public int outerPoints;

        public AudioClip sndScoreOuter;

        private GameObject ballCheck = null;

        private Color scoreColor;

        // Start is called before the first frame update
        void Start()
        {
            s_ScoreTracker = scoreTracker.GetComponent<GolfScoreTracker>();
            // The first child's material colour is the colour this ring paints a ball's scoreboard
            // icon.
            scoreColor = transform.GetChild(0).GetComponent<Renderer>().material.color;
        }

        public void Score(int ringNumber, GameObject ball)
        {
            int points = outerPoints;

            // Example: a ball enters the inner trigger and scores innerPoints, then enters the
            // outer trigger. The ID match clears ballCheck and returns without adding outerPoints.
            if (ringNumber == 1)
            {
                points = innerPoints;
                ballCheck = ball;
            }
                
            else
            {
                if (ballCheck != null && ball.GetInstanceID() == ballCheck.GetInstanceID())
                {
                    ballCheck = null;
                    return;
                }
            }

            // Passing 0 here resets the running total, because UpdateScore treats 0 as a reset.
            s_ScoreTracker.UpdateScore(points);
            s_ScoreTracker.PlayScore(sndScoreOuter);
            s_ScoreTracker.UpdateBallState(2, ball.GetComponent<GolfBall>().ballNumber, scoreColor);
            // Each score starts its own coroutine. Two hits within one second each turn the light
            // off after their own delay.
            StartCoroutine(FlickerLight());
        }

        IEnumerator FlickerLight()
        {
            lightScore.SetActive(true);
            yield return new WaitForSeconds(1);
            lightScore.SetActive(false);
        }
    } 
}
