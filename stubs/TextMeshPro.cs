// Stand-in for TextMeshPro (TMPro), not the real package: a component that holds its text.
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : MonoBehaviour
    {
        public string text { get; set; }
    }
}
