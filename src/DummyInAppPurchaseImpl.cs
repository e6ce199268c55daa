/// <summary>
/// Store backend that never sells: payments are always unavailable, product queries report failure
/// with an empty message, and each purchase request fails at once with a marker text.
/// </summary>
public class DummyInAppPurchaseImpl : AInAppPurchaseImpl {
    
    public DummyInAppPurchaseImpl()
        : base()
    {

    }

    public override void Init()
    {
    }

    public override bool CanMakePayments()
    {
        return false;
    }

    public override void GetProductData(string[] productsIdentifiers)
    {
        RaiseProductListFailEvent(string.Empty);
    }

    public override void RequestBuy(string productName, bool consumble)
    {
        RaisePurchaseFailEvent("DUMMY IMPL", productName);
    }

    public override void Unload()
    {
    }
}
