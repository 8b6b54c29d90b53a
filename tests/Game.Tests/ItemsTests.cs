/*
 * Each test starts a game with NewGame and drives it as a player would: GameHost commands click
 * named objects, Go steers with the touch axis and walks, and Tap presses a slot's button, each
 * followed by a short run of game time so the UI can react. Results are read from the inventory
 * database through Count, from the UI through Text and Shown, and from log lines gathered in logs.
 * Static event handlers that a test attaches are removed in a finally block so later tests do not
 * see them.
 */
using System.Collections.Generic;
using System.Linq;
using CnControls;
using GameCook;
using GameItems;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The item jobs of GameScene, played from a new game as the host plays them.</summary>
public class ItemsTests
{
    static readonly List<string> logs = new List<string>();

    static ItemsTests()
    {
        // Subscribed once, when the class is first used, and kept for every test; NewGame clears
        // the list, so a test sees only lines logged after its own new game.
        Debug.onLog += (type, text) => logs.Add(text);
    }

    /// <summary>A new game started from the menu.</summary>
    static void NewGame()
    {
        Play.NewGame();
        logs.Clear();
    }

    /// <summary>Turns with the touch pad to face the heading (degrees from ahead, clockwise), then walks for some seconds.</summary>
    static void Go(float heading, float walk)
    {
        var player = PlayerStats.instance.transform;
        for (int i = 0; i < 200; i++)
        {
            // The signed turn to the heading, brought into -180..180. C# % keeps the sign of the
            // left operand, so 540 is added before the second %. Heading 180 at yaw 10 gives (170
            // + 540) % 360 - 180 = 170; heading -50 at yaw 0 gives (-50 + 540) % 360 - 180 = -50.
            float turn = ((heading - player.eulerAngles.y) % 360 + 540) % 360 - 180;
            if (System.Math.Abs(turn) < 0.5f) break;
            // Full stick once the turn is 20 degrees or more, in proportion below that. The loop
            // gives up after 200 steps of 0.02 s (4 s) and stops as soon as the turn is under 0.5
            // degrees.
            CnInputManager.SetAxis("MouseTouchX", Mathf.Clamp(turn / 20, -1, 1));
            GameHost.Run(0.02f);
        }
        CnInputManager.SetAxis("MouseTouchX", 0);
        GameHost.Command("axis Vertical 1");
        GameHost.Run(walk);
        GameHost.Command("axis Vertical 0");
        // Half a second after the stick is released lets the player stop before the test looks
        // around.
        GameHost.Run(0.5f);
    }

    static int Count(AllItems id) { return InventoryDB.inventoryDB.GetRecord((int)id).count; }

    static void Give(AllItems id, int count) { InventoryDB.inventoryDB.AddItem((int)id, count); }

    static bool Shown(string path) { return GameHost.Find(path) != null; }

    static string Text(string path) { return GameHost.Find(path).GetComponent<Text>().text; }

    /// <summary>The shown slots under a list.</summary>
    static BaseSlot[] Slots(string list)
    {
        return GameHost.Find(list).GetComponentsInChildren<BaseSlot>().Where(s => s.gameObject.activeInHierarchy).ToArray();
    }

    /// <summary>
    /// Each slot is identified by the id of its first item.
    /// </summary>
    static AllItems[] Ids(string list) { return Slots(list).Select(s => (AllItems)s.items[0].id).ToArray(); }

    /// <summary>A touch on the slot of that item in a list.</summary>
    static void Tap(string list, AllItems id)
    {
        // First throws if no shown slot holds the item, which fails the test at the tap itself.
        Slots(list).First(s => s.items[0].id == (int)id).GetComponent<Button>().onClick.Invoke();
        GameHost.Run(0.1f);
    }

