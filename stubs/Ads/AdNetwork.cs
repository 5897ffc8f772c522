// Stand-in for the Google and Facebook ad SDKs, one instance each: no ad is drawn, and a rewarded
// video counts as watched to the end, so its reward is handed on at once. Shown keeps what was
// asked for.
using System;
using System.Collections.Generic;

namespace Ads
{
    public class AdNetwork
    {
        public static readonly AdNetwork Google = new AdNetwork(), Facebook = new AdNetwork();

        public readonly List<string> Shown = new List<string>();

        public void ShowRewardedVideo(Action onRewarded)
        {
            Shown.Add("rewarded video");
            onRewarded();
        }

        public void ShowInterstitial() => Shown.Add("interstitial");
    }
}
