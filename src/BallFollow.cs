using UnityEngine;

public class BallFollow : MonoBehaviour
{
    public GameObject ball;
    public Vector3 offset;

    private Vector3 startingPos;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // This runs every frame with no null check, so ball must be assigned.
        transform.position = ball.transform.position + offset;
    }
}
