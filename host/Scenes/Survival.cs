// GameScene's survival and economy parts: the sky's cycle (TOD_Sky) with SunController, the weather (RainScript), the
// game-over dialog's buttons, the exit-to-menu button, and the shop tab (ShopManager, BillingItem products, a free-gold
// rewarded video).
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The shop's products; the number in each id is the gold it buys.</summary>
    static readonly string[] goldProducts = { "gold100", "gold500" };

    static partial void GameSurvival(Game g)
    {
        var sky = Kit.Obj("Sky");
        Kit.Add<TOD_Sky>(sky, "DayLengthInMinutes", SunController.dayLong / 60);
        sky.AddComponent<SunController>();
        var rain = Kit.Obj("RainEffect", sky);
        rain.SetActive(false);
        Kit.Add<RainScript>(Kit.Obj("Rain"), "rain", rain);

        // The game-over dialog (GamePlayer's "GameOver" panel): revive through a rewarded video, or leave for the menu.
        var gameOver = g.canvas.transform.Find("GameOver").gameObject;
        Kit.Text(gameOver, "Title", "Game over");
        Kit.Button(gameOver, "Revive", () => AdvertiseService.Instance.ShowRewardedVideo(5), "Revive");
        Kit.Button(gameOver, "ToMenu", () => SaveController.instance.ExitToMenu(), "Menu");
        Kit.Button(g.canvas.transform.Find("GameCanvas/FastButtons").gameObject, "Exit", () => SaveController.instance.ExitToMenu(), "Exit");

        // The shop tab: one entry per product with its buy button, and gold for a rewarded video.
        var shop = g.canvas.transform.Find("InventoryCanvas/ShopTab").gameObject;
        var items = new BillingItem[goldProducts.Length];
        for (int i = 0; i < items.Length; i++)
        {
            var entry = Kit.Obj(goldProducts[i], shop);
            items[i] = Kit.Add<BillingItem>(entry, "nameText", Kit.Text(entry, "Name"), "priceText", Kit.Text(entry, "Price"),
                "description", Kit.Text(entry, "Description"), "itemImage", Kit.Image(entry, "Icon"));
            Kit.Button(entry, "Buy", items[i].Purcase, "Buy");
        }
        Kit.Add<ShopManager>(shop, "products", items, "productIds", goldProducts);
        Kit.Button(shop, "FreeGold", () => AdvertiseService.Instance.ShowRewardedVideo(1), "+5 gold");
    }
}
