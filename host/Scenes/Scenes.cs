// Scene builders: each scene's objects, components, serialized values and UI wiring that the scripts need, named
// as the scripts look them up; blank art. The areas of GameScene and the locations are added by the partial
// methods in the other files of this folder.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>What the area builders share in GameScene: the HUD canvas and the player.</summary>
    public class Game
    {
        /// <summary>
        /// GameScene sets camera and canvas before any area builder runs, and GamePlayer sets
        /// player; the builders after it read all three.
        /// </summary>
        public GameObject canvas, player, camera;
    }

    /// <summary>
    /// GameHost.Setup calls this after Engine.Reset. Each builder is registered under the name that
    /// LoadScene is called with, and is passed here rather than run.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("ContentManager", ContentManagerScene);
        Engine.RegisterScene("MainMenu", MainMenu);
        Engine.RegisterScene("loadingScene", Loading);
        Engine.RegisterScene("GameScene", GameScene);
        // Both locations share one builder, and the flag picks the low variant and its root's
        // name.
        Engine.RegisterScene("HighLocation", () => Location(false));
        Engine.RegisterScene("LowLocation", () => Location(true));
        Engine.RegisterScene("TutorialEvolve", () => TutorialEvolve());
        Engine.RegisterScene("MapScene", () => MapScene());
        Resources.Register("assetbundlemanifest", new AssetBundleManifest());
        // The items' icon sheet: blank sprites named after the items.
        foreach (var name in System.Enum.GetNames(typeof(global::GameItems.AllItems)))
            Resources.Register("ItemsSheet/" + name, new Sprite { name = name });
        Prefabs();
    }

    /// <summary>
    /// These are the area builders implemented in the other files of this folder; as void partial
    /// methods, each may also be left without a body.
    /// </summary>
    static partial void Prefabs();
    static partial void GamePlayer(Game g);
    static partial void GameItems(Game g);
    static partial void GameWorld(Game g);
    static partial void GameSurvival(Game g);
    static partial void GameSettings(Game g);
    static partial void LocationWorld(GameObject root, bool low);
    static partial void TutorialEvolve();
    static partial void MapScene();

    static void ContentManagerScene()
    {
        var go = Kit.Obj("ContentManager");
        var canvas = Kit.Canvas("ContentCanvas", go);
        var download = Kit.Obj("Download", canvas);
        // ContentDownloadIndicator reads the download panel, the Play button (built with no
        // listener of its own), the progress image and the two texts from these fields.
        var indicator = Kit.Add<ContentDownloadIndicator>(canvas, "canvas", download,
            "playButton", Kit.Button(canvas, "Play", null, "Play").gameObject, "progress", Kit.Image(download, "Progress"),
            "title", Kit.Text(canvas, "Title"), "message", Kit.Text(download, "Message"));
        // The slot is a prefab in no scene, handed to ContentManager as contentPrafab along with
        // the Slots root.
        var slot = Kit.Prefab("ContentSlot");
        var contentSlot = Kit.Add<ContentSlot>(slot, "nameText", Kit.Text(slot, "Name"), "titleText", Kit.Text(slot, "Title"));
        Kit.Button(slot, "Open", contentSlot.OpenLink);
        // The other scenes' calls to AdvertiseService.Instance reach this component on the
        // ContentManager object.
        Kit.Add<AdvertiseService>(go, "precache", true);
        Kit.Add<ContentManager>(go, "indicatior", indicator, "contentPrafab", slot, "contentSlotsRoot", Kit.Obj("Slots", canvas).transform);
    }

    static void MainMenu()
    {
        var canvas = Kit.Canvas("MainMenu");
        var loader = Kit.Add<LevelLoader>(canvas);
        Kit.Button(canvas, "NewGame", () => loader.NewGame("GameScene"), "New game");
        var tutorial = Kit.Button(canvas, "Tutorial", () => LevelLoader.LoadLevel("TutorialEvolve"), "Tutorial").gameObject;
        Kit.Toggle(canvas, "Low", false, loader.SetLow);
        Kit.Toggle(canvas, "Creative", false, loader.SetCreativ);
        Kit.Button(canvas, "Exit", loader.ExitGame, "Exit");
        // Only save slot 0 is built, with its load and delete buttons wired to LoadSlot.
        var slot = Kit.Obj("Slot0", Kit.Obj("Slots", canvas));
        var load = Kit.Add<LoadSlot>(slot, "saveID", 0, "dataText", Kit.Text(slot, "SaveTime"));
        Kit.Button(slot, "Load", load.Loading, "Load");
        Kit.Button(slot, "Delete", load.Delete, "Delete");
        var rate = Kit.Obj("RateUs", canvas);
        Kit.Text(rate, "Question", "Rate us?");
        rate.SetActive(false);
        var more = Kit.Add<MoreGames>(canvas, "tutorialButton", tutorial, "rateUsPanel", rate);
        // Rate calls SetInt, then OpenURL, then hides the panel, in that order.
        Kit.Button(rate, "Rate", () => { more.SetInt(); more.OpenURL("market://details"); rate.SetActive(false); }, "Rate");
        Kit.Button(rate, "Later", () => rate.SetActive(false), "Later");
        Kit.Add<MySingleton>(Kit.Obj("Singleton"));
        MenuSettings(canvas);
    }

    static partial void MenuSettings(GameObject canvas);

    static void Loading()
    {
        var canvas = Kit.Canvas("Loading");
        Kit.Text(canvas, "Text", "Loading...");
        Kit.Add<StartLevelLoading>(canvas);
    }

    /// <summary>
    /// The order matters: GamePlayer must come first, because ItemTabs reads the
    /// InterfaceController, InventoryDB and PickupTrigger it creates. LocationLoader is added last,
    /// after every area builder.
    /// </summary>
    static void GameScene()
    {
        var g = new Game();
        g.camera = Kit.Obj("Main Camera");
        g.camera.tag = "MainCamera";
        var camera = g.camera.AddComponent<Camera>();
        // The two water materials have no shader and differ only in name.
        Kit.Add<SettingsController>(Kit.Obj("SettingsController"), "FPCamera", camera,
            "waterMaterials", new[] { new Material((Shader)null) { name = "WaterLow" }, new Material((Shader)null) { name = "WaterHigh" } });
        g.canvas = Kit.Canvas("PlayerCanvas");
        GamePlayer(g);
        GameItems(g);
        GameWorld(g);
        GameSurvival(g);
        GameSettings(g);
        Kit.Add<LocationLoader>(Kit.Obj("LocationLoader"));
    }

    static void Location(bool low)
    {
        var root = Kit.Obj(low ? "LowLocation" : "HighLocation");
        var ground = Kit.Obj("Terrain", root, new Vector3(0, -0.5f, 0));
        // The box is 1 high and centred at y -0.5, so its top face lies at y 0. It spans 1000 by
        // 1000 around the origin, where the player is placed.
        ground.AddComponent<BoxCollider>().size = new Vector3(1000, 1, 1000);
        LocationWorld(root, low);
    }
}
