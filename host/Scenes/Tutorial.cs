// TutorialEvolve, the first game's tutorial: GameScene's player and HUD, the tutorial's own HUD parts (gestures, the
// backdrop, the pause button and fast-usage panel), TutorialCore with its objects, and the island the lessons run on:
// the boat at sea that lands in a small bay, the drop point, the lion and its trigger, the cave (path, crouch and
// rock-fall triggers, the cube to take), the camera fly-through points and the end trigger out at sea.
using System.Linq;
using GameItems;
using UnityEngine;

public static partial class Scenes
{
    static partial void TutorialEvolve()
    {
        var g = new Game();
        g.camera = Kit.Obj("Main Camera");
        g.camera.tag = "MainCamera";
        Kit.Add<SettingsController>(Kit.Obj("SettingsController"), "FPCamera", g.camera.AddComponent<Camera>());
        g.canvas = Kit.Canvas("PlayerCanvas");
        GamePlayer(g);
        GameSettings(g);
        Kit.Add<LevelLoader>(g.canvas);
        Kit.Add<TOD_Sky>(Kit.Obj("Sky"));
        GameObject ui(string name) { return Tutorial.Named(g.canvas.transform, name); }
        GameObject hud = ui("GameCanvas"), menu = ui("InventoryCanvas");

        // The tutorial's HUD parts: the dark backdrop behind a taught control, and the animated gesture hint.
        var back = Kit.Image(g.canvas, "Back");
        back.color = new Color(0, 0, 0, 0.5f);
        back.gameObject.SetActive(false);
        var gesture = Kit.Obj("Gesture", hud);
        var highLight = Kit.Image(gesture, "HighLight").gameObject;
        var gestures = Kit.Add<GestureManager>(gesture, "horizontalSlide", Kit.Image(gesture, "SlideHorizontal").gameObject,
            "verticalSlide", Kit.Image(gesture, "SlideVertical").gameObject, "tap", Kit.Image(gesture, "Tap").gameObject,
            "highLight", highLight, "_anim", gesture.AddComponent<Animation>(), "_BlickAnim", highLight.AddComponent<Animation>(),
            "anims", new[] { "SlideAllAxis", "SlideHorizontal", "SlideVertical", "Tap" }.Select(n => new AnimationClip { name = n, length = 1 }).ToArray());
        gesture.SetActive(false);

        // The island: ground from the shore (z -10) inland; the sea bed lies below the boat's keel. A bay of two walls
        // holds the boat where it lands.
        Tutorial.Box("Island", new Vector3(0, -0.5f, 90), new Vector3(200, 1, 200));
        Tutorial.Box("SeaBed", new Vector3(0, -1.1f, -60), new Vector3(200, 1, 100));
        foreach (float x in new[] { -2.5f, 2.5f })
            Tutorial.Box("BayWall", new Vector3(x, 0, -16), new Vector3(1, 2, 12));
        var boat = Tutorial.Box("Boat", new Vector3(0, 0, -35), new Vector3(2, 1, 4)).gameObject;
        boat.transform.rotation = Quaternion.Euler(0, 180, 0);
        var body = boat.AddComponent<Rigidbody>();
        body.useGravity = false;
        Kit.Add<GameBoat>(boat, "seatPosition", Kit.Obj("Seat", boat, new Vector3(0, 0.3f, 0)).transform, "_rb", body);
        Tutorial.Icon("BoatIcon");
        Tutorial.Icon("PickUpIcon");

        // The lion waits far inland; its trigger lies a little way from the drop point.
        var lion = Tutorial.Box("Lion", new Vector3(0, 1, 60), new Vector3(1.5f, 2, 2.5f)).gameObject;
        Tutorial.Trigger(TriggerScript.TriggerType.LionAgression, 12);

        // The cave: its path, the crouch trigger at the mouth, the rock that falls inside, the cube to take.
        Tutorial.Trigger(TriggerScript.TriggerType.TutorialCrouch, 25);
        Tutorial.Trigger(TriggerScript.TriggerType.TutorialRockFall, 35);
        var rock = Kit.Obj("FallingRock", null, new Vector3(3, 4, 30));
        Kit.Add<DB_Core>(Tutorial.Box("Cube", new Vector3(0, 0.25f, 40), Vector3.one * 0.5f).gameObject, "items", new[] { new Item { id = (int)AllItems.Stone, name = "Stone", count = 1, rate = 1 } }, "isPickupAble", true, "pickupTime", 1f);
        Kit.Add<TutorialTrigger>(Tutorial.Box("TutorialEnd", new Vector3(0, 0, -60), new Vector3(600, 10, 10), true).gameObject);

        // The weapon the lion lesson equips from save slot 1, when no other builder has made it.
        if (Resources.Load("Items/WoodenAxe") == null)
            Kit.Add<DB_Core>(Kit.Prefab("WoodenAxe", "Items/WoodenAxe"), "items", new[] { new Item { id = 1, name = "WoodenAxe", count = 1, rate = 1 } });

        var pause = Kit.Obj("PauseButton", hud);
        pause.SetActive(false);
        Kit.Add<TutorialCore>(Kit.Obj("TutorialCore"), "holdest", Kit.Obj("CookingPlace", null, new Vector3(5, 0, 5)).transform,
            "gestureManager", gestures, "gestureRoot", gesture.transform, "back", back.transform,
            "craftMenuButton", ui("Craft"), "CookingCanvasOpenButton", ui("Cooking"), "targetInfo", ui("TargetInfo"),
            "statsPanel", ui("Stats"), "pauseButton", pause, "fastButtons", ui("FastButtons"), "fasetUsage", Kit.Obj("FastUsage", hud),
            "pointer", Kit.Prefab("Pointer"), "InventoryCanvas", menu, "GameCanvas", hud, "CookingCanvas", ui("CookingTab"),
            "CraftTab", ui("CraftTab"), "InventoryTab", ui("InventoryTab"), "ClosePlayerTabButton", Tutorial.Named(menu.transform, "Close"),
            "InventoryTabButton", ui("Inventory"), "CrouchButton", ui("Crouch"), "AgrButton", ui("Agressive"),
            "pathtoBananas", Tutorial.Path("PathToBananas"), "pathToCave", Tutorial.Path("PathToCave"), "pathToPot", Tutorial.Path("PathToPot"), "leaveTheCavePath", Tutorial.Path("LeaveTheCavePath"),
            "targetsForCam_0", Tutorial.Points(new Vector3(4, 3, 50), lion.transform.position),
            "islandOverviewPoints", Tutorial.Points(new Vector3(0, 15, -5), new Vector3(0, 0, 30), new Vector3(20, 10, 30), new Vector3(0, 0, 30)),
            "targetsForCam_2", Tutorial.Points(new Vector3(0, 3, 22), new Vector3(0, 1, 35)),
            "targetsForCam_3", Tutorial.Points(new Vector3(0, 5, -5), boat.transform.position),
            "lionScr", Kit.Add<TutorialCreep_Scr>(lion), "DropDot", Kit.Obj("DropDot", null, new Vector3(0, 0, -7)).transform,
            "rock", rock.transform, "targetPosition", Kit.Obj("RockTarget", null, new Vector3(3, 0.5f, 30)).transform, "rockAs", rock.AddComponent<AudioSource>());
    }

