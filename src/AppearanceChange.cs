using UnityEngine;

public class AppearanceChange : MonoBehaviour
{
    public Color[] color;
    // Start is called before the first frame update
    void Start()
    {
        Color();
    }

    private void Color()
    {
        // randomNo must be a valid index into color, or this throws.
        RenderSettings.fogColor = color[LevelManager.Instance.randomNo];
        RenderSettings.fog = true;
        Camera.main.backgroundColor = color[LevelManager.Instance.randomNo];
    }
}
