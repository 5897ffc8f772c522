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
