/*
 * Keeps the golf score and the per-ball scoreboard. The scoreboard is made of three parallel
 * GameObject arrays, all indexed by ball number minus one, plus a scored flag for each ball.
 * Rings, carts and other callers report events through UpdateBallState. ballCycle counts resets:
 * ResetScoreboard raises it, which cancels pending no-score timers and lets ring triggers accept a
 * ball they blocked before.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

namespace JalleVia
{
    public class GolfScoreTracker : MonoBehaviour
    {
        private int score;
        private int ballCount;

        public TextMeshPro txtScore;
        public GameObject[] balls_scorescreen;
        public GameObject[] golfcart_scorescreen;
        public GameObject[] noScore_scorescreen;

        private bool[] golfballScored;
        public int ballCycle;

        private Vector4 golfballScoreColor;
        // Start is called before the first frame update
        void Start()
        {
            // One flag per icon. golfcart_scorescreen and noScore_scorescreen are indexed the same
            // way, so they must be at least this long.
            golfballScored = new bool[balls_scorescreen.Length];
            Image img = balls_scorescreen[0].GetComponent<Image>();
            // The first icon's colour is saved as the neutral colour that ResetScoreboard restores
            // on every icon.
            golfballScoreColor = img.color;
        }

        public void UpdateScore(int points)
        {
            // 0 means reset, not "add nothing". For example, a score of 15 followed by
            // UpdateScore(0) shows 0.
            if (points == 0)
                score = 0;
            else
                score += points;
            txtScore.text = score.ToString();
        }

        public void UpdateBallCount()
        {
            ballCount++;
        }

        public void PlayScore(AudioClip scoreSound)
        {
            AudioSource aud = GetComponent<AudioSource>();
            aud.clip = scoreSound;
            aud.Play();
        }

        /// <summary>
        /// ballNumber is 1-based; zero, a ball never handed out, is ignored.
        /// </summary>
        public void UpdateBallState(int state, int ballNumber, Color? col = null)
        {
            
            Color ballColor;
            if (col.HasValue)
                ballColor = col.Value;
            else
                ballColor = Color.green;

            if (ballNumber > 0)
            {
                

                // Example: UpdateBallState(2, 3, red) paints balls_scorescreen[2] red and sets
                // golfballScored[2]. Unknown states do nothing.
                switch (state)
                {
                    case 0: //Spawned a ball
                        ChangeScoreboardBallColor(balls_scorescreen[ballNumber - 1], Color.white);
                        break;

                    case 1: //Started a timer for a ball
                        StartCoroutine(GolfballTimer(ballNumber - 1));
                        break;

                    case 2: //Scored in regular game type (Inner Rings)
                        ChangeScoreboardBallColor(balls_scorescreen[ballNumber-1], ballColor);
                        golfballScored[ballNumber - 1] = true;
                        break;

                    case 3: //Scored in Golfcart game type
                        AddGolfCartScoreboard(ballNumber - 1);
                        golfballScored[ballNumber - 1] = true;
                        break;
                }
            }
        }

        private void ChangeScoreboardBallColor(GameObject ball, Color col)
        {
            Image img = ball.GetComponent<Image>();
            img.color = col;
        }

        IEnumerator GolfballTimer(int ballNumber)
        {
            // The cycle is captured at start so a reset during the 10-second wait can be detected
            // afterwards.
            int currentBallCycle = ballCycle;

            yield return new WaitForSeconds(10);

            // The no-score marker appears only if the ball was not scored by ring or cart within
            // 10 seconds, and the scoreboard was not reset meanwhile.
            if (!golfballScored[ballNumber] && currentBallCycle == ballCycle)
            {
                noScore_scorescreen[ballNumber].SetActive(true);
                golfballScored[ballNumber] = false;
            }
        }

        private void AddGolfCartScoreboard(int ballNumber)
        {
            golfcart_scorescreen[ballNumber].SetActive(true);
        }

        public void ResetScoreboard()
        {
            foreach (GameObject obj in balls_scorescreen)
            {
                Image img = obj.GetComponent<Image>();
                img.color = golfballScoreColor;
            }
            foreach (GameObject obj in golfcart_scorescreen)
                obj.SetActive(false);
            foreach (GameObject obj in noScore_scorescreen)
                obj.SetActive(false);
            System.Array.Clear(golfballScored, 0, golfballScored.Length);
            // Also rewrites the score text through UpdateScore's reset path.
            UpdateScore(0);
            ballCount = 0;
            // A raised cycle makes running GolfballTimer coroutines skip their marker. Ring
            // triggers also accept a repeat ball again.
            ballCycle++;
        }

        // Update is called once per frame
        void Update()
        {

        }
    } 
}
