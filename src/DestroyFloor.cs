/*
 * Shows the next level number, or END after the last level, on a floor trigger. It cycles the
 * number's colour every few frames and removes the floor when the player enters it.
 */
using TMPro;
using UnityEngine;

public class DestroyFloor : MonoBehaviour
{
    public TextMeshPro leveltext_1;
    public TextMeshPro leveltext;
    public Color[] color;
    float time;
    public bool start;

    private void Start()
    {
        if(!start)
        {
            // Level 9 shows "10", and from level 10 up the number is blanked and END is shown.
            // When start is set, both texts keep whatever they were given in the scene.
            if(LevelManager.Instance.level <= 9)
            {
                leveltext.text = (LevelManager.Instance.level + 1).ToString();
                leveltext_1.text = "LEVEL";
            }
            else
            {
                leveltext.text = string.Empty;
                leveltext_1.text = "END";
            }
        }
    }

    void Update()
    {
        ChangeColor();
    }

    void ChangeColor()
    {
        // This counts frames, not seconds: frames 1-10 use color[0], 11-20 use color[1] and 21-30
        // use color[2], then frame 31 resets the count without recolouring. So color needs at
        // least three entries.
        time++;
        if (time <= 10f)
        {
            leveltext.color = color[0];
        }
        else if (time > 10f && time <= 20f)
        {
            leveltext.color = color[1];
        }
        else if (time > 20f && time <= 30f)
        {
            leveltext.color = color[2];
        }
        else if(time > 30f)
        {
            time = 0f;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            Destroy(gameObject);
        }
    }
}
