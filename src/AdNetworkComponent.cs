/*
 * Routes each AdmobComponent button to an ad SDK chosen by the subclass through Sdk. The
 * interstitial button shows an interstitial and ignores its argument. Every other button plays a
 * rewarded video and hands the SDK a callback that rewards the sender. Reward looks at the
 * sender's type: a UFOUIForm runs its ad action, a BaseViewUIForm gets its discount upgrade, and
 * any other sender gets nothing once the video ends.
 */
using GameMain;
using UnityEngine;
using UnityGameFramework.Runtime;

/// <summary>
/// What every ad network does with AdmobComponent's buttons: play the rewarded video and, once it
/// was watched, call the sender back with its reward.
/// </summary>
public abstract class AdNetworkComponent : GameFrameworkComponent
{
    /// <summary>
    /// The network's SDK.
    /// </summary>
    protected abstract Ads.AdNetwork Sdk { get; }

    private void ShowRewardedVideo(object sender)
    {
        // Reward runs only when the SDK invokes this callback, not at the click.
        Sdk.ShowRewardedVideo(() => Reward(sender));
    }

    private void Reward(object sender)
    {
        if (sender is UFOUIForm ufo)
        {
            ufo.ExcuteAdmob();
        }
        else if (sender is BaseViewUIForm baseView)
        {
            // The static CurrentClickedAdmobType is read when the reward arrives, not when the
            // button was clicked.
            baseView.ExcuteClickedDiscountUpgradeButton(OtherFrameWorkDataComponent.CurrentClickedAdmobType);
        }
    }

    public void OnClickedTriggerUIInterstitialAdmobButton(GameObject go) => Sdk.ShowInterstitial();
    public void OnClickedSuperMineResultAdmobButton(object sender) => ShowRewardedVideo(sender);
    public void OnClickedAdmobBuyCarFreeUpGraderButton(object sender) => ShowRewardedVideo(sender);
    public void OnClickedAdmobFreeCarFreeUpGraderButton(object sender) => ShowRewardedVideo(sender);
    public void OnClickedFreeDiamondButton(object sender) => ShowRewardedVideo(sender);
    public void OnClickedFreeGoldButton(object sender) => ShowRewardedVideo(sender);
    public void OnClickedGameWinAdmobButton(object sender) => ShowRewardedVideo(sender);
    public void OnClickedGameFailAdmobButton(object sender) => ShowRewardedVideo(sender);
    public void OnClickedAdmobWelcomeDoubleIncomeButton(object sender) => ShowRewardedVideo(sender);
    public void OnClickedAdmobSpeedButton(object sender) => ShowRewardedVideo(sender);
    public void OnClickedAdmobIncomeButton(object sender) => ShowRewardedVideo(sender);
    public void OnClickedBaseUpgradeAdmobButton(object sender) => ShowRewardedVideo(sender);
    public void OnClickedTurntableAdmobButton(object sender) => ShowRewardedVideo(sender);
    public void OnClickedAdmobFreeBuyButton(object sender) => ShowRewardedVideo(sender);
    public void OnClickedRewardBasedVideoAdmobDiscountButton(object sender) => ShowRewardedVideo(sender);
    public void OnClickedRewardBasedVideoAdmobBoxButton(object sender) => ShowRewardedVideo(sender);
    public void OnClickedRewardBasedVideoAdmobUFOButton(object sender) => ShowRewardedVideo(sender);
}