    [Fact]
    public void InventoryListsByTypeAndOffersTheItemsActions()
    {
        NewGame();
        int described = 0, chosen = 0;
        System.Action closed = () => described++;
        System.Action<int> choose = id => chosen = id;
        ItemDescription.onDesctiprionClose += closed;
        GameItems.ContextMenu.onChooseItem += choose;
        try
        {
            // A first Banana opens its description. The later Banana, already held, opens none,
            // while the first Wood does; each Close counts once, so described ends at 2.
            Give(AllItems.Banana, 2);
            Assert.Equal("Banana", Text("ItemDescription/Name"));
            GameHost.Command("click ItemDescription/Close");
            Give(AllItems.Banana, 1);
            Assert.False(Shown("ItemDescription/Name"));
            Give(AllItems.Wood, 3);
            Assert.Equal("Wood", Text("ItemDescription/Name"));
            GameHost.Command("click ItemDescription/Close");
            Assert.Equal(2, described);

            GameHost.Command("click Menu");
            // Sorted by enum value because the test does not fix the inventory's own order.
            Assert.Equal(new[] { AllItems.Banana, AllItems.Wood }, Ids("Container").OrderBy(i => i));
            GameHost.Command("click ShowConsumable");
            Assert.Equal(new[] { AllItems.Banana }, Ids("Container"));
            // Meat given while the consumable list is open must appear without reopening it, and
            // Banana's slot shows 3 (2 + 1).
            Give(AllItems.Meat, 1);
            Assert.Equal(new[] { AllItems.Meat, AllItems.Banana }, Ids("Container").OrderBy(i => i));
            Assert.Equal("3", Slots("Container").First(s => s.items[0].id == (int)AllItems.Banana).countText.text);

            Tap("Container", AllItems.Meat);
            // One tap on a slot both logs the fast-slot line and raises onChooseItem with the
            // item's id; food offers Eat only.
            Assert.Contains("Fast slot: Meat x1", logs);
            Assert.Equal((int)AllItems.Meat, chosen);
            Assert.True(Shown("ContextMenu/Eat"));
            Assert.False(Shown("ContextMenu/Equip") || Shown("ContextMenu/Place"));
        }
        finally
        {
            // Static events: left attached, these handlers would keep counting in later tests.
            ItemDescription.onDesctiprionClose -= closed;
            GameItems.ContextMenu.onChooseItem -= choose;
        }
    }

    [Fact]
    public void PickupsInReachAreUsedOrTapped()
    {
        NewGame();
        // Turned to face back (180 degrees) and walked 1.5 s, which brings three pickups into
        // reach; Use takes the banana and leaves two.
        Go(180, 1.5f);
        Assert.True(Shown("Use"));
        Assert.Equal(3, PickupTrigger.instance.icons.Count);
        GameHost.Command("click Use");
        // Using the banana pickup gives 2 bananas, which the pickup log's slot shows as "2".
        Assert.Equal(2, Count(AllItems.Banana));
        Assert.False(Shown("Banana"));
        Assert.Equal("2", Text("Log/LoggingSlot(Clone)/Count"));
        Assert.True(Shown("MoveIcon(Clone)"));
        Assert.Equal(2, PickupTrigger.instance.icons.Count);

        // A tap on the sky reaches nothing; a tap on the stone fills the progress, then picks it up.
        GameHost.Command("tap 640 700");
        Vector3 stone = Camera.main.WorldToViewportPoint(GameHost.Find("Stone").transform.position);
        // Viewport x and y are 0..1 across the view, so multiplying by 1280 and 720 gives the
        // stone's pixel; the invariant culture keeps a dot as the decimal sign in the command.
        GameHost.Command(string.Format(System.Globalization.CultureInfo.InvariantCulture, "tap {0} {1}", stone.x * 1280, stone.y * 720));
        Assert.Equal(0, Count(AllItems.Stone));
        Assert.True(Shown("PickupProgress"));
        GameHost.Run(1.2f);
        // The tap only starts the progress; after 1.2 s the stone is taken and gives 3, and Meat
        // is still 0.
        Assert.Equal(3, Count(AllItems.Stone));
        Assert.Equal(0, Count(AllItems.Meat));

        // A pickup started when another ends is stopped by the next one, whose item is then used once.
        var progress = Object.FindObjectOfType<EffectPickupProgress>();
        int used = 0;
        // The first pickup ends at 0.1 s, and its callback starts a 1 s pickup with no callback.
        // That pickup is still running at 0.5 s, when the next Init arrives; over the following 2
        // s only the last callback may run, once.
        progress.Init(new PuckupProgressArgs { Time = 0.1f, Callback = () => progress.Init(new PuckupProgressArgs { Time = 1 }) });
        GameHost.Run(0.5f);
        progress.Init(new PuckupProgressArgs { Time = 1, Callback = () => used++ });
        GameHost.Run(2);
        Assert.Equal(1, used);

        // A pickup keeps the items it is given; one given none takes its source's drops by its name.
        var given = Kit.Add<DB_Core>(new GameObject("Rock"), "isPickupAble", true, "pickupTime", 1f, "items", new[] { new Item { id = 1 }, new Item { id = 2 } });
        var empty = Kit.Add<DB_Core>(new GameObject("Rock"), "isPickupAble", true, "items", new Item[0]);
        GameHost.Run(0.1f);
        // A tuple compares both values in one assertion: two items and a pickup time of 1 s kept
        // as given.
        Assert.Equal((2, 1f), (given.items.Length, given.pickupTime));
        // The empty Rock got Stone as its first item, found by its name.
        Assert.Equal((int)AllItems.Stone, empty.items[0].id);
    }

