using System.Collections.Generic;

/// <summary>
/// Starts the store back end with the game's products and keeps the items the player already owns.
/// </summary>
public class InAppPurchaseManager
{
    /// <summary>
    /// A product as the store describes it.
    /// </summary>
    public class Product
    {
        public string title;
        public string description;
        public string price;
        public string productIdentifier;
        public bool enabled;
    }

    private static AInAppPurchaseImpl _implementation;
    private static string[] _productsIdentifiers;
    private static List<string> _alreadyBoughtItems = new List<string>();

    //Get the store back end, null until Init
    public static AInAppPurchaseImpl Implementation
    {
        get { return _implementation; }
    }

    //Get the identifiers of the products on sale
    public static string[] ProductsIdentifiers
    {
        get { return _productsIdentifiers; }
    }

    //Get the identifiers of the items already owned
    public static List<string> AlreadyBoughtItems
    {
        get { return _alreadyBoughtItems; }
    }

    public static void Init(string[] productIds, string googlePlayProjectName)
    {
        _productsIdentifiers = productIds;
        _implementation = new AndroidInAppPurchaseImpl(googlePlayProjectName, "YOUR_GOOGLE_PLAY_APP_KEY");
        _implementation.Init();
    }

    public static void AddAlreadyBoughtItem(string productId)
    {
        if (!_alreadyBoughtItems.Contains(productId))
        {
            _alreadyBoughtItems.Add(productId);
        }
    }
}
