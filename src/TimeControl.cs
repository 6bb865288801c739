/*
 * Sets the time scale of the Chronos clock named "Enemies" from the number keys. Key 1 sets -1,
 * which runs that clock's time backward. Keys 2 to 5 set 0, 0.5, 1 and 2. The clock is fetched
 * every frame, and the else-if chain means that only the lowest-numbered key pressed in a frame
 * takes effect.
 */
using UnityEngine;
using Chronos;


public class TimeControl : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        Clock chrono = Timekeeper.instance.Clock("Enemies");
        
        if(Input.GetKeyDown(KeyCode.Alpha1))
        {
            chrono.localTimeScale = -1;
        }
        else if(Input.GetKeyDown(KeyCode.Alpha2))
        {
            chrono.localTimeScale = 0;
        }

        else if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            chrono.localTimeScale = 0.5f;
        }

        else if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            chrono.localTimeScale = 1;
        }

        else if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            chrono.localTimeScale = 2;
        }
    }
}
