/// <summary>
/// Facebook's ads.
/// </summary>
public class FaceBookComponent : AdNetworkComponent
{
    protected override Ads.AdNetwork Sdk => Ads.AdNetwork.Facebook;
}
