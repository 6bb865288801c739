using Valve.VR;
using System.Collections.Generic;
using UnityEngine;

//This class is attached to a prefab that acts like a shark head, which shoots out the baseball
public class PitchingPlacer : MonoBehaviour
{
    //How far away from the front of player and level we want the item to spwan
    public float sharkDistance;
    public float targetDistance;

    public Camera mainCamera;

    //Keep ranges between -1 and +1
    public float adjustSideAngle;
    public float adjustUpAngle;

    //Cooldown timer for pitch
    public float waitCounterMax;
    private float waitCounter;
    private bool goodToGo;
    private bool pitchReady;
    private bool moving = true;

    //The ball object
    public GameObject theBall;
    private Rigidbody rbBall;
    public float ballSpeed;
    public Vector3 ballOffset;

    //Ball Target
    public GameObject pitchingTarget;

    //List to store all the balls throw
    private List<GameObject> ballList = new List<GameObject>();
    public int maxBalls;
    private int ballCount;
    private int lastBallUsed;

    private float sharkHeight;

    public SteamVR_Action_Boolean m_BooleanAction;

    //This works because this pitching mechanic is attached to a Prefab, so awake/start methods set to go upon spawning
    void Start()
    {
        // The height is stored once at spawn, and every later placement keeps the head level at
        // this height.
        sharkHeight = transform.position.y;
    }

    void Update()
    {
        // Until the batter confirms a stance, the head keeps following the camera once the counter
        // is full.
        if (moving)
        {
            CounterCheck();
        }

        // The pitch fires one second after the press, which gives the sound a moment to play
        // first.
        if(pitchReady == true && m_BooleanAction.stateDown)
        {
            Invoke("PitchBall", 1f);
            GetComponent<AudioSource>().Play();
        }

        // The same button first locks the stance (goodToGo) and on later presses pitches
        // (pitchReady).
        if(goodToGo == true && m_BooleanAction.stateDown)
        {
            BatterStance();
        }
    }

    // Update does not run while disabled, so the stance is freed here.
    void OnDisable()
    {
        moving = true;
        pitchReady = false;
    }

    /// <summary>
    /// Puts the head sharkDistance ahead of the camera and aims it at a target behind the player,
    /// so balls fly toward the batter.
    /// </summary>
    void PitchingPlacement()
    {
            //Puts the pitching device in front of the camera at its own height, to create shooting distance
            transform.position = mainCamera.transform.position + sharkDistance * mainCamera.transform.forward;
            // Zeroing out camera pitch keeps the head at its spawn height.
            transform.position = new Vector3(transform.position.x, sharkHeight, transform.position.z);


            //Rotates pitching device to point towards the direction opposite of facing the player
            pitchingTarget.SetActive(true);

            pitchingTarget.transform.position = mainCamera.transform.position + targetDistance * -mainCamera.transform.forward;

            //Fine tuning adjustment- offsets the aiming target for the pitching device
            //keep between -1 and +1
            pitchingTarget.transform.position = new Vector3(pitchingTarget.transform.position.x, sharkHeight + adjustUpAngle, pitchingTarget.transform.position.z) + mainCamera.transform.right * adjustSideAngle;
            transform.LookAt(pitchingTarget.transform);

            goodToGo = true;
    }

    void CounterCheck()
    {
        //Little counter check
        if (waitCounter < waitCounterMax)
        {
            // The counter goes up once per frame, not by time, so the delay depends on frame rate.
            waitCounter++;
            return;
        }
        else
        {
            PitchingPlacement();
        }
    }

    void BatterStance()
    {
        moving = false;
        goodToGo = false;
        pitchReady = true;
    }

    void PitchBall()
    {
        GameObject userBall = CreateBall();

        userBall.transform.position -= ballOffset;

        rbBall = userBall.GetComponent<Rigidbody>();
        rbBall.AddForce(transform.forward * ballSpeed, ForceMode.Impulse);
    }

    /// <summary>
    /// Pools up to maxBalls balls. After that the oldest is reused in round-robin order, reset to
    /// zero velocity.
    /// </summary>
    GameObject CreateBall()
    {
        GameObject ball;

        if(ballList.Count < maxBalls)
        {
            // Balls are parented to the head, so they move with it until they are thrown.
            ball = Instantiate(theBall, transform);
            ballList.Add(ball);
        }
        else
        {
            ball = ballList[lastBallUsed];
            Rigidbody r_Ball = ball.GetComponent<Rigidbody>();
            r_Ball.velocity = Vector3.zero;
            r_Ball.angularVelocity = Vector3.zero;

            if(lastBallUsed >= maxBalls-1){
                lastBallUsed = 0;
            }
            else {
                lastBallUsed += 1;
            }
            
        }
        // The offset added here is taken away again in PitchBall, so the ball starts at the head's
        // own position.
        ball.transform.position = transform.position + ballOffset;
        return ball;
    }
}
