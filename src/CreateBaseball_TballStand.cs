/*
 * Pools baseballs: on the SteamVR action, while VariableManager reports sport 1, hands out a ball
 * placed at the player plus ballOffset. Until maxBalls balls exist, each press instantiates a new
 * one. After that, presses reuse the existing balls in round-robin order and clear their linear
 * and angular velocity first.
 */
using System.Collections.Generic;
using Valve.VR;
using UnityEngine;

public class CreateBaseball_TballStand : MonoBehaviour
{
    // Start is called before the first frame update

    public GameObject baseball;
    public GameObject tballStand;

    public SteamVR_Action_Boolean generateBallAction;

    public int maxBalls;

    public Vector3 ballOffset;

    private int lastBallUsed = 0;


    private List<GameObject> ballList = new List<GameObject>();
    public GameObject player;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (generateBallAction.stateDown && VariableManager.Instance.GetCurrentSport() == 1)
        {
            CreateBall();
        }
    }

    GameObject CreateBall()
    {
        GameObject ball = null;

        if (ballList.Count < maxBalls)
        {
            ball = Instantiate(baseball);
            ballList.Add(ball);
        }
        else
        {
            ball = ballList[lastBallUsed];
            Rigidbody rb = ball.GetComponent<Rigidbody>();
            rb.velocity = Vector3.zero;
            rb.angularVelocity = Vector3.zero;

            // Wraps the cursor: with maxBalls 3, presses four to six reuse indexes 0, 1 and 2, and
            // the cursor then returns to 0.
            if (lastBallUsed >= maxBalls - 1)
            {
                lastBallUsed = 0;
            }
            else
            {
                lastBallUsed++;
            }


        }

        // Applies to both new and reused balls; rotation is left unchanged.
        ball.transform.position = player.transform.position + ballOffset;
        return ball;
    }

    void CheckDistance()
    {

    }
}
