// Stand-in for the Google mobile ads SDK: no ad is drawn; a rewarded video counts as watched to
// the end, so its reward is handed on at once. Shown keeps what was asked for.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public static class GoogleAds
    {
        public static readonly List<string> Shown = new List<string>();

        public static void ShowRewardedVideo(Action onRewarded)
        {
            Shown.Add("rewarded video");
            onRewarded();
        }

        public static void ShowInterstitial() => Shown.Add("interstitial");
    }
}
