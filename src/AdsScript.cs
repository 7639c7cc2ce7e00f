/*
 * Shows a Google Mobile Ads advert through the admob plug-in when this object starts, picking one
 * of three kinds at random. Start subscribes the three event handlers before it calls initAdmob,
 * so events raised during setup or a later load reach them. OnDestroy removes the same three
 * handlers. An interstitial or rewarded video that is not ready yet is only requested in Start.
 * Its handler then shows it when the onAdLoaded event arrives.
 */
using UnityEngine;
using admob;

public class AdsScript : MonoBehaviour {

    // Use this for initialization
    void Start () {
        Admob.Instance().bannerEventHandler += onBannerEvent;
        Admob.Instance().interstitialEventHandler += onInterstitialEvent;
        Admob.Instance().rewardedVideoEventHandler += onRewardedVideoEvent;

        Admob.Instance().initAdmob("YOUR_BANNER_AD_UNIT_ID", "YOUR_INTERSTITIAL_AD_UNIT_ID");

        // Random.Range with int arguments excludes the upper bound, so this gives 0, 1 or 2, one
        // value for each case below.
        switch (Random.Range(0, 3))
        {
            case 0:
                if (Admob.Instance().isInterstitialReady())
                {
                    Admob.Instance().showInterstitial();
                }
                else
                {
                    Admob.Instance().loadInterstitial();
                }
                break;
            case 1:
                if (Admob.Instance().isRewardedVideoReady())
                {
                    Admob.Instance().showRewardedVideo();
                }
                else
                {
                    Admob.Instance().loadRewardedVideo("YOUR_REWARDED_VIDEO_AD_UNIT_ID");
                }

                break;
            case 2:
                Admob.Instance().showBannerRelative(AdSize.Banner, AdPosition.BOTTOM_CENTER, 0);
                break;
        }


    }

    void onInterstitialEvent(string eventName, string msg)
    {
        Debug.Log("handler onAdmobEvent---" + eventName + "   " + msg);
        // Showing on load finishes the path that case 0 starts when no interstitial was ready; any
        // other event is only logged.
        if (eventName == AdmobEvent.onAdLoaded)
        {
            Admob.Instance().showInterstitial();
        }
    }

    void onBannerEvent(string eventName, string msg)
    {
        Debug.Log("handler onAdmobBannerEvent---" + eventName + "   " + msg);
    }

    void onRewardedVideoEvent(string eventName, string msg)
    {
        Debug.Log("handler onRewardedVideoEvent---" + eventName + "   " + msg);
        // A rewarded video requested in case 1 is shown as soon as its load finishes.
        if (eventName == AdmobEvent.onAdLoaded)
        {
            Admob.Instance().showRewardedVideo();
        }
    }

    // The Admob instance outlives this object, so its handlers go when the menu scene unloads.
    void OnDestroy()
    {
        Admob.Instance().bannerEventHandler -= onBannerEvent;
        Admob.Instance().interstitialEventHandler -= onInterstitialEvent;
        Admob.Instance().rewardedVideoEventHandler -= onRewardedVideoEvent;
    }
}
