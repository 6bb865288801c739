using UnityEngine;

public class CheckBallInHole : MonoBehaviour
{
    // Start is called before the first frame update

    AudioSource snd_ballInHole;
    void Start()
    {
        snd_ballInHole = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Plays for any collider entering the trigger, whatever it is.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        snd_ballInHole.Play();
    }
}
