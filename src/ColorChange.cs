using UnityEngine;
using UnityEngine.UI;

public class ColorChange : MonoBehaviour
{
    public Color[] color;
    float time;
    public float duration;
    public Image img;
    public Text txt;
    public bool image;
    public bool text;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // One timer serves both, so it advances once a frame.
        time += 1 * Time.deltaTime;
        if (image)
        {
            ImageColor();
        }

        if (text)
        {
            TextColor();
        }

    }
    void ImageColor()
    {
        // With duration 2, color[0] shows from 0 to 2 s and color[1] from 2 to 4 s, then the timer
        // restarts. The color array needs at least two entries.
        if (time < duration)
        {
            img.color = color[0];
        }
        else if (time >= duration && time <= duration + duration)
        {
            img.color = color[1];
        }
        else
        {
            // The reset frame sets no color, and the next frame starts color[0] again.
            time = 0;
        }
    }

    void TextColor()
    {
        if (time < duration)
        {
            txt.color = color[0];
        }
        else if (time >= duration && time <= duration + duration)
        {
            txt.color = color[1];
        }
        else
        {
            time = 0;
        }
    }
}