    [Fact]
    public void DropsArePickedUpByThemselvesStackedEachTime()
    {
        NewGame();
        var stone = (GameObject)Resources.Load("Items/Stone");
        for (int round = 1; round <= 2; round++)
        {
            // Two stones per round at the same spot. None are collected after 1.5 s and both after
            // 2.5 s, each giving 2, so the count goes 0 then 4, and 4 then 8.
            InteractionController.instance.SpawnPickupable(stone, Vector3.one, Quaternion.identity);
            InteractionController.instance.SpawnPickupable(stone, Vector3.one, Quaternion.identity);
            GameHost.Run(1.5f);
            Assert.Equal(4 * (round - 1), Count(AllItems.Stone));
            GameHost.Run(1);
            Assert.Equal(4 * round, Count(AllItems.Stone));
            // The last log slot shows 4 each round, not the running total, so each round's drops
            // are stacked into their own entry.
            Assert.Equal("4", Slots("Log").Last().countText.text);
        }

        // A drop that can be tapped waits for its tap; the stone beside it is picked up by itself.
        InteractionController.instance.SpawnPickupable(GameHost.Find("Banana"), Vector3.one, Quaternion.identity);
        InteractionController.instance.SpawnPickupable(stone, Vector3.one, Quaternion.identity);
        GameHost.Run(2.5f);
        // After 2.5 s the stone has added 2 (8 to 10) while the banana, which waits for a tap, has
        // added none.
        Assert.Equal((10, 0), (Count(AllItems.Stone), Count(AllItems.Banana)));
    }

    [Fact]
    public void CraftingTakesIngredientsAndGivesTheItemInTime()
    {
        NewGame();
        Give(AllItems.Stone, 4);
        GameHost.Command("click Menu");
        GameHost.Command("click TabButtons/Craft");
        // Planks is not listed yet; the next test shows that a placed workbench adds it.
        Assert.Contains(AllItems.WoodenAxe, Ids("List"));
        Assert.DoesNotContain(AllItems.Planks, Ids("List"));
        GameHost.Command("click ShowCraft");
        // With the craft filter on, the list keeps just these five, in this order.
        Assert.Equal(new[] { AllItems.Fishhook, AllItems.MakeshiftWoodenArrows, AllItems.SharpStone, AllItems.PrimalStick, AllItems.Axe }, Ids("List"));
        Tap("List", AllItems.Fishhook);
        Assert.Equal(new[] { "Fishhook", "Time: 5", "1" }, new[] { Text("Info/Name"), Text("Info/Time"), Text("Recipe/CraftSlot(Clone)/Count") });
        GameHost.Command("click More");
        // More doubles the batch: multiplier 2 and time 5 x 2 = 10 s.
        Assert.Equal(new[] { "2", "Time: 10" }, new[] { Text("Info/Multiplier"), Text("Info/Time") });

        GameHost.Command("click CraftItem");
        // Starting the batch takes 2 of the 4 stones, one per fishhook at multiplier 2.
        Assert.Equal(2, Count(AllItems.Stone));
        Assert.True(Shown("Progress/CancelCraft"));
        // A multiplier changed during a craft changes neither its yield nor its refund.
        GameHost.Command("click Less");
        GameHost.Run(9.5f);
        Assert.Equal(0, Count(AllItems.Fishhook));
        GameHost.Run(0.5f);
        // Still none at 9.5 s and 2 at 10 s: the batch started at multiplier 2 yields 2 even
        // though Less was clicked during it.
        Assert.Equal(2, Count(AllItems.Fishhook));

        GameHost.Command("click CraftItem");
        GameHost.Command("click More");
        GameHost.Command("click CancelCraft");
        // Back to 2 stones: the cancel returns what the craft took, whatever More did to the
        // multiplier afterwards.
        Assert.Equal(2, Count(AllItems.Stone));
        Assert.False(Shown("CraftTab/Progress"));

        // Skip for gold: 5 gold, refused with less.
        GameEvents.EventManager.Instance.AddGold(4);
        GameHost.Command("click CraftItem");
        GameHost.Command("click Skip");
        GameHost.Command("click Confirm");
        Assert.Equal("Not enough gold.", Text("ErrorDialog/Message"));
        GameHost.Command("click ErrorDialog/Cancel");
        GameEvents.EventManager.Instance.AddGold(1);
        GameHost.Command("click Skip");
        GameHost.Command("click Confirm");
        Assert.Equal(0, PlayerStats.instance.goldValue);
        Assert.Equal(4, Count(AllItems.Fishhook));
        // Confirmed after the craft has ended, the skip takes no gold and gives nothing more.
        Give(AllItems.Stone, 2);
        GameEvents.EventManager.Instance.AddGold(5);
        GameHost.Command("click CraftItem");
        GameHost.Command("click Skip");
        // 10.5 s is past the 10 s craft, so by Confirm the craft has finished: gold stays 5 and
        // fishhooks stay 6 (4 + 2).
        GameHost.Run(10.5f);
        GameHost.Command("click Confirm");
        Assert.Equal((5, 6), (PlayerStats.instance.goldValue, Count(AllItems.Fishhook)));
    }

