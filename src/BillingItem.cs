using System.Linq;
using SA.Common.Extensions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Auxiliary class for purchases.
/// </summary>
public class BillingItem : MonoBehaviour {
    /// <summary>
    /// Item being bought.
    /// </summary>
    public static BillingItem itemToPurcase;

    private UM_InAppProduct _product;
    [SerializeField] private Text nameText;
    [SerializeField] private Text priceText;
    [SerializeField] private Text description;
    [SerializeField] private Image itemImage;
    private bool m_productRequestFinished;

    /// <summary>
    /// Initialize the purchase "product" items.
    /// </summary>
    /// <param name="product">Product item.</param>
    public void InitProduct(UM_InAppProduct product) {
        _product = product;
        description.text = product.Description;
        nameText.text = product.DisplayName;
        priceText.text = product.LocalizedPrice;
        itemImage.sprite = product.Texture.ToSprite();
    }

    /// <summary>
    /// Start purchasing.
    /// </summary>
    public void Purcase() {
        // No purchase is attempted while the store is not connected.
        if (!ShopManager.isConected)
            return;
        // Subscribed here and removed at the top of the handler, so the handler runs once per
        // purchase flow.
        UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFlowFinishedAction;
        UM_InAppPurchaseManager.Client.Purchase(_product.id);
    }

    /// <summary>
    /// Get the value of the item being purchased.
    /// </summary>
    /// <param name="product">The item being purchased.</param>
    /// <returns>value</returns>
    private static int GetValue(UM_InAppProduct product)
    {
        // The value is every digit in the product id, joined: "gold_500" gives 500, and
        // "pack2_100" gives 2100. An id with no digits, or too many, makes int.Parse throw.
        return int.Parse(new string(product.id.Where(char.IsDigit).ToArray()));
    }

    /// <summary>
    /// Action on purchase.
    /// </summary>
    /// <param name="result">Result of the billing operation.</param>
    private void OnPurchaseFlowFinishedAction(UM_PurchaseResult result) {
        UM_InAppPurchaseManager.Client.OnPurchaseFinished -= OnPurchaseFlowFinishedAction;
        // The status text is written for both outcomes; gold is added only on success.
        UM_ExampleStatusBar.text = "Product " + result.product.id + (!result.isSuccess ? " purchase Failed" : " purchase Success");
        if (!result.isSuccess)
            return;
        if (GameEvents.EventManager.Instance != null) {
            // Gold uses this item's product, not result.product.
            GameEvents.EventManager.Instance.AddGold(GetValue(_product));
        }
        else {
            // Without an EventManager, gold goes straight into the "GOLD" PlayerPrefs key so the
            // purchase is still kept.
            int a = PlayerPrefs.GetInt("GOLD") + GetValue(_product);
            PlayerPrefs.SetInt("GOLD", a);
        }
    }
}
