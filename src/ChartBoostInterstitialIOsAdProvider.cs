/// <summary>
/// Provider whose Init, Fetch and Show do nothing, so it never reports an ad.
/// </summary>
public class ChartBoostInterstitialIOsAdProvider : AAdProvider {
    public override void Init(int priority)
    {
    }

    public override void Fetch(string placement = "")
    {
    }

    public override void Show(string placement = "")
    {
    }
}
