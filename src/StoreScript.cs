/*
 * Shop screen that asks the purchase manager to refresh product prices on start and on every
 * re-enable, copies the coin count into its label each frame, and passes the buy buttons through
 * to that manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoreScript : MonoBehaviour
{
    public Text coinText;
   
    public void Start()
    {
        IAPManager.Instance.SetPrice();
    }

    public void OnEnable()
    {
        IAPManager.Instance.SetPrice();
    }

    public void Update()
    {
       coinText.text = GameManager.Instance.funRunCoin.ToString();
    }

    public void Buy1000Coins()
    {
        IAPManager.Instance.Buy1000Coins();
    }
    public void Buy5000Coins()
    {
        IAPManager.Instance.Buy5000Coins();
    }
    public void Buy15000Coins()
    {
        IAPManager.Instance.Buy15000Coins();
    }


    public void PressBack()
    {
        // The coin total is saved under "Coins" before the panel hides itself.
        PlayerPrefs.SetInt("Coins", GameManager.Instance.funRunCoin);
        gameObject.SetActive(false);
    }
}
