// GameScene's player and HUD core: the player (stats, attack, equipment, interaction, third-person movement) with
// its camera rig, and on the HUD canvas what the player scripts reach: controls, stat bars, equipment, messages,
// effects and the inventory panel with its tabs; the inventory's slot prefabs.
using System.Collections.Generic;
using GameItems;
using RootMotion.FinalIK;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>Metres per second the player's animation carries it at Forward 1.</summary>
    const float runSpeed = 4f;

    /// <summary>
    /// The stand-in for the player's animator controller: the state from the parameters, the attack's hit marker
    /// rising over half a second of the Attack state, and forward root motion from Forward.
    /// </summary>
    static void PlayerAnimation(Animator a)
    {
        bool attack = a.GetFloat("Attack") > 0;
        a.Play(a.GetFloat("Fishing") > 0 ? "FishingIdle" : attack ? "Attack" : a.GetBool("OnGround") ? "Grounded" : "Airborne");
        a.SetFloat("AttackMarker", attack ? Mathf.Clamp(2 * a.GetCurrentAnimatorStateInfo(0).normalizedTime, 0, 1) : 0);
        a.deltaPosition = a.transform.forward * (a.GetFloat("Forward") * runSpeed * Time.deltaTime);
    }

    static partial void GamePlayer(Game g)
    {
        // The player, standing at the origin of the location's ground.
        var player = g.player = Kit.Obj("Player");
        player.tag = PlayerStats.playerTag;
        var capsule = player.AddComponent<CapsuleCollider>();
        capsule.height = 1.8f;
        capsule.center = new Vector3(0, 0.9f, 0);
        capsule.radius = 0.3f;
        player.AddComponent<Animator>().controller = PlayerAnimation;
        var clips = new[] { new AudioClip() };
        Kit.Add<PlayerAttack>(player, "_audioSource", player.AddComponent<AudioSource>(), "HitTree", clips, "HitRock", clips, "BowShoot", clips,
            "helper", Ik(player, "BowAim", false), "fishingHelper", Ik(player, "FishingAim", false), "attackHelper", Ik(player, "HandsIK", true),
            "arrowBox", Kit.Obj("ArrowBox", player, new Vector3(0, 1.5f, 0.5f)).transform);
        Kit.Add<EquipSystem>(player, "nearestDrop", new List<DB_Core>(),
            "rightHand", Kit.Obj("RightHand", player, new Vector3(0.3f, 1.1f, 0.3f)).transform,
            "leftHand", Kit.Obj("LeftHand", player, new Vector3(-0.3f, 1.1f, 0.3f)).transform);
        Kit.Add<PlayerStats>(player);
        Kit.Add<InteractionController>(player);
        var reach = Kit.Obj("PickupTrigger", player).AddComponent<SphereCollider>();
        reach.isTrigger = true;
        Kit.Add<PickupTrigger>(reach.gameObject, "spCollider", reach);

        // The camera rig: an axis at the player's eyes that follows it and turns with the touch pad; the camera on it
        // (first person: taps reach as far as the attack and pickup ranges from there).
        var axis = Kit.Obj("CameraAxis");
        Kit.Add<SimpleFollow>(axis, "_transform", player.transform, "makeInstance", true, "deltaPosition", new Vector3(0, 1.6f, 0));
        g.camera.transform.SetParent(axis.transform, false);
        Kit.Add<Control.ThirdPersonUserControl>(player, "m_CameraAxis", axis.transform, "FPCamera", g.camera.transform);

        // The HUD: panels[0] the game screen, [1] the placing screen, [2] the player's menu with its tabs.
        var canvas = g.canvas;
        var canvasRect = Rect(canvas);
        canvasRect.sizeDelta = new Vector2(1280, 720);
        var iface = Kit.Add<InterfaceController>(canvas);
        var control = Kit.Add<UserControl>(canvas);
        var hud = Kit.Obj("GameCanvas", canvas);
        var placing = Kit.Obj("PlacingCanvas", canvas);
        var menu = Kit.Obj("InventoryCanvas", canvas);
        placing.SetActive(false);
        menu.SetActive(false);

        var controls = new PlayerControls
        {
            touchPad = Kit.Obj("TouchPad", hud),
            joystick = Kit.Obj("Joystick", hud),
            use = Kit.Button(hud, "Use", control.Use, "Use").gameObject,
            crouch = Kit.Toggle(hud, "Crouch", false, control.SetCrouch).gameObject,
            controls = Kit.Obj("Controls", hud),
            hit = Kit.Obj("Hit", hud),
        };
        Rect(controls.use);
        Rect(controls.crouch);
        controls.use.SetActive(false);
        var run = Kit.Toggle(controls.controls, "Run", true, control.SetRun);
        Kit.Toggle(controls.controls, "Agressive", false, control.SetAgresive);
        Kit.Button(controls.controls, "Aim", control.SetAim, "Aim");
        var attack = Kit.Add<Interface_AttackButton>(controls.hit, "weaponSlotImage", Kit.Image(controls.hit, "Weapon"), "weaponDurability", Kit.Image(controls.hit, "Durability", 0));
        controls.hit.AddComponent<Button>().onClick.AddListener(attack.AttackButtonClick);
        var arrows = Kit.Text(controls.hit, "Arrows");

        // Stat bars, and in their place when the body view is on, the equipment slots (tap one to take it off).
        var equipView = Kit.Add<Interface_Equip>(canvas);
        var stats = Kit.Obj("Stats", hud);
        var body = Kit.Obj("Equip", hud);
        var slots = new EquipSlot[6];
        for (int i = 0; i < slots.Length; i++)
        {
            var slot = slots[i] = Kit.Add<EquipSlot>(Kit.Obj(((EquipReference)i).ToString(), body), "equip", (EquipReference)i);
            slot.image = Kit.Image(slot.gameObject, "Icon");
            slot.gameObject.AddComponent<Button>().onClick.AddListener(() => equipView.Unequip(slot));
            slot.gameObject.SetActive(false);
        }
        Kit.Add<Interface_Equip>(canvas, "statsRoot", stats, "slots", slots, "weapon", slots[(int)EquipReference.Weapon],
            "hpImage", Kit.Image(stats, "Health"), "eatImage", Kit.Image(stats, "Eat"),
            "temperatureImage", Kit.Image(stats, "Temperature"), "waterImage", Kit.Image(stats, "Water"));
        Kit.Toggle(hud, "Body", false, equipView.UpdateBodyView);

        var damage = Kit.Image(hud, "DamageIndicator");
        damage.enabled = false;
        var heal = Kit.Button(hud, "Heal", () => AdvertiseService.Instance.ShowRewardedVideo(2), "Heal").gameObject;
        heal.SetActive(false);
        var target = Kit.Obj("TargetInfo", hud);
        Kit.Add<Interface_TargetInfo>(target, "targetName", Kit.Text(target, "Name"), "backGroung", Kit.Image(target, "Background"), "fillBar", Kit.Image(target, "Fill"));
        var openMenu = Kit.Button(Kit.Obj("FastButtons", hud), "Menu", () => iface.SetActivePanel(2), "Menu").gameObject;

        // The player's menu: one button per tab, the inventory tab (the list of slots and the item's context menu)
        // open first; the other tabs are for the craft, cooking and shop panels.
        var tabs = new GameObject[4];
        var tabButtons = Kit.Obj("TabButtons", menu);
        string[] tabNames = { "Craft", "Cooking", "Shop", "Inventory" };
        for (int i = 0; i < tabs.Length; i++)
        {
            var tab = tabs[i] = Kit.Obj(tabNames[i] + "Tab", menu);
            tab.SetActive(i == 3);
            Kit.Button(tabButtons, tabNames[i], () => iface.SetActiveTab(tab), tabNames[i]);
        }
        Kit.Button(menu, "Close", () => iface.SetActivePanel(0), "Close");
        var container = Kit.Obj("Container", tabs[3]);
        var context = Kit.Obj("ContextMenu", tabs[3]);
        context.SetActive(false);
        var contextMenu = Kit.Add<GameItems.ContextMenu>(canvas, "root", context);
        Kit.Set(contextMenu, "eatButton", Kit.Button(context, "Eat", contextMenu.Eat, "Eat").gameObject);
        Kit.Set(contextMenu, "equipButton", Kit.Button(context, "Equip", contextMenu.Equip, "Equip").gameObject);
        Kit.Set(contextMenu, "placeButton", Kit.Button(context, "Place", contextMenu.Place, "Place").gameObject);

        Kit.Add<InterfaceController>(canvas, "_playerControls", controls, "panels", new[] { hud, placing, menu }, "PlayerCanvas", menu,
            "PlayerTabs", tabs, "InventroyTab", tabs[3], "containerInventory", container, "healButton", heal, "arrowText", arrows,
            "damageIndicator", damage, "runToggle", run, "crouchToggle", controls.crouch.GetComponent<Toggle>());

        // Messages: the error dialog, the item description, tips, the pickup log.
        var error = Kit.Obj("ErrorDialog", canvas);
        error.SetActive(false);
        var dialog = Kit.Add<ErrorDialog>(canvas, "panel", error, "title", Kit.Text(error, "Title"), "message", Kit.Text(error, "Message"));
        Kit.Set(dialog, "confirmButton", Kit.Button(error, "Confirm", dialog.Confirm, "OK").gameObject);
        Kit.Button(error, "Cancel", () => dialog.SetActive(false), "Cancel");
        var about = Kit.Obj("ItemDescription", canvas);
        about.SetActive(false);
        var description = Kit.Add<ItemDescription>(canvas, "panel", about, "nameText", Kit.Text(about, "Name"),
            "descriptionText", Kit.Text(about, "Description"), "icon", Kit.Image(about, "Icon"));
        Kit.Button(about, "Close", description.Close, "Close");
        var tip = Kit.Obj("Tip", canvas);
        var tipBack = Kit.Image(tip, "Background");
        var tipBorder = Kit.Image(tip, "Border");
        tipBack.enabled = tipBorder.enabled = false;
        Kit.Add<TipsController>(canvas, "tipText", Kit.Text(tip, "Text"), "background", tipBack, "border", tipBorder);
        var log = Kit.Obj("Log", canvas);
        var logSlot = SlotPrefab<LoggingSlot>("LoggingSlot");
        Kit.Add<Interface_Log>(log, "prefab", logSlot);
        Kit.Add<ItemsLogManager>(log, "prefab", logSlot);

        // 2D effects: icons fly to the menu button; a tapped item fills the pickup progress.
        var icon = Kit.Prefab("MoveIcon");
        Rect(icon);
        AddInternal(icon, "IconDynamic", "_img", icon.AddComponent<Image>());
        var progress = Kit.Image(canvas, "PickupProgress", 0);
        progress.gameObject.SetActive(false);
        AddInternal(canvas, "EffectController", "iconPrefab", icon,
            "effectMoveIcon", Kit.Add<Effect2DMoveIcon>(canvas, "destination", Rect(openMenu), "canvas", canvas.GetComponent<Canvas>()),
            "effectPickupingProgress", Kit.Add<EffectPickupProgress>(canvas, "pickupIndicator", progress, "_canvRect", canvasRect));

        var gameOver = Kit.Obj("GameOver", canvas);
        gameOver.SetActive(false);
        Kit.Add<SaveController>(Kit.Obj("SaveController"), "gameOverPanel", gameOver);
        Kit.Add<InventoryDB>(Kit.Obj("InventoryDB"), "prefabSlotInventory", SlotPrefab<InventorySlot>("InventorySlot"),
            "prefabSlotCraft", SlotPrefab<CraftSlot>("CraftSlot"));
    }

    /// <summary>An IK component of the player's (the stand-in holds only effector weights), on a child of its own.</summary>
    static FullBodyBipedIK Ik(GameObject player, string name, bool on)
    {
        var ik = Kit.Obj(name, player).AddComponent<FullBodyBipedIK>();
        ik.enabled = on;
        return ik;
    }

    static RectTransform Rect(GameObject go)
    {
        return go.AddComponent<RectTransform>();
    }

    /// <summary>An item slot prefab: icon, count, and a tap that calls the slot's SetActive.</summary>
    static GameObject SlotPrefab<T>(string name) where T : BaseSlot
    {
        var go = Kit.Prefab(name);
        var slot = Kit.Add<T>(go, "image", Kit.Image(go, "Icon"), "countText", Kit.Text(go, "Count"));
        go.AddComponent<Button>().onClick.AddListener(slot.SetActive);
        return go;
    }

    /// <summary>Kit.Add for a script the game's assembly keeps internal (no type name the host can write).</summary>
    static Component AddInternal(GameObject go, string type, params object[] fields)
    {
        var add = typeof(Kit).GetMethod("Add").MakeGenericMethod(typeof(InventoryDB).Assembly.GetType(type));
        return (Component)add.Invoke(null, new object[] { go, fields });
    }
}
