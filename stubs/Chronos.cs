// Stand-in for the Chronos time asset: the Timekeeper finds the global clocks that the scene adds
// to it by key. It holds the time scales; it rescales no time.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Chronos
{
    public class Clock : MonoBehaviour
    {
        public float localTimeScale = 1;
    }

    public class GlobalClock : Clock
    {
        public string key;
    }

    public class Timeline : MonoBehaviour
    {
    }

    public class Timekeeper : MonoBehaviour
    {
        public static Timekeeper instance;

        void Awake()
        {
            instance = this;
        }

        public GlobalClock Clock(string key)
        {
            GlobalClock clock = gameObject.components.OfType<GlobalClock>().FirstOrDefault(c => c.key == key);
            if (clock == null)
                throw new KeyNotFoundException("Unknown global clock '" + key + "'.");
            return clock;
        }
    }
}
