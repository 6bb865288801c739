/*
 * Fades the object in by driving the "_Reveal" float on each of its renderer's materials. The
 * value starts at revealerMin and rises each frame by transitionSpeed times frame time until it
 * reaches revealerMax. Disabling the component returns the value to revealerMin, so the fade
 * replays the next time it is enabled.
 */
using UnityEngine;

public class PhaseIn : MonoBehaviour
{
    public float transitionSpeed;
    public float revealerMax = 0.5f;
    public float revealerMin = -0.4f;
    private float revealer;

    private Material[] attachedMats;

    private void Start()
    {
        SetObjectTransparent();
    }

    void SetObjectTransparent()
    {
        revealer = revealerMin;

        // The material array is kept so that PhaseObjectIn can update the same materials each
        // frame.
        attachedMats = transform.gameObject.GetComponent<Renderer>().materials;
        foreach (Material mat in attachedMats)
        {
            mat.SetFloat("_Reveal", revealer);
        }
    }

    void PhaseObjectIn()
    {
        // Example: transitionSpeed 0.3 covers the default span from -0.4 to 0.5, which is 0.9, in
        // about 3 seconds.
        revealer += transitionSpeed * Time.deltaTime;

        if (revealer > revealerMax)
        {
            // The clamp stops the last step from overshooting, so Update's check stops calling
            // PhaseObjectIn.
            revealer = revealerMax;
        }

        foreach (Material mat in attachedMats)
        {
            mat.SetFloat("_Reveal", revealer);
        }
    }

    private void OnDisable()
    {
        SetObjectTransparent();
    }

    // Update is called once per frame
    void Update()
    {
        if (revealer < revealerMax)
        {
            PhaseObjectIn();
        }
    }
}
