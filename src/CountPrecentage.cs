using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CountPrecentage : MonoBehaviour
{
    private GameObject[] diamonds;
    private float totalDiamond;
    public Text percentageTxt;

    void Update()
    {
        // GameManager clears the flag after its own count, so this reads it and leaves it set.
        if (GameManager.Instance.countDiamonds)
        {
            CountDiamonds();
        }
        CalculatePrecentage();
    }
    public void CountDiamonds()
    {
        StartCoroutine(CheckDiamonds());
    }

    IEnumerator CheckDiamonds()
    {
        // The wait gives spawned diamonds time to exist before they are counted.
        yield return new WaitForSeconds(0.5f);
        diamonds = GameObject.FindGameObjectsWithTag("Diamond");
        totalDiamond = diamonds.Length;
        Debug.Log(totalDiamond);
    }

    private void CalculatePrecentage()
    {
        // Until the count finishes totalDiamond is 0, and the share counts as 0.
        float percentage = totalDiamond > 0 ? (GameManager.Instance.diamondCount / totalDiamond) * 100 : 0;
        percentageTxt.text = percentage.ToString() + " % ";
    }
}
