/*
 * Fills the end panel's score and best-score texts from LevelManager each time the panel is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndPanel : MonoBehaviour
{
    public Text endScoreTxt;
    public Text endBestTxt;

    private bool firstTime = true;

    // Start is called before the first frame update
    void Start()
    {
        if(firstTime)
        {
            endScoreTxt.text = LevelManager.Instance.score.ToString();
            endBestTxt.text = LevelManager.Instance.bestScore.ToString();
            firstTime = false;
        }
        
    }

    void OnEnable()
    {
        // On the first enable, OnEnable runs before Start, so firstTime skips it here and Start
        // fills the texts; every later enable refreshes them here.
        if (!firstTime)
        {
            endScoreTxt.text = LevelManager.Instance.score.ToString();
            endBestTxt.text = LevelManager.Instance.bestScore.ToString();
        }
    }
}
