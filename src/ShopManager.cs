using UnityEngine;

/// <summary>
/// The gold shop. Purchases are offered only while the billing client is connected; each
/// BillingItem shows the product of the same index in productIds.
/// </summary>
public class ShopManager : MonoBehaviour
{
    public static bool isConected;

    [SerializeField]
    private BillingItem[] products;
    [SerializeField]
    private string[] productIds;

    void Awake()
    {
        isConected = UM_InAppPurchaseManager.Client != null;
        Debug.Log("Billing connected: " + isConected);
        for (int i = 0; i < products.Length; i++)
            products[i].InitProduct(UM_InAppPurchaseManager.GetProductById(productIds[i]));
    }
}
