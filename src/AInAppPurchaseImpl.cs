/*
 * Base for store backends. Subclasses start the store in Init, query products and request
 * purchases, then report each outcome later through the five events. They do this by calling the
 * public Raise methods, which call a handler only when one is subscribed, so raising an event with
 * no listener does nothing. Unload is where a subclass releases what Init set up.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class AInAppPurchaseImpl
{
    public abstract void Init();

    public abstract bool CanMakePayments();
    public abstract void GetProductData(string[] productsIdentifiers);
    public abstract void RequestBuy(string productName, bool consumable);

    public abstract void Unload();

    /// <summary>
    /// Listeners receive the list object exactly as the subclass passes it.
    /// </summary>
    public event System.Action<List<InAppPurchaseManager.Product>> ProductListReceivedEvent;
    public event System.Action<string> ProductListFailEvent;
    public event System.Action<string> PurchaseSuccessfulEvent;
    /// <summary>
    /// The two strings keep the order the subclass supplies; the Android and dummy backends put the
    /// error or a marker text first and the product second.
    /// </summary>
    public event System.Action<string, string> PurchaseFailEvent;
    public event System.Action<string> PurchaseCancelEvent;

    
    public void RaiseProductListReceivedEvent(
        List<InAppPurchaseManager.Product> products)
    {
        if (ProductListReceivedEvent != null)
        {
            ProductListReceivedEvent(
                products);
        }
    }

    public void RaiseProductListFailEvent(string error)
    {
        if (ProductListFailEvent != null)
        {
            ProductListFailEvent(
                error);
        }
    }

    public void RaisePurchaseSuccessfulEvent(
        string productName)
    {
        if (PurchaseSuccessfulEvent != null)
        {
            PurchaseSuccessfulEvent(
                productName);
        }
    }

    public void RaisePurchaseFailEvent(
        string productName, 
        string productId)
    {
        if (PurchaseFailEvent != null)
        {
            PurchaseFailEvent(
                productName,
                productId);
        }
    }

    public void RaisePurchaseCancelEvent(
        string productName)
    {
        if (PurchaseCancelEvent != null)
        {
            PurchaseCancelEvent(
                productName);
        }
    }
}
