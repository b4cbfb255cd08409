/*
 * Tints an image with the color at LevelManager's random index, 0 to 4.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelPanel : MonoBehaviour
{
    public Image img;
    public Color[] color;



    private void Start()
    {
        img.color = color[LevelManager.Instance.randomNo];

    }
}
