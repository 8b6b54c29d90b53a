// Stand-in for Ultimate Mobile in-app billing (UM_*) and its SA.Common texture extension. Every purchase is answered
// unpaid; only a test's own call may set UM_BillingClient.answerPaidForTests to have it answered paid.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UM_InAppProduct
{
    public UM_InAppProduct(string id)
    {
        this.id = id;
        DisplayName = id;
        Texture = new Texture2D { name = id };
    }

    public string id { get; private set; }
    public string DisplayName { get; set; }
    public string Description { get; set; } = "";
    public string LocalizedPrice { get; set; } = "";
    public Texture2D Texture { get; set; }
}

public class UM_PurchaseResult
{
    public bool isSuccess;
    public UM_InAppProduct product;
}

public class UM_BillingClient
{
    /// <summary>Tests only: answer purchases paid. The host never sets it.</summary>
    public static bool answerPaidForTests;

    public event Action<UM_PurchaseResult> OnPurchaseFinished;

    public void Purchase(string productId)
    {
        Debug.Log("[UM] Purchase " + productId);
        var result = new UM_PurchaseResult { isSuccess = answerPaidForTests, product = UM_InAppPurchaseManager.GetProductById(productId) };
        if (OnPurchaseFinished != null)
            OnPurchaseFinished(result);
    }
}

public static class UM_InAppPurchaseManager
{
    static readonly Dictionary<string, UM_InAppProduct> products = new Dictionary<string, UM_InAppProduct>();

    public static UM_BillingClient Client { get; } = new UM_BillingClient();

    /// <summary>The product with this id, made the first time it is asked for.</summary>
    public static UM_InAppProduct GetProductById(string id)
    {
        UM_InAppProduct product;
        if (!products.TryGetValue(id, out product))
            products[id] = product = new UM_InAppProduct(id);
        return product;
    }
}

public static class UM_ExampleStatusBar
{
    static string status;
    public static string text
    {
        get { return status; }
        set
        {
            status = value;
            Debug.Log("[UM] " + value);
        }
    }
}

namespace SA.Common.Extensions
{
    public static class TextureExtensions
    {
        /// <summary>A blank sprite for the texture.</summary>
        public static Sprite ToSprite(this Texture2D texture) { return new Sprite { name = texture.name }; }
    }
}
