using UnityEngine;

public class ChallangeAppereance : MonoBehaviour
{
    public Color[] color;
    
    // Start is called before the first frame update
    void Start()
    {
        Color();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void Color()
    {
        // randomNo must be a valid index into color, or this throws.
        RenderSettings.fogColor = color[GameManager.Instance.randomNo];
        RenderSettings.fog = true;
        Camera.main.backgroundColor = color[GameManager.Instance.randomNo];
    }
    
}
