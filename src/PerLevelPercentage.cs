/*
 * Each time the button is enabled, shows the percentage saved under "Percentage" plus levelNo. It
 * tints the button complete at 100 or more and regular otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class PerLevelPercentage : MonoBehaviour
{
    public int levelNo;
    int showPercent;

    public Text percent;

    public Image btnImg;

    public Color regular, complete;

    private void OnEnable()
    {
        showPercent = PlayerPrefs.GetInt("Percentage" + levelNo);
        percent.text = showPercent + "%";

        ButtonColor();
    }

    private void ButtonColor()
    {
        if (showPercent >= 100)
        {
            btnImg.color = complete;
        }
        else
        {
            btnImg.color = regular;
        }
    }
}
