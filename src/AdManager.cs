/*
 * Wraps the Appodeal SDK for banner, interstitial and rewarded video ads, and receives its
 * rewarded video callbacks. Awake publishes the static Instance, initializes the SDK for all three
 * types and registers this listener, all before any show call. The Ads_1 preference is 1 by
 * default and 2 after RemoveAds, and it decides only whether the bottom banner shows. A counter
 * kept in WholeGameManager throttles interstitials, and a finished rewarded video adds coins to
 * GameManager.
 */
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using System.Collections;
using UnityEngine;

public class AdManager : MonoBehaviour, IRewardedVideoAdListener
{
    public static AdManager Instance { set; get; }

    private void Awake()
    {
        Instance = this;

        string appKey = "YOUR_APPODEAL_APP_KEY";
        Appodeal.disableLocationPermissionCheck();
        Appodeal.setTesting(false);
        Appodeal.initialize(appKey, Appodeal.INTERSTITIAL | Appodeal.BANNER | Appodeal.REWARDED_VIDEO);
        Appodeal.setRewardedVideoCallbacks(this);
    }
    // Start is called before the first frame update
    void Start()
    {
        
        if (PlayerPrefs.GetInt("Ads_1", 1) == 1)
        {
            ShowBottomBanner();
            Debug.Log("Show Banner Ad");
        }
        else
        {
            HideBanner();
            Debug.Log("Hide Banner Ad");
        }
        
    }


    public void ShowBottomBanner()
    {
        
        if (Appodeal.isLoaded(Appodeal.BANNER))
        {
            Appodeal.show(Appodeal.BANNER_BOTTOM);
        }
        else
        {
            // Start runs while the SDK is still loading the banner, so it is shown once loaded.
            StartCoroutine(ShowBannerOnceLoaded());
        }
    }

    IEnumerator ShowBannerOnceLoaded()
    {
        // Polls once per frame, so if the banner never loads the coroutine keeps running until its
        // GameObject is deactivated or destroyed.
        while (!Appodeal.isLoaded(Appodeal.BANNER))
        {
            yield return null;
        }
        // RemoveAds may have run while the banner was loading.
        if (PlayerPrefs.GetInt("Ads_1", 1) == 1)
        {
            // The banner is loaded by now, so this call shows it directly instead of starting
            // another coroutine.
            ShowBottomBanner();
        }
    }

    public void HideBanner()
    {
        Appodeal.hide(Appodeal.BANNER);
    }

    public void ShowInterstetial()
    {
        
        WholeGameManager.Instance.timeTriedToShowInterstetial = WholeGameManager.Instance.timeTriedToShowInterstetial + 1;


        // The counter resets only after a show, so it keeps rising while no interstitial is
        // loaded: calls 1 to 4 never show, and any later call shows one once it is loaded.
        if (Appodeal.isLoaded(Appodeal.INTERSTITIAL) && WholeGameManager.Instance.timeTriedToShowInterstetial >= 5)
        {
            Debug.Log("Show Full Ad");
            Appodeal.show(Appodeal.INTERSTITIAL);
            WholeGameManager.Instance.timeTriedToShowInterstetial = 0;
            
        }
    }

    //This is backup for fullscreen!!!!
    public void ConfirmInterstetial()
    {
        
        if (Appodeal.isLoaded(Appodeal.INTERSTITIAL))
        {
            Appodeal.show(Appodeal.INTERSTITIAL);

        }
    }

    public void RewardedVideo()
    {
        if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
        {
            Appodeal.show(Appodeal.REWARDED_VIDEO);

        }
    }

    



    #region Rewarded Video

    public void onRewardedVideoFailedToLoad()
    {   
        
    }

    public void onRewardedVideoShown()
    {
       
    }

    public void onRewardedVideoLoaded(bool precache)
    {
        
    }

    public void onRewardedVideoFinished(double amount, string name)
    {
        // Grants a flat 50 coins whatever amount and name the SDK reports, then writes the total
        // to the Coins preference.
        GameManager.Instance.funRunCoin += 50;

        PlayerPrefs.SetInt("Coins", GameManager.Instance.funRunCoin);
    }

    public void onRewardedVideoClosed(bool finished)
    {
        
    }

    public void onRewardedVideoExpired()
    {
    }

    public void RemoveAds()
    {
        PlayerPrefs.SetInt("Ads_1", 2);
        PlayerPrefs.Save();
        HideBanner();
    }

    #endregion

}
