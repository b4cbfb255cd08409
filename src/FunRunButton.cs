/*
 * Uses the same per-level percentage sum as CalculateTotal to decide, each time the object is
 * enabled, whether the fun run button can be pressed. The truncated total is displayed, compared
 * with valueToUnlock and also submitted as a leaderboard score through PlayGameServices.
 */
using UnityEngine;
using UnityEngine.UI;

public class FunRunButton : MonoBehaviour
{
    public Button funRunBtn;
    public GameObject message;
    //Impoetant Functions for Locking
    public int min;
    public int max;
    private float individualPercent;
    private int summedPercent;
    private float percentage;
    public Text totalPercentTxt;
    public float maxPossibleValue;
    public int valueToUnlock;
    

    
    void OnEnable()
    {
        
        CalculationToUnlockFunRun();
        totalPercentTxt.text = percentage.ToString();
        FunRunButtonStatus();
        PlayGameServices.Instance.AddScoreToLeaderboard("YOUR_LEADERBOARD_ID", (int)percentage);
    }
    void OnDisable()
    {
        // Clears the running sum so that repeated enables do not stack totals.
        summedPercent = 0;
        percentage = 0;
    }

    void CalculationToUnlockFunRun()
    {
        for (int i = min; i < max + 1; i++)
        {
            individualPercent = PlayerPrefs.GetInt("Percentage" + i);

            summedPercent = summedPercent + (int)individualPercent;


            //Partially passed to evene out the different percenatages to get a logically flow to unlock levels
            percentage = (summedPercent / maxPossibleValue) * 100;


            percentage = (int)percentage;

        }
    }

    void FunRunButtonStatus()
    {
        // At or above valueToUnlock the button becomes interactable and the message hides, and
        // below it the reverse happens.
        if (percentage >= valueToUnlock)
        {
            funRunBtn.interactable = true;
            message.SetActive(false);
        }
        else
        {
            funRunBtn.interactable = false;
            message.SetActive(true);

        }
    }
}
