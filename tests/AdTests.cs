/*
 * Drives the game through the GameTest harness to check which ad network each ad button reaches
 * and when interstitials and the rating form appear. Each test starts from a JSON save and issues
 * text commands through Run, such as clicks, waits, focus and pause changes and editor keys. It
 * then reads the Google and Facebook stubs' Shown lists, the data component's flags and which
 * forms are active.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AdTests : GameTest
{
    [Fact]
    public void EveryAdButtonReachesTheChosenNetwork()
    {
        Start();
        // Reflection picks every public method whose name begins with OnClicked, so adding or
        // renaming such a handler on AdmobComponent changes the count of 17 asserted next.
        var buttons = typeof(AdmobComponent).GetMethods().Where(m => m.Name.StartsWith("OnClicked")).ToList();
        Assert.Equal(17, buttons.Count);
        // Each handler gets a single null argument, so none of them may depend on it.
        foreach (var button in buttons) button.Invoke(GameMain.GameEntry.MyAdmobComponent, new object[] { null });
        Assert.Equal(16, Ads.AdNetwork.Google.Shown.Count(s => s == "rewarded video"));
        Assert.Equal(1, Ads.AdNetwork.Google.Shown.Count(s => s == "interstitial"));
        Assert.Empty(Ads.AdNetwork.Facebook.Shown);
    }

    [Fact]
    public void FacebookVideoCallsTheSaucerPopupBack()
    {
        Start("{\"CarCurrentMaxLv\": 8}");
        // Choosing Facebook must send the saucer's free-reward video to the Facebook stub instead
        // of Google.
        GameMain.GameEntry.MyAdmobComponent.AdmobType = CurrentAdmobType.FaceBookAdmob;
        UFOUIForm.OpenThisUIForm();
        UFOUIForm.Instance.InitData(true);
        // Seven seconds let the saucer form reveal its reward; random 4 is the diamond reward,
        // which leaves 15 diamonds.
        Run("wait 7");
        UFOUIForm.Instance.random = 4;
        Run("click m_btnFreeGetAdmob");
        Assert.Equal(new[] { "rewarded video" }, Ads.AdNetwork.Facebook.Shown);
        Assert.Equal(15, ArchiveManager.Diamonds);
        Assert.False(Shown(nameof(UFOUIForm)));
    }

    [Fact]
    public void InterstitialComesOnTheBaseButtonAfterFiveMinutesOfFocusedPlay()
    {
        Start("{\"CarCurrentMaxLv\": 6}");
        Data.StopCountDown();
        // Unfocused and paused time does not count: 301 s unfocused and 290 s focused stay short
        // of five minutes, and after the 20 s pause only the last 11 s take focused play to 301 s.
        Run("focus off", "wait 301", "focus on", "wait 290");
        Assert.False(Data.TriggerUIAdmobCD);
        Run("pause on", "wait 20", "pause off", "wait 11");
        Assert.True(Data.TriggerUIAdmobCD);
        // A chance of 1 makes the interstitial certain on the next base click, so the result does
        // not rest on the seeded roll.
        Data.UIInterstitialAdmobChance = 1f;
        Run("click m_btnBase");
        Assert.Equal(new[] { "interstitial" }, Ads.AdNetwork.Google.Shown);
        Assert.False(Data.TriggerUIAdmobCD);
        Assert.True(Shown(nameof(BaseViewUIForm)));
    }

    [Fact]
    public void NoInterstitialForVIPOrBelowCarLevelSix()
    {
        // Level 5 is below the gate, so 301 s leave the flag off; at level 6 the next 301 s set
        // it, and the VIP grant then blocks the ad while the flag stays set.
        Start("{\"CarCurrentMaxLv\": 5}");
        Data.StopCountDown();
        Run("wait 301");
        Assert.False(Data.TriggerUIAdmobCD);
        ArchiveManager.CarCurrentMaxLv = 6;
        Run("wait 301");
        Purchasing.Store.Grant(IAPComponent.VIPSubscription);
        Data.UIInterstitialAdmobChance = 1f;
        Run("click m_btnBase");
        Assert.Empty(Ads.AdNetwork.Google.Shown);
        Assert.True(Data.TriggerUIAdmobCD);
    }

    [Fact]
    public void RatingFormReplacesTheAdTenMinutesAfterTheGuide()
    {
        Start("{\"CarCurrentMaxLv\": 6, \"IsFinishedGuide\": 1}");
        Data.StopCountDown();
        SUIFW.UIManager.GetInstance().ShowUIForms(nameof(GetUIForm));
        // With the guide finished, 599 s is just short of ten minutes and the 601 s reached next
        // is past it.
        Run("wait 599");
        Assert.False(Data.m_enableAppraise);
        // Past ten minutes the base button brings the rating form in place of the ad and closes
        // the GetUIForm that was open.
        Run("wait 2", "click m_btnBase");
        Assert.True(Shown(nameof(AppraisUIForm)));
        Assert.False(Shown(nameof(GetUIForm)));
        Assert.False(Data.TriggerUIAdmobCD);
        Assert.Empty(Ads.AdNetwork.Google.Shown);
        Run("click m_btnAppraise");
        Assert.True(Data.HasStoreAppraise);
        Assert.False(Shown(nameof(AppraisUIForm)));
        // Rating starts an Android activity whose intent holds the store details page for the
        // app's own identifier.
        Assert.Contains("details?id=" + Application.identifier, AndroidJavaObject.StartedActivities.Single().ToString());
    }

    [Fact]
    public void SpaceTogglesTheRatingFormInTheEditor()
    {
        Start();
        // Space does nothing outside the editor; with the editor on each press toggles the rating
        // form, and rating there starts no activity.
        Run("key Space");
        Assert.False(Shown(nameof(AppraisUIForm)));
        Run("editor on", "key Space");
        Assert.True(Shown(nameof(AppraisUIForm)));
        Run("click m_btnAppraise");
        Assert.Empty(AndroidJavaObject.StartedActivities);
        Run("key Space", "key Space");
        Assert.False(Shown(nameof(AppraisUIForm)));
    }
}
