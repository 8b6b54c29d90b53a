// The world: in the locations the island and its shore, trees, rocks and plants to gather, a creature nest, a
// campfire with a pot, a boat, a door and a build point; in GameScene the sea (GameWater) with its underwater and
// oxygen UI, the fishing panels and rod line, the placing panel, and the prefabs these spawn (the torch, arrows, cork,
// constructions, interaction icons, a tree's notch).
using System.Collections.Generic;
using AI;
using Fishing;
using GameCook;
using GameItems;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>The island's shore: land (top at 0) below this z, the sea (surface at 0) beyond it.</summary>
    public const float shore = 20;

    static partial void LocationWorld(GameObject root, bool low)
    {
        // The ground is the sea floor, 2 m down, from the last step on; the island stands up to the shore, with steps
        // down into the sea (no floor under them, so walking up them finds only their tops).
        root.transform.Find("Terrain").position = new Vector3(0, -2.5f, shore + 9 + 500);
        Solid(root, "Island", new Vector3(0, -1, shore / 2 - 250), new Vector3(1000, 2, 500 + shore), true);
        for (int i = 1; i < 10; i++)
            Solid(root, "Step" + i, new Vector3(0, -1 - 0.1f * i, shore + i - 0.5f), new Vector3(1000, 2 - 0.2f * i, 1), true);

        // What can be gathered, named as the balance data names it.
        foreach (var s in new[] { ("Tree", -0.9f, 1.8f, 4f), ("Rock", 0.9f, 1.8f, 1f), ("Palm", -1.9f, 0f, 5f), ("Agave", 1.8f, -0.3f, 0.6f) })
        {
            var source = Solid(root, s.Item1, new Vector3(s.Item2, 0, s.Item3), new Vector3(s.Item4 > 1 ? 0.6f : s.Item4, s.Item4, s.Item4 > 1 ? 0.6f : s.Item4));
            source.AddComponent<EnvironmentItemSource>();
        }

        var nest = Kit.Obj("Nest", root, new Vector3(-20, 0, -10));
        nest.AddComponent<CreepSpawnSpot>();
        Kit.Add<SmartAIGroup>(nest, "possibleCreeps", new[] { Creature("Boar", 60, 15), Creature("Wolf", 80, 20) }, "groupMaxMembers", 2);

        // A campfire with a little fuel left and a pot beside it (a kinematic body, so the fire's trigger meets it); the
        // pot's trigger is where the player can cook at it.
        Fire(Solid(root, "Campfire", new Vector3(-6, 0, 8), new Vector3(1, 0.4f, 1)), 60);
        var pot = Kit.Obj("CookingPot", root, new Vector3(-6, 0, 9));
        var near = pot.AddComponent<SphereCollider>();
        near.isTrigger = true;
        near.radius = 2;
        pot.AddComponent<Rigidbody>().isKinematic = true;
        pot.AddComponent<CookingPot>();

        // Moored at the shore, its bow to the land: seated, the player faces the sea.
        var boat = Solid(root, "Boat", new Vector3(3, 0, shore + 1.5f), new Vector3(1.5f, 0.6f, 3), true);
        boat.transform.rotation = Quaternion.Euler(0, 180, 0);
        var body = boat.AddComponent<Rigidbody>();
        body.useGravity = false;
        Kit.Add<GameBoat>(boat, "seatPosition", Kit.Obj("Seat", boat, new Vector3(0, 0.3f, 0)).transform, "_rb", body);

        var door = Solid(root, "Door", new Vector3(6, 0, 8), new Vector3(1, 2, 0.2f));
        door.GetComponent<BoxCollider>().isTrigger = true;
        Kit.Add<GameDoor>(door, "_anim", door.AddComponent<Animator>(), "source", door.AddComponent<AudioSource>(), "closeOpenClips", new[] { new AudioClip() });

        // A floor laid out in the scene (a root of its own, as the matrix looks its root up) with a build point for a wall.
        var floor = Solid(null, "Foundation", new Vector3(6, 0, -4), new Vector3(4, 0.2f, 4));
        Placeable(floor, "buildingType", BuildingTypes.Floor);
        Placeable(BuildPoint(floor), "placingID", (int)CombinedPoints.Wall, "pointDelta", new Vector2(0, 1));
    }

    static partial void GameWorld(Game g)
    {
        WorldPrefabs();
        var canvas = g.canvas;
        var world = Kit.Obj("World");
        world.AddComponent<MatrixManager>();
        Kit.Add<SoundSystem>(world, "placeSound", new AudioClip());

        // The sea: its surface at y 0 beyond the shore; under it the underwater view and the oxygen panel show.
        var sea = Solid(null, "Water", new Vector3(0, 0, 260), new Vector3(1000, 0.2f, 480), true);
        sea.GetComponent<BoxCollider>().isTrigger = true;
        sea.AddComponent<DB_Core>();
        sea.AddComponent<MeshRenderer>();
        var underwater = Kit.Image(canvas, "Underwater").gameObject;
        var oxygen = Kit.Obj("Oxygen", canvas);
        underwater.SetActive(false);
        Kit.Add<GameWater>(sea, "underwater", underwater, "oxygenPanel", oxygen, "oxygenFill", Kit.Image(oxygen, "Fill"),
            "reflect", sea.AddComponent<AQUAS_Reflection>());
        oxygen.SetActive(false);
        var lens = Kit.Obj("Lens", g.camera).AddComponent<MeshRenderer>();
        lens.enabled = false;
        var frames = new[] { new Texture2D(), new Texture2D() };
        Kit.Add<AquaLens>(lens.gameObject, "_render", lens, "airLensMaterial", new Material((Shader)null), "sprayFrames", frames, "sprayFramesCutout", frames);

        // Fishing: the rod's bending segments and line in the player's right hand; the pull, swipe and teaching panels.
        var rod = g.player.transform.Find("RightHand").gameObject;
        for (int i = 0; i < 4; i++) rod = Kit.Obj("Rod" + i, rod);
        Kit.Obj("Line", rod).AddComponent<LineRenderer>();
        var fishing = canvas.AddComponent<FishingSystem>();
        var pull = Kit.Obj("FishingPull", canvas);
        Kit.Button(pull, "Pull", fishing.Pull, "Pull");
        var swipe = Kit.Obj("FishingSwipe", canvas);
        var indicator = Kit.Image(swipe, "Indicator").gameObject;
        Rect(indicator);
        Kit.Set(fishing, "panelPull", pull);
        Kit.Set(fishing, "panelSwipe", swipe);
        Kit.Set(fishing, "panelIndicator", indicator.GetComponent<RectTransform>());
        Kit.Set(fishing, "panelEduPull", Gestures(canvas, "FishingTeachPull"));
        Kit.Set(fishing, "panelEduSwipe", Gestures(canvas, "FishingTeachSwipe"));
        Kit.Set(fishing, "corkPref", Kit.Prefab("Cork"));
        pull.SetActive(false);
        swipe.SetActive(false);

        // Placing: Accept and Cancel on the placing panel.
        var placing = canvas.transform.Find("PlacingCanvas").gameObject;
        var system = Kit.Add<PlacingItemSystem>(canvas, "itemIcon", Kit.Image(placing, "Icon"), "itemText", Kit.Text(placing, "Name"));
        Kit.Button(placing, "Accept", system.AcceptPlaceItem, "Accept");
        Kit.Button(placing, "Cancel", system.CancelPlaceItem, "Cancel");
    }

    /// <summary>An object with a box collider that stands on its position, or is centred on it (centred true).</summary>
    static GameObject Solid(GameObject parent, string name, Vector3 at, Vector3 size, bool centred = false)
    {
        var go = Kit.Obj(name, parent, at);
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.center = new Vector3(0, centred ? 0 : size.y / 2, 0);
        return go;
    }

    /// <summary>A creature: the reaction trigger and nav agent on the root, the body and its clips on the model.</summary>
    static GameObject Creature(string name, int health, int damage)
    {
        var creature = Kit.Prefab(name);
        var model = Engine.CreatePrefab("Model", creature.transform);
        var body = model.AddComponent<BoxCollider>();
        body.size = new Vector3(0.8f, 1, 1.4f);
        body.center = new Vector3(0, 0.5f, 0);
        var clips = model.AddComponent<Animation>();
        foreach (var clip in new[] { "idle", "walk", "run", "attack", "death" }) clips.AddClip(new AnimationClip { name = clip, length = 1 }, clip);
        creature.AddComponent<SphereCollider>().isTrigger = true;
        creature.AddComponent<NavMeshAgent>();
        creature.AddComponent<AudioSource>();
        Kit.Add<SmartAI>(creature, "_reactionDistance", 6f, "rigidCollider", body, "isCanAttack", true, "attackDistance", 1.5f,
            "damageScores", damage, "attackAnimations", new[] { clips.GetClip("attack") }, "attackSounds", new[] { new AudioClip() },
            "SourceName", name, "objectType", DamageType.Animal, "maxHealth", health, "health", health, "DropPeriod", 20);
        return creature;
    }

    /// <summary>
    /// A fire on the object: its flame, light, sound and life indicator, and its warming trigger (tagged for the player)
    /// on a child; a kinematic body makes what the trigger meets reach the fire.
    /// </summary>
    static GameFire Fire(GameObject go, float life)
    {
        go.AddComponent<Rigidbody>().isKinematic = true;
        var warmth = Kit.Obj("Warmth", go);
        warmth.tag = PlayerStats.firePlaceTag;
        var trigger = warmth.AddComponent<SphereCollider>();
        trigger.isTrigger = true;
        trigger.radius = 2;
        var flame = Kit.Obj("Flame", go);
        var indicator = Kit.Obj("LifeIndicator", go);
        flame.SetActive(false);
        indicator.SetActive(false);
        var renderer = indicator.AddComponent<MeshRenderer>();
        renderer.sharedMaterial = new Material((Shader)null);
        return Kit.Add<GameFire>(go, "trigger", trigger, "fireObject", flame, "light", go.AddComponent<Light>(), "audio", go.AddComponent<AudioSource>(),
            "lifeIndicator", indicator, "lifeMaterail", renderer, "lifePoints", life);
    }

    /// <summary>PlaceItem with empty lists where the editor keeps them, then the given fields.</summary>
    static PlaceItem Placeable(GameObject go, params object[] fields)
    {
        Kit.Add<PlaceItem>(go, "addMeshColider", new GameObject[0], "destroy", new Behaviour[0], "activate", new GameObject[0],
            "combineBuildName", new List<CombinedPoints>());
        return Kit.Add<PlaceItem>(go, fields);
    }

    /// <summary>A wall's build point along one edge of a floor: a trigger the aim can meet.</summary>
    static GameObject BuildPoint(GameObject floor)
    {
        var point = Solid(floor, "WallPoint", new Vector3(0, 0.2f, 1.8f), new Vector3(4, 0.2f, 0.4f), true);
        point.GetComponent<BoxCollider>().isTrigger = true;
        return point;
    }

    /// <summary>A teaching panel with its gesture hints, hidden until fishing shows it.</summary>
    static GameObject Gestures(GameObject canvas, string name)
    {
        var panel = Kit.Obj(name, canvas);
        var hints = new GameObject[4];
        string[] names = { "SlideHorizontal", "SlideVertical", "Tap", "HighLight" };
        for (int i = 0; i < hints.Length; i++) hints[i] = Kit.Image(panel, names[i]).gameObject;
        var clips = System.Array.ConvertAll(System.Enum.GetNames(typeof(GestureManager.GestureType)), n => new AnimationClip { name = n, length = 1 });
        Kit.Add<GestureManager>(panel, "horizontalSlide", hints[0], "verticalSlide", hints[1], "tap", hints[2], "highLight", hints[3],
            "_anim", panel.AddComponent<Animation>(), "_BlickAnim", Kit.Obj("Blink", panel).AddComponent<Animation>(), "anims", clips);
        panel.SetActive(false);
        return panel;
    }

    /// <summary>The prefabs the world's jobs spawn, registered under their Resources paths.</summary>
    static void WorldPrefabs()
    {
        foreach (var icon in new[] { IconPath.PickUpIcon, IconPath.FireIcon, IconPath.BoatIcon })
        {
            if (Resources.Load(icon.ToString()) != null) continue;
            var material = new Material((Shader)null);
            material.SetColor("_ColorNew", Color.white);
            Kit.Prefab(icon.ToString(), icon.ToString()).AddComponent<MeshRenderer>().sharedMaterial = material;
        }
        // The torch (one of the items' weapon prefabs) is a fire in the hand: no trigger of its own to use it by, fuel for
        // as long as it lasts.
        var torch = (GameObject)Resources.Load("Items/Torch");
        if (torch.GetComponent<GameFire>() == null)
            Fire(torch, 600).transform.Find("Warmth").GetComponent<Collider>().enabled = false;
        // The notch a hit leaves on a tree, in one of its looks.
        if (Resources.Load("Serif") == null)
        {
            var serif = Kit.Prefab("Serif", "Serif");
            Kit.Add<SerifController>(serif, "_render", serif.AddComponent<MeshRenderer>(), "_transform", serif.transform,
                "_materials", new[] { new Material((Shader)null), new Material((Shader)null) });
        }
        // The arrow flies by its script, not by physics.
        if (Resources.Load("Items/MakeshiftWoodenArrows") == null)
        {
            var arrow = Kit.Prefab("MakeshiftWoodenArrows", "Items/MakeshiftWoodenArrows");
            Kit.Add<DB_Core>(arrow, "items", One(arrow.name));
            arrow.AddComponent<Rigidbody>().isKinematic = true;
            Kit.Add<ArrowScript>(arrow, "trailRenderer", arrow.AddComponent<TrailRenderer>());
        }

        // Constructions; a floor stays a trigger to walk over, where the same-type check still finds it.
        var campfire = Construction("Campfire", new Vector3(1, 0.4f, 1), "isCheckDif", true, "rayOffSet", new Vector3(0, 0.2f, 0), "maxHeightDif", 0.5f);
        Fire(campfire, 0);
        var floor = Construction("WoodenFloor", new Vector3(4, 0.2f, 4), "buildingType", BuildingTypes.Floor, "enableTriggers", false);
        Placeable(BuildPoint(floor), "placingID", (int)CombinedPoints.Wall, "pointDelta", new Vector2(0, 1));
        Construction("Wall", new Vector3(4, 2, 0.2f), "buildingType", BuildingTypes.Wall, "requierCombine", true,
            "combineBuildName", new List<CombinedPoints> { CombinedPoints.Wall }, "isMatrixPart", true);
        Kit.Add<GameWorkbench>(Construction("WorkDesk", new Vector3(1.5f, 1, 0.8f)), "type", Workbench.WorkDesk);
    }

    static Item[] One(string name) { return new[] { new Item { id = DB_Core.NameToId(name), name = name, count = 1, rate = 1 } }; }

    /// <summary>A construction, Items/&lt;name&gt;: its box (a trigger until placed) and its PlaceItem with the given fields.</summary>
    static GameObject Construction(string name, Vector3 size, params object[] fields)
    {
        var go = Kit.Prefab(name, "Items/" + name);
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.center = new Vector3(0, size.y / 2, 0);
        box.isTrigger = true;
        go.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);
        Placeable(go, "items", One(name));
        Kit.Add<PlaceItem>(go, fields);
        return go;
    }
}
