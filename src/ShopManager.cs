using UnityEngine;

/// <summary>
/// The gold shop. Purchases are offered only while the billing client is connected.
/// </summary>
public class ShopManager : MonoBehaviour
{
    public static bool isConected;

    void Awake()
    {
        isConected = UM_InAppPurchaseManager.Client != null;
        Debug.Log("Billing connected: " + isConected);
    }
}
