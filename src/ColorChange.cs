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
        time += 1 * Time.deltaTime;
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
            time = 0;
        }
    }

    void TextColor()
    {
        time += 1 * Time.deltaTime;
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
