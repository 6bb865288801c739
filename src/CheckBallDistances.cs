/*
 * When the SteamVR action is pressed, logs the name and the distance from the main camera of every
 * object tagged Balls.
 */
using Valve.VR;
using UnityEngine;
using TMPro;

public class CheckBallDistances : MonoBehaviour
{
    // Start is called before the first frame update

    public SteamVR_Action_Boolean m_BooleanAction;
    public Camera mainCamera;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(m_BooleanAction.stateDown)
        {
            CheckDistance();
        }
    }

    void CheckDistance()
    {
        GameObject[] balls = GameObject.FindGameObjectsWithTag("Balls");

        for(int i = 0; i < balls.Length; i ++)
        {
            // The Vector3 positions convert implicitly to Vector2 here, so z is dropped and only
            // the x-y distance is logged.
            float distance =  Vector2.Distance(balls[i].transform.position, mainCamera.transform.position);
            Debug.Log(balls[i].name);
            Debug.Log(distance);
        }
    }
}
