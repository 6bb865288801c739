/*
 * Holds the number that scoring code reads to mark this ball's slot on the scoreboard.
 */
using UnityEngine;

namespace JalleVia
{
    public class GolfBall : MonoBehaviour
    {
        public int ballNumber;

        void Start()
        {
        }
        void Update()
        {

        }

        public void SetBallNumber(int number)
        {
            ballNumber = number;
        }
    } 
}
