using UnityEngine;

public class BatHitSound : MonoBehaviour
{
    public GameObject baseBall;

    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Plays this object's AudioSource only when the other object is tagged BaseBall.
        if(collision.gameObject.tag == "BaseBall")
        {
            GetComponent<AudioSource>().Play();
        }
    }
}