    [Fact]
    public void CraftFailOffersAVideoThatCraftsTenArrowsAndAWorkbenchUnlocksItsRecipes()
    {
        NewGame();
        GameHost.Command("click Menu");
        GameHost.Command("click TabButtons/Craft");
        Give(AllItems.Stone, 1);
        Tap("List", AllItems.MakeshiftWoodenArrows);
        GameHost.Command("click CraftItem");
        // One stone is not enough for the arrows, so no craft starts and the dialog offers a video
        // instead.
        Assert.Equal("Not enough ingredients. Watch a video to get them?", Text("ErrorDialog/Message"));
        Assert.False(Shown("CraftTab/Progress"));
        GameHost.Command("click Confirm");
        // The video route gives 10 arrows without taking the one stone.
        Assert.Equal(10, Count(AllItems.MakeshiftWoodenArrows));
        Assert.Equal(1, Count(AllItems.Stone));
        Assert.False(Shown("ErrorDialog/Message"));

        var desk = SmartPool.Instance.Spawn((int)AllItems.WorkDesk, Vector3.one, Quaternion.identity);
        desk.GetComponent<PlaceItem>().Place();
        GameHost.Command("click TabButtons/Craft");
        Assert.Contains(AllItems.Planks, Ids("List"));
        // Placing the spawned desk is what adds Planks to the list and saves "3" under the
        // workbench key for the current save slot.
        Assert.Equal("3", SaveController.GetString(GameItems.CraftManager.workbanckKey, MySingleton.saveID));
    }

    [Fact]
    public void CookingAtAHotPotTakesTheIngredientsAndCoolsIt()
    {
        NewGame();
        // Past the tree on the left to the location's campfire, which stops the walk; lit by Use, it warms the pot beside it.
        Go(-50, 2);
        Go(0, 1);
        GameHost.Command("click Use");
        Give(AllItems.Meat, 1);
        var pot = Object.FindObjectOfType<CookingPot>();
        // Eight seconds of the lit fire warm the pot; the tab shows a temperature up to 2.1 below
        // the pot's current one and between 15 and 19.
        GameHost.Run(8);
        GameHost.Command("click Menu");
        GameHost.Command("click TabButtons/Cooking");
        float shown = float.Parse(Text("CookingTab/Temperature"), System.Globalization.CultureInfo.InvariantCulture);
        Assert.InRange(shown, pot.temperature - 2.1f, pot.temperature);
        Assert.InRange(shown, 15, 19);
        // The fill is the shown temperature over 100, equal to three decimal places.
        Assert.Equal(shown / 100, GameHost.Find("TemperatureFill").GetComponent<Image>().fillAmount, 3);
        GameHost.Command("click RoastedMeat/Choose");
        Assert.Equal(new[] { "Roasted meat", "15", "1" }, new[] { Text("Info/Name"), Text("Info/Time"), Text("Ingredients/CraftSlot(Clone)/Count") });
        GameHost.Command("click Cook");
        Assert.Equal(0, Count(AllItems.Meat));
        Assert.Equal(1, Count(AllItems.RoastedMeat));
        // Cooking takes the one meat, gives one roasted meat and drops the pot to 2.5 degrees or
        // less.
        Assert.InRange(pot.temperature, 0, 2.5f);

        // Too cold, and no meat left: the dialog's button opens the inventory.
        GameHost.Command("click ItemDescription/Close");
        GameHost.Command("click Cook");
        Assert.Equal("Not enough ingredients.", Text("ErrorDialog/Message"));
        GameHost.Command("click Confirm");
        // The dialog's confirm button leaves cooking for the inventory tab.
        Assert.True(Shown("InventoryTab"));
        Assert.False(Shown("CookingTab"));
    }

