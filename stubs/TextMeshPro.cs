// Stand-in for the TextMeshPro package (TMPro): the text component holds its text and draws nothing.
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : MonoBehaviour
    {
        public string text;
    }
}
