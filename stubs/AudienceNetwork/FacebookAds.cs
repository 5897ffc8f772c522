// Stand-in for the Facebook Audience Network SDK: no ad is drawn; a rewarded video counts as
// watched to the end, so its reward is handed on at once. Shown keeps what was asked for.
using System;
using System.Collections.Generic;

namespace AudienceNetwork
{
    public static class FacebookAds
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
