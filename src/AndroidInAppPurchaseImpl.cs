/*
 * Connects the Google billing plugin to the store interface. Init subscribes nine handlers to the
 * plugin's static events and then starts billing with the app key; Unload removes the same nine.
 * Once billing is reported supported, the product query runs and CanMakePayments turns true. Query
 * results become Product objects for listeners, and already purchased items are recorded with
 * InAppPurchaseManager. Purchase requests remember the last product and whether it is consumable,
 * which the purchase callbacks read and reset.
 */
using System.Collections.Generic;

public class AndroidInAppPurchaseImpl : AInAppPurchaseImpl {

    
    /// <summary>
    /// Stays false until the billing-supported callback arrives, and returns to false if billing is
    /// reported unsupported.
    /// </summary>
    private bool    _canMakePayments = false;
    private string  _googlePlayProjectName;

    /// <summary>
    /// Set by RequestBuy for consumables and cleared by either purchase callback; one flag serves
    /// all requests, so overlapping purchases share it.
    /// </summary>
    private bool    _consumableRequested = false;

    private string _appKey;

    /// <summary>
    /// Only the most recent request is remembered, and failure reports use it as the product.
    /// </summary>
    private string _lastRequestedItem;
    ///////////////////////////////////////////////////////////
    #region MVCS
    ///////////////////////////////////////////////////////////

    
    public AndroidInAppPurchaseImpl(string googlePlayProjectName, string appKey)
        : base()
    {
        // Only stores settings; the plugin is not contacted until Init.
        _googlePlayProjectName = googlePlayProjectName;
        _appKey = appKey;
    }

    ///////////////////////////////////////////////////////////
    #endregion
    ///////////////////////////////////////////////////////////

    public override void Init()
    {

        //init events
        GoogleIABManager.billingSupportedEvent += GoogleIABManager_billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent += GoogleIABManager_billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent += GoogleIABManager_queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += GoogleIABManager_queryInventoryFailedEvent; 
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += GoogleIABManager_purchaseCompleteAwaitingVerificationEvent; 
        GoogleIABManager.purchaseSucceededEvent += GoogleIABManager_purchaseSucceededEvent; 
        GoogleIABManager.purchaseFailedEvent += GoogleIABManager_purchaseFailedEvent; 
        GoogleIABManager.consumePurchaseSucceededEvent += GoogleIABManager_consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent += GoogleIABManager_consumePurchaseFailedEvent;

        // Handlers are attached before the plugin starts; calling Init twice without Unload
        // attaches them twice, so each callback would run twice.
        GoogleIAB.init(_appKey);
    }

    public override void Unload()
    {
        
        GoogleIABManager.billingSupportedEvent              -= GoogleIABManager_billingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent           -= GoogleIABManager_billingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent       -= GoogleIABManager_queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent          -= GoogleIABManager_queryInventoryFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= GoogleIABManager_purchaseCompleteAwaitingVerificationEvent;
        GoogleIABManager.purchaseSucceededEvent             -= GoogleIABManager_purchaseSucceededEvent;
        GoogleIABManager.purchaseFailedEvent                -= GoogleIABManager_purchaseFailedEvent;
        GoogleIABManager.consumePurchaseSucceededEvent      -= GoogleIABManager_consumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent         -= GoogleIABManager_consumePurchaseFailedEvent;
    }

    public override bool CanMakePayments()
    {
        return _canMakePayments;
    }

    public override void GetProductData(string[] productsIdentifiers)
    {
        GoogleIAB.queryInventory(productsIdentifiers);
    }

    public override void RequestBuy(string productName, bool consumable)
    {
        GhettoDebug.Log("REQUEST BUY : " + productName, 30);

        _lastRequestedItem = productName;
        // For a consumable, a consume request is sent and the flag is set before the purchase, so
        // the success handler also consumes the new purchase.
        if (consumable)
        {
            _consumableRequested = true;
            GoogleIAB.consumeProduct(productName);
        }
        GoogleIAB.purchaseProduct(productName);
    }

    /// <summary>
    /// Consume results are ignored, so a failed consume is not reported to purchase listeners.
    /// </summary>
    void GoogleIABManager_consumePurchaseFailedEvent(string obj)
    {
    }

    void GoogleIABManager_consumePurchaseSucceededEvent(GooglePurchase obj)
    {
    }

    void GoogleIABManager_purchaseFailedEvent(string obj)
    {
        GhettoDebug.Log("ANDROID IAP IMPL FAILED : " + obj, 30);
        _consumableRequested = false;
        // The plugin's error text goes first and the remembered product second.
        RaisePurchaseFailEvent(obj, _lastRequestedItem);
    }

    void GoogleIABManager_purchaseSucceededEvent(GooglePurchase obj)
    {
        if (_consumableRequested)
        {
            // Consumes by the purchased product id so the item can be bought again.
            GoogleIAB.consumeProduct(obj.productId);
        }
        _consumableRequested = false;
        RaisePurchaseSuccessfulEvent(obj.productId);
    }

    void GoogleIABManager_purchaseCompleteAwaitingVerificationEvent(string arg1, string arg2)
    {
        
    }

    void GoogleIABManager_queryInventoryFailedEvent(string obj)
    {
        GhettoDebug.Log("GoogleIABManager_queryInventoryFailedEvent", 30);
        RaiseProductListFailEvent(obj);
    }

    void GoogleIABManager_queryInventorySucceededEvent(List<GooglePurchase> arg1, List<GoogleSkuInfo> arg2)
    {
        GhettoDebug.Log("GoogleIABManager_queryInventorySucceededEvent", 30);
        List<InAppPurchaseManager.Product> products = new List<InAppPurchaseManager.Product>();

        foreach (GoogleSkuInfo item in arg2)
        {
            GhettoDebug.Log(item.productId, 30);
            InAppPurchaseManager.Product newProduct = new InAppPurchaseManager.Product();
            newProduct.description          = item.description;
            newProduct.enabled              = false;
            newProduct.price                = item.price;
            // Example: with project name 'Racer', the title 'Gold (Racer)' becomes 'Gold';
            // surrounding spaces are trimmed.
            newProduct.title                = item.title.Replace("(" + _googlePlayProjectName + ")", string.Empty).TrimStart().TrimEnd();
            newProduct.productIdentifier    = item.productId;

            products.Add(newProduct);
        }

        // The list is raised before purchased items are recorded, so listeners run before
        // AddAlreadyBoughtItem is called for this query.
        RaiseProductListReceivedEvent(products);

        foreach (GooglePurchase item in arg1)
        {
            if (item.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
                InAppPurchaseManager.AddAlreadyBoughtItem(item.productId);
        }
    }

    void GoogleIABManager_billingNotSupportedEvent(string obj)
    {
        _canMakePayments = false;
    }

    void GoogleIABManager_billingSupportedEvent()
    {
        GetProductData(InAppPurchaseManager.ProductsIdentifiers);
        _canMakePayments = true;
    }
}