    [Fact]
    public void EatingChangesTheStatsByTheScoresAndTakesOne()
    {
        NewGame();
        Give(AllItems.Banana, 1);
        Give(AllItems.Wood, 1);
        GameHost.Command("click Menu");
        Tap("Container", AllItems.Wood);
        // Wood is not food, so its context menu has no Eat.
        Assert.False(Shown("ContextMenu/Eat"));
        var player = PlayerStats.instance;
        float eat = player.eat_Level, water = player.water_Level;
        Tap("Container", AllItems.Banana);
        GameHost.Command("click Eat");
        // The banana adds about 100 eat and 20 water; a point of slack covers the 0.1 s Tap runs
        // after the levels are read.
        Assert.InRange(player.eat_Level - eat, 99, 100);
        Assert.InRange(player.water_Level - water, 19, 20);
        Assert.Equal(0, Count(AllItems.Banana));
        Assert.Equal(new[] { AllItems.Wood }, Ids("Container"));
        // Eating the last banana also closes the context menu.
        Assert.False(Shown("ContextMenu"));
    }

    [Fact]
    public void EquipmentGoesToItsSlotAndTheWeaponToTheHand()
    {
        NewGame();
        Give(AllItems.FlowerCrown, 1);
        Give(AllItems.SharpStone, 1);
        Give(AllItems.Axe, 1);
        GameHost.Command("click Menu");
        foreach (var id in new[] { AllItems.FlowerCrown, AllItems.SharpStone, AllItems.Axe })
        {
            Tap("Container", id);
            GameHost.Command("click Equip");
        }
        var equip = EquipSystem.Instance;
        // Each item goes to its own slot: the crown to Head, in both the equip system and the
        // equip interface.
        Assert.Equal((int)AllItems.FlowerCrown, equip.equipedItems[EquipReference.Head]);
        Assert.Equal((int)AllItems.FlowerCrown, Interface_Equip.instance.slots[(int)EquipReference.Head].items[0].id);
        Assert.Equal((int)AllItems.Axe, equip.equipedItems[EquipReference.Weapon]);
        // SharpStone was equipped and then replaced by the Axe, so it is back in the inventory
        // with 1, while the crown and the axe left it.
        Assert.Equal(new[] { 0, 1, 0 }, new[] { Count(AllItems.FlowerCrown), Count(AllItems.SharpStone), Count(AllItems.Axe) });
        Assert.Equal((int)AllItems.Axe, GameHost.Find("RightHand").GetComponentInChildren<DB_Core>().items[0].id);
        var attack = PlayerAttack.instance;
        // The axe sets the attack to 12 extra damage, range 2, tree damage and melee; a full axe
        // shows a durability fill of 1.
        Assert.Equal((12, 2f, DamageType.Tree, WeaponType.Melee), (attack.addDamage, attack.attackRange, attack.damageType, attack.weaponType));
        Assert.Equal(1, Interface_AttackButton.instance.weaponDurability.fillAmount);

        // Worn to half, taken off by a tap on its slot: back in the inventory with its durability kept.
        equip.equipedItemDurability = 150;
        GameHost.Command("click Close");
        GameHost.Command("toggle Body on");
        GameHost.Command("click Equip/Weapon");
        // A tap on the weapon slot of the Body tab unequips the axe back into the inventory with
        // its durability, and the attack goes back to no weapon.
        Assert.Equal(1, Count(AllItems.Axe));
        Assert.Equal(150, InventoryDB.inventoryDB.GetRecord((int)AllItems.Axe).durability);
        Assert.Equal((0, WeaponType.Null), (attack.addDamage, attack.weaponType));
        Assert.Equal(0, Interface_AttackButton.instance.weaponDurability.fillAmount);
        // Equipping from the inventory brings back the kept durability, so the fill reads half.
        equip.EquipItem((int)AllItems.Axe);
        Assert.Equal(0.5f, Interface_AttackButton.instance.weaponDurability.fillAmount);
    }
}
