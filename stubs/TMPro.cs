// Stand-in for TextMesh Pro (TMPro): a plain component that keeps its text and colour.
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : MonoBehaviour
    {
        public string text = "";
        public Color color = new Color(1, 1, 1);
    }
}