    /// <summary>The tutorial scene's building helpers.</summary>
    static class Tutorial
    {
        /// <summary>The first object named so under t, inactive ones too.</summary>
        internal static GameObject Named(Transform t, string name)
        {
            if (t.name == name) return t.gameObject;
            foreach (Transform child in t)
            {
                var found = Named(child, name);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>An object with a box collider, solid or a trigger.</summary>
        internal static BoxCollider Box(string name, Vector3 position, Vector3 size, bool trigger = false)
        {
            var box = Kit.Obj(name, null, position).AddComponent<BoxCollider>();
            box.size = size;
            box.isTrigger = trigger;
            return box;
        }

        /// <summary>A tutorial trigger across the island at z.</summary>
        internal static void Trigger(TriggerScript.TriggerType type, float z)
        {
            Kit.Add<TriggerScript>(Box(type.ToString(), new Vector3(0, 1, z), new Vector3(60, 4, 2), true).gameObject, "type", type);
        }

        /// <summary>A path marker of a lesson, shown while the lesson runs.</summary>
        internal static GameObject Path(string name)
        {
            var go = Kit.Obj(name);
            go.SetActive(false);
            return go;
        }

        /// <summary>Camera points in a row: each pair is where the camera stands and what it looks at.</summary>
        internal static Transform[] Points(params Vector3[] p)
        {
            var points = new Transform[p.Length / 2];
            for (int i = 0; i < points.Length; i++)
            {
                points[i] = Kit.Obj("CameraPoint", null, p[2 * i]).transform;
                points[i].rotation = Quaternion.LookRotation(p[2 * i + 1] - p[2 * i]);
            }
            return points;
        }

        /// <summary>The interaction icon prefab of the given Resources path, unless another builder has made it.</summary>
        internal static void Icon(string path)
        {
            if (Resources.Load(path) != null)
                return;
            Kit.Prefab(path, path).AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null) { name = path };
        }
    }
}
