using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    // Start is called before the first frame update
    
    public Camera cameraFollowing;
    public Vector3 offset;
    private Camera cameraClone;
    void Start()
    {
        // Only the clone moves, so the assigned camera keeps its own transform.
        cameraClone = Instantiate(cameraFollowing);
    }

    // Update is called once per frame
    void Update()
    {
        // The offset is subtracted, so an offset of (0,0,5) places the camera 5 units toward -Z.
        cameraClone.transform.position = transform.position - offset;
        cameraClone.transform.LookAt(transform);
    }
}
