// Stand-in for the AdMob plug-in. No ad is fetched: a load makes the ad ready at once and raises
// its loaded event, and showing an ad prints it.
using System;

namespace admob
{
    public delegate void AdmobEventHandler(string eventName, string msg);

    public static class AdmobEvent
    {
        public const string onAdLoaded = "onAdLoaded";
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public static class AdPosition
    {
        public const int BOTTOM_CENTER = 5;
    }

    public class Admob
    {
        static Admob instance;
        bool interstitialReady;
        bool rewardedVideoReady;

        public event AdmobEventHandler bannerEventHandler;
        public event AdmobEventHandler interstitialEventHandler;
        public event AdmobEventHandler rewardedVideoEventHandler;

        public static Admob Instance()
        {
            return instance ??= new Admob();
        }

        /// <summary>
        /// Ignores both ids and sets nothing up; loading ads works here whether or not this was
        /// called.
        /// </summary>
        public void initAdmob(string bannerId, string interstitialId)
        {
        }

        public bool isInterstitialReady()
        {
            return interstitialReady;
        }

        public void loadInterstitial()
        {
            interstitialReady = true;
            interstitialEventHandler?.Invoke(AdmobEvent.onAdLoaded, "interstitial");
        }

        public void showInterstitial()
        {
            Console.WriteLine("Ad: interstitial shown");
            interstitialReady = false;
        }

        public bool isRewardedVideoReady()
        {
            return rewardedVideoReady;
        }

        public void loadRewardedVideo(string id)
        {
            rewardedVideoReady = true;
            rewardedVideoEventHandler?.Invoke(AdmobEvent.onAdLoaded, id);
        }

        public void showRewardedVideo()
        {
            Console.WriteLine("Ad: rewarded video shown");
            rewardedVideoReady = false;
        }

        public void showBannerRelative(AdSize size, int position, int marginY)
        {
            Console.WriteLine("Ad: banner shown at position " + position + ", margin " + marginY);
            bannerEventHandler?.Invoke(AdmobEvent.onAdLoaded, "banner");
        }
    }
}
