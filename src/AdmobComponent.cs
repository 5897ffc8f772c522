/*
 * Routes each ad button click to one of two provider components, chosen by the AdmobType field.
 * Every public method is a thin dispatcher. It switches on AdmobType and calls the method of the
 * same name on GameMain.GameEntry.MyGoogleAdmobComponent or
 * GameMain.GameEntry.MyFaceBookComponent, passing its argument through unchanged. AdmobType is the
 * only state kept, and it is read again on every click, so changing it at runtime redirects the
 * next click. Other code, such as UFOUIForm, reaches this component through
 * GameEntry.MyAdmobComponent.
 */
using UnityEngine;
using GameFramework;
using GameFramework.Event;
using UnityGameFramework.Runtime;

public class AdmobComponent : GameFrameworkComponent
{
    [Header("当前广告类型")]
    public CurrentAdmobType AdmobType;

    /// <summary>
    /// The override only chains to GameFrameworkComponent's Awake. Removing the base call would
    /// skip that class's own startup work.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
    }

    private void Update()
    {

    }

    /// <summary>
    /// The switch has no default branch. If AdmobType matches neither case, the click is dropped
    /// silently with no call and no error. The same holds for every dispatcher in this class.
    /// </summary>
    public void OnClickedSuperMineResultAdmobButton(object sender)
    {

        switch (AdmobType)
        {
            case CurrentAdmobType.GoogleAdmob:
                // The provider gets the very same sender object. This class never reads it, so
                // whatever the provider needs from the sender must be supplied by the UI code that
                // calls in here.
                GameMain.GameEntry.MyGoogleAdmobComponent.OnClickedSuperMineResultAdmobButton(sender);
                break;
            case CurrentAdmobType.FaceBookAdmob:
                GameMain.GameEntry.MyFaceBookComponent.OnClickedSuperMineResultAdmobButton(sender);
                break;
        }
    }

    /// <summary>
    /// To add a new ad slot, add a dispatcher here and a method with the same name on both provider
    /// components. A provider that lacks it breaks only the branch that names it.
    /// </summary>
    public void OnClickedAdmobBuyCarFreeUpGraderButton(object sender)
    {
        switch (AdmobType)
        {
            case CurrentAdmobType.GoogleAdmob:
                // The Google branch and the Facebook branch call methods with the same name, so a
                // rename must be made in this class and in both providers together.
                GameMain.GameEntry.MyGoogleAdmobComponent.OnClickedAdmobBuyCarFreeUpGraderButton(sender);
                break;
            case CurrentAdmobType.FaceBookAdmob:
                GameMain.GameEntry.MyFaceBookComponent.OnClickedAdmobBuyCarFreeUpGraderButton(sender);
                break;
        }
    }

    /// <summary>
    /// This dispatcher follows the same pattern as the buy-car upgrade one above, but targets the
    /// free-car upgrade method on each provider.
    /// </summary>
    public void OnClickedAdmobFreeCarFreeUpGraderButton(object sender)
    {
        switch (AdmobType)
        {
            case CurrentAdmobType.GoogleAdmob:
                GameMain.GameEntry.MyGoogleAdmobComponent.OnClickedAdmobFreeCarFreeUpGraderButton(sender);
                break;
            case CurrentAdmobType.FaceBookAdmob:
                GameMain.GameEntry.MyFaceBookComponent.OnClickedAdmobFreeCarFreeUpGraderButton(sender);
                break;
        }
    }

    /// <summary>
    /// The diamond and gold dispatchers are separate methods, so each provider can attach its own
    /// reward to each of them.
    /// </summary>
    public void OnClickedFreeDiamondButton(object sender)
    {
        switch (AdmobType)
        {
            case CurrentAdmobType.GoogleAdmob:
                GameMain.GameEntry.MyGoogleAdmobComponent.OnClickedFreeDiamondButton(sender);
                break;
            case CurrentAdmobType.FaceBookAdmob:
                GameMain.GameEntry.MyFaceBookComponent.OnClickedFreeDiamondButton(sender);
                break;
        }
    }

    public void OnClickedFreeGoldButton(object sender)
    {
        switch (AdmobType)
        {
            case CurrentAdmobType.GoogleAdmob:
                GameMain.GameEntry.MyGoogleAdmobComponent.OnClickedFreeGoldButton(sender);
                break;
            case CurrentAdmobType.FaceBookAdmob:
                GameMain.GameEntry.MyFaceBookComponent.OnClickedFreeGoldButton(sender);
                break;
        }
    }

    /// <summary>
    /// The game-win and game-fail dispatchers are kept apart so each provider can handle the two
    /// results differently. Both forward the sender unchanged.
    /// </summary>
    public void OnClickedGameWinAdmobButton(object sender)
    {
        switch (AdmobType)
        {
            case CurrentAdmobType.GoogleAdmob:
                GameMain.GameEntry.MyGoogleAdmobComponent.OnClickedGameWinAdmobButton(sender);
                break;
            case CurrentAdmobType.FaceBookAdmob:
                GameMain.GameEntry.MyFaceBookComponent.OnClickedGameWinAdmobButton(sender);
                break;
        }
    }
    public void OnClickedGameFailAdmobButton(object sender)
    {
        switch (AdmobType)
        {
            case CurrentAdmobType.GoogleAdmob:
                GameMain.GameEntry.MyGoogleAdmobComponent.OnClickedGameFailAdmobButton(sender);
                break;
            case CurrentAdmobType.FaceBookAdmob:
                GameMain.GameEntry.MyFaceBookComponent.OnClickedGameFailAdmobButton(sender);
                break;
        }
    }

    /// <summary>
    /// This is the only dispatcher that takes a GameObject instead of an object sender. Both
    /// providers must expose a method with this name that accepts a GameObject, or this branch will
    /// not compile.
    /// </summary>
    public void OnClickedTriggerUIInterstitialAdmobButton(GameObject go)
    {

        switch (AdmobType)
        {
            case CurrentAdmobType.GoogleAdmob:
                GameMain.GameEntry.MyGoogleAdmobComponent.OnClickedTriggerUIInterstitialAdmobButton(go);
                break;
            case CurrentAdmobType.FaceBookAdmob:
                GameMain.GameEntry.MyFaceBookComponent.OnClickedTriggerUIInterstitialAdmobButton(go);
                break;
        }
    }

    /// <summary>
    /// Like its neighbours, this dispatcher forwards without checking anything itself. Any check on
    /// whether the ad may be shown is left to the provider.
    /// </summary>
    public void OnClickedAdmobWelcomeDoubleIncomeButton(object sender)
    {
        switch (AdmobType)
        {
            case CurrentAdmobType.GoogleAdmob:
                GameMain.GameEntry.MyGoogleAdmobComponent.OnClickedAdmobWelcomeDoubleIncomeButton(sender);
                break;
            case CurrentAdmobType.FaceBookAdmob:
                GameMain.GameEntry.MyFaceBookComponent.OnClickedAdmobWelcomeDoubleIncomeButton(sender);
                break;
        }
    }

    public void OnClickedAdmobSpeedButton(object sender)
    {
        switch (AdmobType)
        {
            case CurrentAdmobType.GoogleAdmob:
                GameMain.GameEntry.MyGoogleAdmobComponent.OnClickedAdmobSpeedButton(sender);
                break;
            case CurrentAdmobType.FaceBookAdmob:
                GameMain.GameEntry.MyFaceBookComponent.OnClickedAdmobSpeedButton(sender);
                break;
        }
    }

    public void OnClickedAdmobIncomeButton(object sender)
    {
        switch (AdmobType)
        {
            case CurrentAdmobType.GoogleAdmob:
                GameMain.GameEntry.MyGoogleAdmobComponent.OnClickedAdmobIncomeButton(sender);
                break;
            case CurrentAdmobType.FaceBookAdmob:
                GameMain.GameEntry.MyFaceBookComponent.OnClickedAdmobIncomeButton(sender);
                break;
        }
    }

    public void OnClickedBaseUpgradeAdmobButton(object sender)
    {
        switch (AdmobType)
        {
            case CurrentAdmobType.GoogleAdmob:
                GameMain.GameEntry.MyGoogleAdmobComponent.OnClickedBaseUpgradeAdmobButton(sender);
                break;
            case CurrentAdmobType.FaceBookAdmob:
                GameMain.GameEntry.MyFaceBookComponent.OnClickedBaseUpgradeAdmobButton(sender);
                break;
        }
    }
    /// <summary>
    /// The turntable dispatcher follows the same provider choice as the rest. Switching AdmobType
    /// between two turntable clicks sends them to different providers.
    /// </summary>
    public void OnClickedTurntableAdmobButton(object sender)
    {
        switch (AdmobType)
        {
            case CurrentAdmobType.GoogleAdmob:
                GameMain.GameEntry.MyGoogleAdmobComponent.OnClickedTurntableAdmobButton(sender);
                break;
            case CurrentAdmobType.FaceBookAdmob:
                GameMain.GameEntry.MyFaceBookComponent.OnClickedTurntableAdmobButton(sender);
                break;
        }
    }

    public void OnClickedAdmobFreeBuyButton(object sender)
    {
        switch (AdmobType)
        {
            case CurrentAdmobType.GoogleAdmob:
                GameMain.GameEntry.MyGoogleAdmobComponent.OnClickedAdmobFreeBuyButton(sender);
                break;
            case CurrentAdmobType.FaceBookAdmob:
                GameMain.GameEntry.MyFaceBookComponent.OnClickedAdmobFreeBuyButton(sender);
                break;
        }
    }

    /// <summary>
    /// The discount, box and UFO rewarded-video dispatchers differ only in which provider method
    /// they name.
    /// </summary>
    public void OnClickedRewardBasedVideoAdmobDiscountButton(object sender)
    {
        switch (AdmobType)
        {
            case CurrentAdmobType.GoogleAdmob:
                GameMain.GameEntry.MyGoogleAdmobComponent.OnClickedRewardBasedVideoAdmobDiscountButton(sender);
                break;
            case CurrentAdmobType.FaceBookAdmob:
                GameMain.GameEntry.MyFaceBookComponent.OnClickedRewardBasedVideoAdmobDiscountButton(sender);
                break;
        }
    }

    public void OnClickedRewardBasedVideoAdmobBoxButton(object sender)
    {
        switch (AdmobType)
        {
            case CurrentAdmobType.GoogleAdmob:
                GameMain.GameEntry.MyGoogleAdmobComponent.OnClickedRewardBasedVideoAdmobBoxButton(sender);
                break;
            case CurrentAdmobType.FaceBookAdmob:
                GameMain.GameEntry.MyFaceBookComponent.OnClickedRewardBasedVideoAdmobBoxButton(sender);
                break;
        }
    }

    /// <summary>
    /// UFOUIForm.OnClickedFreeGetAdmobButton calls this with the form itself as sender when not
    /// running in the editor. In the editor the form skips this path and grants its reward
    /// directly.
    /// </summary>
    public void OnClickedRewardBasedVideoAdmobUFOButton(object sender)
    {
        switch (AdmobType)
        {
            case CurrentAdmobType.GoogleAdmob:
                GameMain.GameEntry.MyGoogleAdmobComponent.OnClickedRewardBasedVideoAdmobUFOButton(sender);
                break;
            case CurrentAdmobType.FaceBookAdmob:
                GameMain.GameEntry.MyFaceBookComponent.OnClickedRewardBasedVideoAdmobUFOButton(sender);
                break;
        }
    }
}
