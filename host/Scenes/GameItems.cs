// GameScene's item areas: the inventory tab's type filters, the craft tab (CraftManager), the cooking tab
// (CookingSystem, cooking at the location's pot), and behind the player's start three pickups on a crate; the item
// prefabs (Items/<AllItems name>) of the weapons and the drops the item jobs spawn.
using System;
using GameCook;
using GameItems;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>The recipes of ForestSurvivior_Cook, one button each in the cooking tab.</summary>
    static readonly AllItems[] cookRecipes = { AllItems.RoastedMeat, AllItems.FreshWater, AllItems.Fried_Fish_OLD, AllItems.Juice };

    static partial void GameItems(Game g)
    {
        ItemPrefabs();
        ItemTabs(g);
        ItemPlaces(g);
    }

    /// <summary>The item parts of the player's menu: the inventory's filters, the craft tab and the cooking tab.</summary>
    static void ItemTabs(Game g)
    {
        var iface = g.canvas.GetComponent<InterfaceController>();
        var db = UnityEngine.Object.FindObjectOfType<InventoryDB>();
        Filters(iface.InventroyTab, db.CreatingInventorySlots);

        // Craft tab: the craft list by type, the chosen item's recipe, and the craft's progress with Cancel, Skip (for gold)
        // and SkipVideo.
        var tab = iface.PlayerTabs[0];
        var info = Kit.Obj("Info", tab);
        var progress = Kit.Image(tab, "Progress");
        var craftButton = Kit.Obj("CraftButton", info);
        progress.gameObject.SetActive(false);
        craftButton.SetActive(false);
        var craft = Kit.Add<CraftManager>(g.canvas, "nameRes", Kit.Text(info, "Name"), "icon", Kit.Image(info, "Icon"),
            "craftRoot", Kit.Obj("List", tab).transform, "recepieRoot", Kit.Obj("Recipe", info).transform,
            "craftIndicator", progress, "craftFill", Kit.Image(progress.gameObject, "Fill", 0), "craftTextTime", Kit.Text(progress.gameObject, "TimeLeft"),
            "craftButton", craftButton, "multiplierText", Kit.Text(info, "Multiplier"), "craftTimeText", Kit.Text(info, "Time"));
        Filters(tab, craft.CreatSlots);
        Kit.Button(info, "More", () => craft.AddMultiplier(1), "+");
        Kit.Button(info, "Less", () => craft.AddMultiplier(-1), "-");
        Kit.Button(craftButton, "CraftItem", craft.CraftItem, "Craft");
        Kit.Button(progress.gameObject, "CancelCraft", craft.Cancel, "Cancel");
        Kit.Button(progress.gameObject, "Skip", craft.SkipForGold, "Skip for gold");
        Kit.Button(progress.gameObject, "SkipVideo", () => AdvertiseService.Instance.ShowRewardedVideo(3), "Skip for video");
        iface.PlayerCanvas.transform.Find("TabButtons/Craft").GetComponent<Button>().onClick.AddListener(() => craft.CreatSlots(0));

        // Cooking tab: the nearest pot's temperature, a button per recipe, the chosen recipe and Cook.
        tab = iface.PlayerTabs[1];
        info = Kit.Obj("Info", tab);
        var cooking = Kit.Add<CookingSystem>(g.canvas, "DB", db, "prefab", db.prefabSlotCraft, "temperatureText", Kit.Text(tab, "Temperature"),
            "temperatureFill", Kit.Image(tab, "TemperatureFill", 0), "itemName", Kit.Text(info, "Name"), "itemImage", Kit.Image(info, "Icon"),
            "firetext", Kit.Text(info, "Time"), "craftRoot", Kit.Obj("Ingredients", info).transform);
        var recipes = Kit.Obj("Recipes", tab);
        foreach (var id in cookRecipes)
        {
            var recipe = Kit.Add<DB_Core>(Kit.Obj(id.ToString(), recipes), "items", Items(id, 1));
            Kit.Button(recipe.gameObject, "Choose", () => cooking.SetInfo(recipe), Localization.GetItemName(id.ToString()));
        }
        Kit.Button(info, "Cook", cooking.CookButton, "Cook");
    }

    /// <summary>The player's reach for pickups, and the world's item places.</summary>
    static void ItemPlaces(Game g)
    {
        var reach = g.player.GetComponentInChildren<PickupTrigger>();
        reach.spCollider.radius = reach.InteractRange;

        // Behind the start, clear of the world's paths: three pickups on a crate.
        var crate = Kit.Obj("Crate", null, new Vector3(0, 0.65f, -8));
        crate.AddComponent<BoxCollider>().size = new Vector3(1.6f, 1.3f, 0.6f);
        Pickup(Kit.Obj("Banana", null, new Vector3(-0.5f, 1.5f, -8)), true, AllItems.Banana, 2);
        Pickup(Kit.Obj("Stone", null, new Vector3(0, 1.5f, -8)), true, AllItems.Stone, 3);
        Pickup(Kit.Obj("Meat", null, new Vector3(0.5f, 1.5f, -8)), true, AllItems.Meat, 2);
    }

    /// <summary>A button per item type (ShowAll, ShowWeapon, ...) that lists the items of that type.</summary>
    static void Filters(GameObject tab, Action<int> list)
    {
        var filters = Kit.Obj("Filters", tab);
        foreach (ItemTypes type in Enum.GetValues(typeof(ItemTypes)))
        {
            string label = type == 0 ? "All" : type.ToString();
            Kit.Button(filters, "Show" + label, () => list((int)type), label);
        }
    }

    /// <summary>A thing that gives its item: tapped or used in reach when pickupable, else picked up after a drop's pause.</summary>
    static DB_Core Pickup(GameObject go, bool pickupable, AllItems id, int count)
    {
        if (pickupable)
            go.AddComponent<BoxCollider>().size = Vector3.one * 0.4f;
        return Kit.Add<DB_Core>(go, "isPickupAble", pickupable, "pickupTime", 1f, "items", Items(id, count));
    }

    static Item[] Items(AllItems id, int count)
    {
        return new[] { new Item { id = (int)id, name = id.ToString(), count = count, rate = 1 } };
    }

    /// <summary>
    /// Items/&lt;name&gt;: each weapon (held in the hand when equipped) and the drops spawned by gathering (picked up by
    /// themselves). Those another builder has made are kept.
    /// </summary>
    static void ItemPrefabs()
    {
        Func<string, GameObject> make = path => Resources.Load(path) == null ? Kit.Prefab(path.Substring(path.IndexOf('/') + 1), path) : null;
        foreach (var item in DataService.bet)
            if (item.Value.itemType != null && item.Value.CompareItemType(ItemTypes.Weapon) && make("Items/" + item.Key) is GameObject weapon)
                Pickup(weapon, false, item.Key, 1);
        foreach (var id in new[] { AllItems.Stone, AllItems.Wood, AllItems.Meat, AllItems.Banana })
            if (make("Items/" + id) is GameObject drop)
                Pickup(drop, false, id, 2);
    }
}
