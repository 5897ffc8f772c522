/// <summary>
/// Google's ads.
/// </summary>
public class GoogleAdmobComponent : AdNetworkComponent
{
    protected override Ads.AdNetwork Sdk => Ads.AdNetwork.Google;
}
