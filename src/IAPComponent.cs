using UnityGameFramework.Runtime;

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
