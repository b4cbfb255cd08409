// Stand-in for Unity's UI package (UnityEngine.UI): plain components that keep what the scripts set on them.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = new Color(1, 1, 1);
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
        public float fillAmount = 1;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }
}
