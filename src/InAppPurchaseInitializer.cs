using UnityEngine;

public class InAppPurchaseInitializer : MonoBehaviour
{
    /// <summary>
    /// String name of your IAP products, limited to 16 symbol maximum
    /// </summary>
    public string[] IosProducts;

    /// <summary>
    /// String name of your IAP products, limited to 64 symbol maximum
    /// </summary>
    public string[] AndroidProducts;

    void Awake()
    {
        // Needed to use android purchase
        InAppPurchaseManager.Init(AndroidProducts, "TDR 2014");
        
    }
}
