/*
 * Sums the saved per-level percentages for levels min through max, scales the sum against
 * maxPossibleValue and shows a whole-number percent each time the object is enabled. Unless the
 * object is marked last, LevelStatus hides lockImg once that percent reaches valueToUnlock.
 */
using UnityEngine;
using UnityEngine.UI;

public class CalculateTotal : MonoBehaviour
{
    public int min;
    public int max;
    private float individualPercent;
    private int summedPercent;
    private float percentage;
    public Text totalPercentTxt;
    public float maxPossibleValue;
    //These are for locking
    public int valueToUnlock;
    public GameObject lockImg;
    public bool last;


    void OnEnable()
    {
        Calculation();
        totalPercentTxt.text = percentage.ToString() + "%";
        LevelStatus();
    }
    void OnDisable()
    {
        // Without this reset the next OnEnable would add onto the old sum.
        summedPercent = 0;
        percentage = 0;
    }

   

    //Impoetant Functions for Locking
    void LevelStatus()
    {
        if (!last)
        {
            if (percentage >= valueToUnlock)
            {
                lockImg.SetActive(false);
            }
            else
            {
                lockImg.SetActive(true);
            }
        }
    }


    void Calculation()
    {
        for (int i = min; i < max + 1; i++)
        {
            // A level with no saved entry reads 0.
            individualPercent = PlayerPrefs.GetInt("Percentage" + i);

            summedPercent = summedPercent + (int)individualPercent;

            
            //Partially passed to evene out the different percenatages to get a logically flow to unlock levels
            percentage = (summedPercent / maxPossibleValue) * 100;

            
            // E.g. saves of 80, 60 and 99 with maxPossibleValue 300 give 239/300*100 = 79.67,
            // truncated to 79.
            percentage = (int)percentage;

        }

    }
}
