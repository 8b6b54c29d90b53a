/*
 * Plays whole survival sessions through GameHost from a freshly booted app, and checks stats,
 * rewards, purchases, ads, saves and analytics by what the player sees and by the Unity log. The
 * constructor subscribes to Debug.onLog so every line lands in log as "type text", and tests
 * assert on those lines. It also resets static switches: creative mode, forced low quality, the
 * video-loaded flag and the test payment answer. xUnit builds a new instance for each test and
 * calls Dispose after it, which unhooks the log and restores those statics, including the memory
 * size one test lowers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AppodealAds.Unity.Api;
using GameItems;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SurvivalTests : IDisposable
{
    readonly List<string> log = new List<string>();
    readonly Action<LogType, string> listen;

    public SurvivalTests()
    {
        // Type and text are joined with a space, so a Debug.Log message arrives as "Log " followed
        // by its text, for example "Log Gold: 500", which is the form the asserts match.
        listen = (type, text) => log.Add(type + " " + text);
        Debug.onLog += listen;
        MySingleton.isCreative = false;
        LocationLoader.forceLow = false;
        Appodeal.videoLoaded = true;
        UM_BillingClient.answerPaidForTests = false;
        AdvertiseService.timer = -100;
    }

    public void Dispose()
    {
        Debug.onLog -= listen;
        MySingleton.isCreative = false;
        Appodeal.videoLoaded = true;
        UM_BillingClient.answerPaidForTests = false;
        // AnalyticsHitsArePrinted lowers this to 512, which forces the low preset; it is set back
        // here so later tests run at full quality.
        SystemInfo.systemMemorySize = 4096;
        LocationLoader.forceLow = false;
    }

    /// <summary>Starts the app (offline, with the balance data of an earlier download) and a new game from the menu, as a user does.</summary>
    static void NewGame()
    {
        // Two seconds to boot through ContentManager and two of play, so the game scene and its
        // stats are running before a test starts.
        Play.NewGame(2);
    }

    static PlayerStats Player { get { return PlayerStats.instance; } }
    static string Text(string path) { return GameHost.Find(path).GetComponent<Text>().text; }
    /// <summary>
    /// Returns the bar's fillAmount, which the tests compare with the stat divided by its maximum,
    /// to two places.
    /// </summary>
    static float Fill(string stat) { return GameHost.Find("GameCanvas/Stats/" + stat).GetComponent<Image>().fillAmount; }
    static bool Shown(string path) { return GameHost.Find(path) != null; }

    [Fact]
    public void StatsFallWarmthFollowsTheWorldAndEmptyStatsHurtUntilTheGameIsOver()
    {
        NewGame();
        float eat = Player.eat_Level, water = Player.water_Level;
        // Food and water fall by about 1 a second, so after 10 s each is 9 to 11 lower.
        GameHost.Run(10);
        Assert.InRange(eat - Player.eat_Level, 9, 11);
        Assert.InRange(water - Player.water_Level, 9, 11);
        Assert.Equal(Player.eat_Level / PlayerStats.maxEat, Fill("Eat"), 2);
        Assert.Equal(Player.water_Level / PlayerStats.maxWater, Fill("Water"), 2);

        // Day warms by 1 a second; night, rain outside and swimming take 1, 2 and 2.
        float warm = Player.warm_Level;
        GameHost.Run(10);
        Assert.InRange(Player.warm_Level - warm, 9, 11);
        TOD_Sky.Instance.Cycle.Hour = 22;
        RainScript.Instance.isRain = true;
        UserControl.Instance.SetSwim(true);
        warm = Player.warm_Level;
        GameHost.Run(10);
        // Together that is -1 - 2 - 2 = -5 a second, so 10 s take 45 to 55.
        Assert.InRange(warm - Player.warm_Level, 45, 55);
        Assert.Equal(Player.warm_Level / PlayerStats.maxWarmLevel, Fill("Temperature"), 2);
        // Rain and swimming are turned off again so that only the night's cold acts while the fire
        // is tested.
        RainScript.Instance.isRain = false;
        UserControl.Instance.SetSwim(false);

        // A lit fire near warms the night up to 75 %, no further.
        var fire = Kit.Obj("Campfire", null, Player.transform.position);
        // The tag marks the object as a fireplace for PlayerStats, and the radius-3 trigger
        // centred on the player puts the player inside it.
        fire.tag = PlayerStats.firePlaceTag;
        var trigger = fire.AddComponent<SphereCollider>();
        trigger.isTrigger = true;
        trigger.radius = 3;
        var indicator = Kit.Obj("Life", fire);
        Kit.Add<GameFire>(fire, "fire", true, "lifePoints", 1000f, "trigger", trigger, "lifeIndicator", indicator,
            "lifeMaterail", indicator.AddComponent<MeshRenderer>());
        // 200 s of night by the fire must end at 74 % to 76 % of the maximum warmth, which shows
        // the cap.
        GameHost.Run(200);
        Assert.InRange(Player.warm_Level / PlayerStats.maxWarmLevel, 0.74f, 0.76f);

        // Empty food: 1 damage a second with the tip; the heal button at 20 %; health 0 ends the game.
        Player.eat_Level = 0;
        float health = Player.health_Level;
        GameHost.Run(5);
        // With food at 0, health falls by about 1 a second: 4 to 6 over 5 s.
        Assert.InRange(health - Player.health_Level, 4, 6);
        Assert.Equal("I'm so hungry", Text("Tip/Text"));
        TipsController.instance.SetActive(false);
        // Hiding the tip fades its text to an alpha of 0 while the object stays found.
        Assert.Equal(0, GameHost.Find("Tip/Text").GetComponent<Text>().color.a);
        Assert.Equal(Player.health_Level / PlayerStats.maxHealth, Fill("Health"), 2);
        Assert.False(Shown("GameCanvas/Heal"));
        // At 121 health the heal button appears within two seconds; at near full health it was
        // absent.
        Player.health_Level = 121;
        GameHost.Run(2);
        Assert.True(Shown("GameCanvas/Heal"));
        Assert.False(Shown("GameOver"));
        // From 1 health at 1 damage a second, two seconds reach 0 and end the game.
        Player.health_Level = 1;
        GameHost.Run(2);
        Assert.True(Shown("GameOver"));
        Assert.True(MySingleton.Instance.isGameOver);
        eat = Player.eat_Level;
        GameHost.Run(3);
        // Once the game is over the stats stop: food is unchanged over 3 s.
        Assert.Equal(eat, Player.eat_Level);
    }

    [Fact]
    public void PurchasesAreUnpaidUnlessATestPaysThemAndGoldIsKeptAndShown()
    {
        NewGame();
        GameHost.Command("click Menu");
        GameHost.Command("click TabButtons/Shop");
        Assert.Equal("gold100", Text("ShopTab/gold100/Name"));
        // Without answerPaidForTests the billing client reports a failure, so no gold is added and
        // nothing is logged.
        GameHost.Command("click gold100/Buy");
        Assert.Equal("Product gold100 purchase Failed", UM_ExampleStatusBar.text);
        Assert.Equal(0, PlayerPrefs.GetInt(PlayerStats.GOLD_KEY));
        Assert.DoesNotContain(log, l => l.Contains("Gold:"));

        UM_BillingClient.answerPaidForTests = true;
        GameHost.Command("click gold500/Buy");
        Assert.Equal("Product gold500 purchase Success", UM_ExampleStatusBar.text);
        GameHost.Command("click gold100/Buy");
        Assert.Equal(600, PlayerPrefs.GetInt(PlayerStats.GOLD_KEY));
        // The log shows the running total after each purchase: 500, then 500 + 100 = 600.
        Assert.Equal(new[] { "Log Gold: 500", "Log Gold: 600" }, log.Where(l => l.Contains("Gold:")));
    }

    [Fact]
    public void RewardedVideosGiveTheirRewardsOrTheNotReadyDialog()
    {
        NewGame();
        // Starting the game already logged an ad show with the argument 3.
        Assert.Contains("Log [Appodeal] show 3", log);
        GameHost.Command("click Menu");
        GameHost.Command("click TabButtons/Shop");
        GameHost.Command("click FreeGold");
        // FreeGold gives 5 gold to a new game that started with 0.
        Assert.Equal(5, PlayerPrefs.GetInt(PlayerStats.GOLD_KEY));
        GameHost.Command("click InventoryCanvas/Close");

        Player.health_Level = 100;
        GameHost.Run(1.1f);
        GameHost.Command("click Heal");
        // From 100 health, the heal reward lifts health to between 390 and 400.
        Assert.InRange(Player.health_Level, 390, 400);

        // 3 (the craft progress's SkipVideo) finishes the running craft, 4 crafts without the ingredients.
        int axe = (int)AllItems.WoodenAxe;
        GameHost.Command("click Menu");
        GameHost.Command("click TabButtons/Craft");
        CraftManager.instance.SetInfo(axe);
        // Adds exactly the ingredients listed in the craft table for the axe, so the craft can
        // start; after 1 s it is still running and no axe is in the inventory yet.
        foreach (var r in InventoryDB.craftDB.GetTableData(AllItems.WoodenAxe)) InventoryDB.inventoryDB.AddItem(r.id, r.count);
        CraftManager.instance.CraftItem();
        GameHost.Run(1);
        Assert.Equal(0, InventoryDB.inventoryDB.GetRecord(axe).count);
        GameHost.Command("click Progress/SkipVideo");
        Assert.Equal(1, InventoryDB.inventoryDB.GetRecord(axe).count);
        // Reward 4 adds a second axe with no ingredients in stock, taking the count from 1 to 2.
        AdvertiseService.Instance.ShowRewardedVideo(4);
        Assert.Equal(2, InventoryDB.inventoryDB.GetRecord(axe).count);
        GameHost.Command("click InventoryCanvas/Close");

        // 5 revives: default stats at the spawn place, and the game goes on.
        Player.transform.position = new Vector3(5, 0, 5);
        // From (5, 0, 5) the move back on revive is measurable: the position must end within 0.1
        // of the origin.
        Player.health_Level = 0;
        GameHost.Run(1.1f);
        GameHost.Command("click GameOver/Revive");
        Assert.False(Shown("GameOver"));
        Assert.Equal(PlayerStats.maxHealth, Player.health_Level);
        // Food may already have dropped a little in the frames after reviving, so one below the
        // maximum is accepted.
        Assert.InRange(Player.eat_Level, PlayerStats.maxEat - 1, PlayerStats.maxEat);
        Assert.True(Player.transform.position.magnitude < 0.1f);
        float eat = Player.eat_Level;
        GameHost.Run(2);
        // Food still falling shows that the game runs on after the game over.
        Assert.True(Player.eat_Level < eat);

        // No video loaded: the dialog says so; in creative mode the reward comes without a video.
        Appodeal.videoLoaded = false;
        Player.health_Level = 100;
        GameHost.Run(1.1f);
        GameHost.Command("click Heal");
        Assert.Equal("The video is not ready yet. Try later.", Text("ErrorDialog/Message"));
        // The failed heal leaves health between 90 and 100, with no reward added.
        Assert.InRange(Player.health_Level, 90, 100);
        MySingleton.isCreative = true;
        // Show lines with 128 are counted first, so the creative click can be shown to add none.
        int videos = log.Count(l => l.Contains("show 128"));
        GameHost.Command("click Heal");
        Assert.InRange(Player.health_Level, 390, 400);
        Assert.Equal(videos, log.Count(l => l.Contains("show 128")));
        // LogType.Exception formats as "Exception", so any exception the game logs appears here
        // through the Debug.onLog hook.
        Assert.DoesNotContain(log, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void InterstitialsShowAtMostEveryTenSeconds()
    {
        NewGame();
        GameHost.Command("click FastButtons/Exit");
        GameHost.Command("click NewGame");
        GameHost.Run(2);
        // Leaving and starting again at once falls within ten seconds of the first ad, so the
        // second start adds no show line.
        Assert.Single(log, "Log [Appodeal] show 3");
        GameHost.Command("click FastButtons/Exit");
        // Ten seconds in the menu pass the interval, so the next start logs a second show.
        GameHost.Run(10);
        GameHost.Command("click NewGame");
        GameHost.Run(2);
        Assert.Equal(2, log.Count(l => l == "Log [Appodeal] show 3"));
    }

    [Fact]
    public void LeavingSavesTheSlotWhichLoadsWithItsOwnInventoryAndAnEndedGameIsNotSaved()
    {
        NewGame();
        int stone = (int)AllItems.Stone, crown = (int)AllItems.FlowerCrown;
        // Builds a Crate prefab under Items/Crate when Resources has none, with a PlaceItem
        // holding one crate item and empty lists for its other fields.
        if (Resources.Load("Items/Crate") == null)
            Kit.Add<PlaceItem>(Kit.Prefab("Crate", "Items/Crate"), "items", new[] { new Item { id = (int)AllItems.Crate, count = 1 } },
                "destroy", new Behaviour[0], "addMeshColider", new GameObject[0], "activate", new GameObject[0], "enableTriggers", false);
        var crate = SmartPool.Instance.Spawn((int)AllItems.Crate, new Vector3(3, 0, 4), Quaternion.Euler(0, 90, 0));
        crate.GetComponent<PlaceItem>().Place();
        // The crate is added to SaveController.objects so the save includes it.
        SaveController.instance.objects.Add(crate);
        InventoryDB.inventoryDB.AddItem(stone, 3);
        InventoryDB.inventoryDB.AddItem(crown, 1);
        EquipSystem.Instance.EquipItem(crown);
        CraftManager.instance.AddWorkBench(Workbench.Bench, 1);
        Player.transform.position = new Vector3(2, 0, 7);
        Player.health_Level = 300;
        GameHost.Command("click FastButtons/Exit");
        string slot = Application.persistentDataPath + "/SaveSlot0";
        // The Player line carries the position and then the health: 2 0 7 and 300.
        Assert.Contains("Player=2 0 7 300 ", File.ReadAllText(slot));
        // The slot's first line, from its tenth character on, is the save time the menu shows for
        // Slot0.
        Assert.Equal(File.ReadAllLines(slot)[0].Substring(9), Text("Slot0/SaveTime"));

        GameHost.Command("click Slot0/Load");
        GameHost.Run(2);
        // Loading slot 0 switches the inventory database to the path built for the inventory key
        // with the slot number 0 appended.
        Assert.Equal(InventoryDB.inventoryDB._connection.DatabasePath, DataService.SetDataBasePath(InventoryDB.INVENTORY_DB_KEY) + "0");
        Assert.Equal(3, InventoryDB.inventoryDB.GetRecord(stone).count);
        Assert.Equal(crown, EquipSystem.Instance.equipedItems[EquipReference.Head]);
        Assert.Equal(5, CraftManager.instance.enabledWorkbenches);
        // Health may drop slightly in the two seconds after loading, so 298 to 300 is accepted.
        Assert.InRange(Player.health_Level, 298, 300);
        Assert.True((Player.transform.position - new Vector3(2, 0, 7)).magnitude < 0.1f);
        var placed = UnityEngine.Object.FindObjectsOfType<PlaceItem>().Single(p => p.name.StartsWith("Crate"));
        Assert.Equal(new Vector3(3, 0, 4), placed.transform.position);
        // The crate comes back at (3, 0, 4) with the 90° turn about y it was spawned with.
        Assert.Equal(90, placed.transform.eulerAngles.y, 1);

        // Pausing and quitting write the slot; a game that is over keeps the last living state.
        File.Delete(slot);
        GameHost.Command("pause on");
        Assert.True(File.Exists(slot));
        File.Delete(slot);
        // The quit command returns false and still writes the slot; quitRequested is cleared
        // afterwards so the host keeps running the rest of the test.
        Assert.False(GameHost.Command("quit"));
        string kept = File.ReadAllText(slot);
        Assert.Contains("Player=2 ", kept);
        Engine.quitRequested = false;
        Player.health_Level = 0;
        GameHost.Run(1.1f);
        // From the game over screen the menu replaces every scene, and the slot must still hold
        // what quitting wrote, so the ended game was not saved over it.
        GameHost.Command("click GameOver/ToMenu");
        Assert.Equal(new[] { "MainMenu" }, Engine.LoadedScenes);
        Assert.Equal(kept, File.ReadAllText(slot));
        Assert.DoesNotContain(log, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void AnalyticsHitsArePrinted()
    {
        // Below 1000 MB the app forces the low preset and reports it, which gives the second
        // expected event.
        SystemInfo.systemMemorySize = 512;
        NewGame();
        Player.GetComponent<PlayerStats>().AddGold(7);
        GameHost.Command("click Menu");
        CraftManager.instance.SetInfo((int)AllItems.WoodenAxe);
        CraftManager.instance.CraftItem();
        AdvertiseService.Instance.ShowRewardedVideo(1);
        // Substring(22) drops "Log [Analytics] event ", which is 22 characters long. Gold totals
        // are reported: 7 after AddGold, then 12 after rewarded video 1, which therefore added 5.
        Assert.Equal(new[] { "Default Category / FirstLaunch / FirstLaunch = 1", "SettinsCore / forceLow = true / SystemInfo.systemMemorySize < 1000 = 1",
            "Cloud Gold Total / 7 / GoldValue = 1", "Default Category / craft WoodenAxe / Crafting = 1",
            "Default Category / onRewardedVideoFinished 1 / RewardedAds = 1", "Cloud Gold Total / 12 / GoldValue = 1" },
            log.Where(l => l.StartsWith("Log [Analytics] event ")).Select(l => l.Substring(22)));
    }
}
