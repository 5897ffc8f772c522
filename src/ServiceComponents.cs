using UnityGameFramework.Runtime;

/// <summary>
/// Sends the game's events to AppsFlyer.
/// </summary>
public class AppsFlyerComponent : GameFrameworkComponent
{
    public void AddEvent(string eventName, string value)
    {
        AppsFlyerSDK.AppsFlyer.sendEvent(eventName, value);
    }
}

/// <summary>
/// Whether the application has the focus and whether it is paused.
/// </summary>
public class HotFixComponent : GameFrameworkComponent
{
    public bool IsFocus { get; private set; } = true;

    public bool IsPause { get; private set; }

    private void OnApplicationFocus(bool focus)
    {
        IsFocus = focus;
    }

    private void OnApplicationPause(bool pause)
    {
        IsPause = pause;
    }
}

/// <summary>
/// What the player bought in the store.
/// </summary>
public class IAPComponent : GameFrameworkComponent
{
    public const string VIPSubscription = "vip_subscription";

    public bool HasSubscriptionVIP
    {
        get { return Purchasing.Store.Owns(VIPSubscription); }
    }
}
