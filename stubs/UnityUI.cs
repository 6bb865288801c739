// Stand-in for Unity UI (UnityEngine.UI): an Image holds its colour and draws nothing.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
    }
}
