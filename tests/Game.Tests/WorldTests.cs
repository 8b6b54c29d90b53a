/*
 * End-to-end checks that start a game from the menu and play it through text commands, simulated
 * frames and the touch and joystick axes, then assert on health, durability, inventory counts, UI
 * text and captured log lines. Each world test calls NewGame, which zeroes input left by the
 * previous test, loads the game, fills the inventory and clears the shared log list. Steer moves
 * the axes and runs a single frame; LookAt and WalkTo call it in closed loops, using Turn to work
 * out how far to turn. Tap projects a world point onto the 1280×720 screen that the tap command
 * uses. Inventory clicks a slot's button directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AI;
using CnControls;
using GameItems;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests
{
    /// <summary>
    /// Every log message since the last NewGame, of any log type; the tests search it for the
    /// game's own log lines.
    /// </summary>
    static readonly List<string> logs = new List<string>();

    /// <summary>
    /// Subscribed once, when the type is first used, and never removed, so messages keep arriving
    /// across tests; tests that skip NewGame never clear the list.
    /// </summary>
    static WorldTests() { Debug.onLog += (type, text) => logs.Add(text); }

    /// <summary>A new game in GameScene from the menu, the balance data downloaded, with these items in the inventory.</summary>
    static void NewGame(params (AllItems item, int count)[] items)
    {
        // Zero the axes and release Attack and Jump, which an earlier test may have left held (the
        // bow test holds Attack), so the new game starts with no input.
        Steer(0, 0, 0);
        CnInputManager.SetButton("Attack", false);
        CnInputManager.SetButton("Jump", false);
        Play.NewGame();
        // Items are added after the game loads, so they go into the new game's inventory and not
        // the menu's.
        foreach (var i in items) InventoryDB.inventoryDB.AddItem((int)i.item, i.count);
        // Cleared last so that lines logged while setting up cannot satisfy a later
        // Assert.Contains on logs.
        logs.Clear();
    }

    static void Do(string command) { GameHost.Command(command); }

    static void Run(float seconds) { GameHost.Run(seconds); }

    static GameObject Find(string path) { return GameHost.Find(path); }

    /// <summary>
    /// Returns null when the path is missing rather than throwing, so callers can read text from UI
    /// that is only sometimes shown.
    /// </summary>
    static string Text(string path) { var go = Find(path); return go == null ? null : go.GetComponent<Text>().text; }

    static int Count(AllItems item) { return InventoryDB.inventoryDB.GetRecord((int)item).count; }

    static Transform Player { get { return PlayerStats.instance.transform; } }

    /// <summary>
    /// Runs the game in 0.1 s steps until the condition holds or about the given seconds pass, then
    /// checks once more, so a condition that turns true on the last step still counts. When it
    /// returns false the full time has passed, and the campfire test relies on that.
    /// </summary>
    static bool Until(Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds && !condition(); t += 0.1f) Run(0.1f);
        return condition();
    }

    /// <summary>Taps the screen where the point is seen, as often as asked, waiting out each swing.</summary>
    static void Tap(Vector3 point, int times = 1, float wait = 0)
    {
        for (int i = 0; i < times; i++)
        {
            // Recomputed on every pass because the camera may move during the wait. Viewport
            // coordinates run from 0 to 1, so the screen centre (0.5, 0.5) becomes "tap 640 360";
            // invariant formatting keeps the decimal point a dot in any culture.
            var p = Camera.main.WorldToViewportPoint(point);
            Do(FormattableString.Invariant($"tap {p.x * 1280} {p.y * 720}"));
            Run(wait);
        }
    }

    /// <summary>
    /// The 1.5 s wait after each tap lets one swing finish before the next tap.
    /// </summary>
    static void Hit(Vector3 point, int times) { Tap(point, times, 1.5f); }

    /// <summary>Chooses the item's slot in the inventory and one of the context menu's actions on it.</summary>
    static void Inventory(AllItems item, string action)
    {
        Do("click Menu");
        // The first slot whose first stack has the item's id; First throws if no slot holds the
        // item.
        UnityEngine.Object.FindObjectsOfType<InventorySlot>().First(s => s.items[0].id == (int)item).GetComponent<Button>().onClick.Invoke();
        Do("click " + action);
        // Equip leaves the inventory canvas open, so it is closed here; Place moves on to the
        // placing screen and needs no close.
        if (action == "Equip") Do("click InventoryCanvas/Close");
    }

    /// <summary>
    /// Distance in the horizontal plane, ignoring height.
    /// </summary>
    static float Flat(Vector3 d) { return (float)Math.Sqrt(d.x * d.x + d.z * d.z); }

    /// <summary>
    /// Converts the target angle from radians to degrees and wraps target minus current into [-180,
    /// 180). Adding 540 keeps the operand positive, because C# % keeps the sign of the dividend.
    /// Example: target 10°, current 350°: -340 % 360 = -340, +540 = 200, 200 % 360 = 200, -180
    /// gives a turn of +20.
    /// </summary>
    static float Turn(double to, float from) { return (float)(((to * 180 / Math.PI - from) % 360 + 540) % 360 - 180); }

    /// <summary>The touch pad (turn, pitch) and the joystick (forward) for one frame.</summary>
    static void Steer(float turn, float pitch, float forward)
    {
        // Touch pad values are clamped to [-1, 1]; forward is passed unclamped, and callers keep
        // it within that range.
        CnInputManager.SetAxis("MouseTouchX", Mathf.Clamp(turn, -1, 1));
        CnInputManager.SetAxis("MouseTouchY", Mathf.Clamp(pitch, -1, 1));
        CnInputManager.SetAxis("Vertical", forward);
        // One 0.02 s frame per call, so the loops below step one frame at a time.
        Run(0.02f);
    }

    static void LookAt(Vector3 point)
    {
        var camera = Camera.main.transform;
        // At most 300 frames; the loop stops once yaw and pitch are both within 0.5°. Pitch uses
        // the negated elevation because a positive euler x looks down. The axis is a tenth of the
        // error, so 20° off turns at full speed (2 clamped to 1) and 3° off turns at 0.3, easing
        // in without overshoot. A positive MouseTouchY pitches up, hence -pitch.
        for (int i = 0; i < 300; i++)
        {
            var d = point - camera.position;
            float yaw = Turn(Math.Atan2(d.x, d.z), camera.eulerAngles.y), pitch = Turn(-Math.Atan2(d.y, Flat(d)), camera.eulerAngles.x);
            if (Math.Abs(yaw) < 0.5f && Math.Abs(pitch) < 0.5f) break;
            Steer(yaw / 10, -pitch / 10, 0);
        }
        // Release the pad and let the camera settle before the caller projects points through it.
        Steer(0, 0, 0);
        Run(0.1f);
    }

    static void WalkTo(float x, float z)
    {
        // At most 2000 frames, about 40 s of game time; the loop stops within 0.3 m of the target.
        // The player turns at a twentieth of the error and only walks while facing within 15° of
        // the target. Speed is half the remaining distance, clamped to [0.2, 1]: 4 m away gives 1,
        // 1 m gives 0.5, and 0.2 m would give 0.2.
        for (int i = 0; i < 2000; i++)
        {
            var d = new Vector3(x - Player.position.x, 0, z - Player.position.z);
            if (Flat(d) < 0.3f) break;
            float turn = Turn(Math.Atan2(d.x, d.z), Player.eulerAngles.y);
            Steer(turn / 20, 0, Math.Abs(turn) < 15 ? Mathf.Clamp(Flat(d) / 2, 0.2f, 1) : 0);
        }
        // Stop and let the player come to rest before the caller measures anything.
        Steer(0, 0, 0);
        Run(0.5f);
    }

    [Fact]
    public void GatheringHitsByDamageTypeDropsAndWearsTheWeaponDown()
    {
        NewGame((AllItems.WoodenAxe, 1), (AllItems.WoodenPickaxe, 1));
        // Three uses are left on the pickaxe, so its second hit on the rock breaks it.
        InventoryDB.inventoryDB.SetDurability((int)AllItems.WoodenPickaxe, 3);
        Inventory(AllItems.WoodenAxe, "Equip");
        Do("toggle Agressive on");
        var tree = Find("Tree").GetComponent<EnvironmentItemSource>();
        var rock = Find("Rock").GetComponent<EnvironmentItemSource>();
        Hit(tree.transform.position + new Vector3(0, 1.2f, -0.3f), 2);
        // Twice 1 + 12 with the axe; past the drop period of 20 the tree drops itself (and wood by chance).
        Assert.Equal(74, tree.health);
        Assert.NotNull(tree.GetComponentInChildren<SerifController>());
        Assert.Equal(1, Count(AllItems.Tree));
        // GameHost.Screen() is searched as text for the logging slot's counter label.
        Assert.Contains("LoggingSlot(Clone)/Count: 1", GameHost.Screen());
        // The target bar is compared to two decimal places and matches the tree's asserted health
        // of 74.
        Assert.Equal(0.74f, Find("TargetInfo/Fill").GetComponent<Image>().fillAmount, 2);
        // From 296 here to 288 below is 8 over two rock hits, 4 each; the comment there calls that
        // twice the wear, so each tree hit wears 2.
        Assert.Equal(296, EquipSystem.Instance.equipedItemDurability);

        // The axe on a rock: half damage, twice the wear; the rock sinks by its lost share of half a metre.
        Hit(rock.transform.position + new Vector3(0, 0.4f, -0.5f), 2);
        // 108 left means 12 lost over the two axe hits, 6 per hit.
        Assert.Equal(108, rock.health);
        // A 0.05 m drop is the lost share times half a metre, so that share is a tenth.
        Assert.Equal(-0.05f, rock.transform.position.y, 3);
        Assert.Equal(288, EquipSystem.Instance.equipedItemDurability);

        // The pickaxe has 3 durability left: the first hit leaves 1, the second breaks it.
        Inventory(AllItems.WoodenPickaxe, "Equip");
        Hit(rock.transform.position + new Vector3(0, 0.4f, -0.5f), 2);
        // 108 down to 88: the pickaxe takes off 10 per hit, and both hits land before it breaks.
        Assert.Equal(88, rock.health);
        // After breaking, the weapon type is Null, the range is 0, the weapon slot is empty and
        // the item is gone from the inventory.
        Assert.Equal((WeaponType.Null, 0f), (PlayerAttack.instance.weaponType, PlayerAttack.instance.attackRange));
        Assert.False(EquipSystem.Instance.equipedItems.ContainsKey(EquipReference.Weapon));
        Assert.Equal(0, Count(AllItems.WoodenPickaxe));

        // Back to the axe: the palm on the left falls after its 60 health, and is gone.
        Inventory(AllItems.WoodenAxe, "Equip");
        var palm = Find("Palm").transform;
        // The palm is off to the side, so the camera turns to it first; Tap can only hit a point
        // that projects onto the screen.
        LookAt(palm.position + Vector3.up * 1.6f);
        // Five axe hits at 13 each make 65, enough for the palm's 60.
        Hit(palm.position + new Vector3(0.25f, 1.6f, 0), 5);
        Assert.False(palm.gameObject.activeSelf);
        // At least 3 because the fallen palm adds to the one Tree counted earlier; "at least"
        // leaves room for drops that come by chance.
        Assert.True(Count(AllItems.Tree) >= 3);

        // Taken off mid-swing with its last wear left, the axe keeps it: the swing wears nothing more.
        EquipSystem.Instance.equipedItemDurability = 2;
        LookAt(tree.transform.position + new Vector3(0, 1.2f, -0.3f));
        Tap(tree.transform.position + new Vector3(0, 1.2f, -0.3f));
        // The Body tab shows the equipment slots; clicking the weapon slot unequips it.
        Do("toggle Body on");
        Do("click Equip/Weapon");
        Run(1.5f);
        Assert.Equal(2, InventoryDB.inventoryDB.GetRecord((int)AllItems.WoodenAxe).durability);
    }

    [Fact]
    public void CreaturesPatrolChaseStrikeAndDieUnderTheAimLock()
    {
        NewGame((AllItems.WoodenSpear, 1));
        Inventory(AllItems.WoodenSpear, "Equip");
        var nest = Find("Nest").transform.position;
        var creatures = UnityEngine.Object.FindObjectsOfType<SmartAI>();
        // The nest starts with one or two creatures, all within 2 m of it horizontally.
        Assert.InRange(creatures.Length, 1, 2);
        Assert.All(creatures, c => Assert.True(Flat(c.transform.position - nest) <= 2));

        // Standing by their patrol way, the player is found, chased and struck on the attack timer.
        WalkTo(nest.x + 3, nest.z + 6);
        // Allows up to 30 s for the creatures to find the player, reach him and land the first
        // hit.
        Assert.True(Until(() => PlayerStats.instance.health_Level < PlayerStats.maxHealth, 30));
        Assert.True(InterfaceController.Instance.damageIndicator.enabled);
        var creature = creatures.OrderBy(c => (c.transform.position - Player.position).magnitude).First();
        Assert.True(creature.transform.position.z > nest.z + 2);
        float health = PlayerStats.instance.health_Level;
        Run(3);
        // The loss over 3 s must be at least 15 and at most 3.5 × 20 = 70.
        Assert.InRange(PlayerStats.instance.health_Level, health - 3.5f * 20, health - 15);

        // The aim lock turns the camera to it; spear hits (1 + 17) kill it, and it goes back to the pool later.
        Do("click Aim");
        Run(1);
        var look = creature.transform.position - Camera.main.transform.position;
        // The aim lock must bring the camera within 10° of the creature's bearing.
        Assert.InRange(Turn(Math.Atan2(look.x, look.z), Camera.main.transform.eulerAngles.y), -10, 10);
        Do("toggle Agressive on");
        // At most 8 hits, stopping once it dies; the aim point is raised in proportion to the
        // creature's scale so it lands on the body.
        for (int i = 0; i < 8 && creature.health > 0; i++) Hit(creature.transform.position + Vector3.up * 0.4f * creature.scale, 1);
        Assert.True(creature.health <= 0);
        // Dead: its collider is off, the death animation plays and meat is in the inventory.
        Assert.False(creature.GetComponentInChildren<BoxCollider>().enabled);
        Assert.True(creature.GetComponentInChildren<Animation>().IsPlaying("death"));
        Assert.True(Count(AllItems.Meat) > 0);
        // After 60 s and up to 61 more it is disabled and parented back under the pool object.
        Run(60);
        Assert.True(Until(() => !creature.gameObject.activeSelf, 61));
        Assert.Equal(SmartPool.Instance.transform, creature.transform.parent);
    }

    [Fact]
    public void CreaturesPatrolAheadOfTheirNestAndANestSpawnsUpToItsCap()
    {
        NewGame();
        var nest = Find("Nest").transform.position;
        var creatures = UnityEngine.Object.FindObjectsOfType<SmartAI>();
        // A second nest, capped at one member, spawns one.
        Kit.Add<SmartAIGroup>(Kit.Obj("Den", null, new Vector3(20, 0, -30)), "possibleCreeps", Find("Nest").GetComponent<SmartAIGroup>().possibleCreeps, "groupMaxMembers", 1);
        Run(15);
        // Exactly one more creature in the scene after 15 s.
        Assert.Equal(creatures.Length + 1, UnityEngine.Object.FindObjectsOfType<SmartAI>().Length);
        // Each walks on ahead (+z), not off to the world's origin.
        Assert.All(creatures, c => Assert.InRange(c.transform.position.x, nest.x - 2, nest.x + 2));
        Assert.All(creatures, c => Assert.True(c.transform.position.z > nest.z + 3));
    }

    [Fact]
    public void WorldObjectsComeBackFromThePoolHittable()
    {
        // Only the host is set up here, with no game loaded, and the components are added to bare
        // objects.
        GameHost.Setup();
        var stone = Kit.Add<EnviromentObject>(Kit.Obj("Stone"));
        var source = Kit.Add<EnvironmentObject>(Kit.Obj("Source"));
        stone.GetDamage(50);
        source.GetDamage(50);
        // Re-enabling runs their enable path, as an object coming back from the pool would.
        stone.gameObject.SetActive(true);
        source.gameObject.SetActive(true);
        stone.GetDamage(10);
        source.GetDamage(10);
        // Both read 40, 10 below 50, so after re-enabling each one takes damage again from 50
        // health.
        Assert.Equal(new[] { 40, 40 }, new[] { stone.HP, source.health });
    }

    [Fact]
    public void BowDrawsAndSpendsAnArrowOnReleaseAndWithoutArrowsOnlyTips()
    {
        NewGame((AllItems.Bow, 1), (AllItems.MakeshiftWoodenArrows, 2));
        Inventory(AllItems.Bow, "Equip");
        Do("toggle Agressive on");
        var animal = UnityEngine.Object.FindObjectOfType<SmartAI>();
        // A spot from which the animal is visible and in range.
        WalkTo(-10, -5);
        LookAt(animal.transform.position);
        // Holding Attack draws the bow; the tap that follows aims while the button is held.
        Do("button Attack down");
        Tap(animal.transform.position + Vector3.up * 0.4f * animal.scale, 1, 1);
        // While drawing, no arrow is spent yet and the view zooms in below the normal 60° field of
        // view.
        Assert.Equal("2", Text("Hit/Arrows"));
        Assert.True(Camera.main.fieldOfView < 60);
        // Releasing shoots: within 3 s the animal takes 10, one arrow is spent and the view
        // returns to 60°.
        Do("button Attack up");
        Assert.True(Until(() => animal.health < animal.maxHealth, 3));
        Assert.Equal(animal.maxHealth - 10, animal.health);
        Assert.Equal("1", Text("Hit/Arrows"));
        Assert.Equal(60, Camera.main.fieldOfView);

        // A tap without holding shoots at once; with none left the third only tips, and no arrow flies.
        for (int shot = 2; shot <= 3; shot++)
        {
            LookAt(animal.transform.position);
            Tap(animal.transform.position + Vector3.up * 0.4f * animal.scale, 1, 2);
        }
        Assert.Equal(animal.maxHealth - 20, animal.health);
        Assert.Equal("0", Text("Hit/Arrows"));
        Assert.Equal(0, Count(AllItems.MakeshiftWoodenArrows));
        Assert.Equal("Not enough arrows.", Text("Tip/Text"));
    }

    [Fact]
    public void TorchBurnsItsDurabilityWhileLit()
    {
        NewGame((AllItems.Torch, 2));
        Inventory(AllItems.Torch, "Equip");
        Do("toggle Agressive on");
        // The equipped torch object's fire component; the tap in the aggressive stance lights it.
        var fire = EquipSystem.Instance.db_item.GetComponent<GameFire>();
        Do("tap 640 360");
        Assert.True(fire.IsFire());
        Run(3);
        // After 3 s lit, durability is between 296.5 and 297.5, about one point per second burned.
        Assert.InRange(EquipSystem.Instance.equipedItemDurability, 296.5f, 297.5f);
        Do("tap 640 360");
        Assert.False(fire.IsFire());
        float durability = EquipSystem.Instance.equipedItemDurability;
        Run(2);
        // Put out, it burns nothing: durability is unchanged after 2 s.
        Assert.Equal(durability, EquipSystem.Instance.equipedItemDurability);

        // Lit again and taken off: it goes out, and keeps what is left of it.
        Do("tap 640 360");
        Do("toggle Body on");
        Do("click Equip/Weapon");
        Assert.False(fire.IsFire());
        // Unequipping while lit puts it out and returns it to the inventory with its remaining
        // durability; both torches are still counted.
        Assert.Equal(2, Count(AllItems.Torch));
        Assert.InRange(InventoryDB.inventoryDB.GetRecord((int)AllItems.Torch).durability, 296, 297);

        // With one second of fuel left it burns out: the torch is gone.
        Do("toggle Body off");
        // With durability 1 the torch burns out within the 1.5 s below, which clears the weapon
        // and uses up one of the two torches.
        InventoryDB.inventoryDB.SetDurability((int)AllItems.Torch, 1);
        Inventory(AllItems.Torch, "Equip");
        // Equipping spawns a new torch object, so its fire component is looked up again.
        fire = EquipSystem.Instance.db_item.GetComponent<GameFire>();
        Do("tap 640 360");
        Run(1.5f);
        Assert.False(fire.IsFire());
        Assert.Equal(WeaponType.Null, PlayerAttack.instance.weaponType);
        Assert.Equal(1, Count(AllItems.Torch));
    }

    [Fact]
    public void FishingCatchesAfterABiteTeachesTheFirstCatchAndNeedsWaterAndAHook()
    {
        NewGame((AllItems.FishingRod, 1), (AllItems.Fishhook, 1));
        Inventory(AllItems.FishingRod, "Equip");
        Do("toggle Agressive on");
        // From the starting spot the cast is refused with a tip.
        Do("tap 640 360");
        Assert.Equal("You can't go fishing here", Text("Tip/Text"));
        // The 5 s waits let the fishing delay pass before the next cast.
        Run(5);
        // At the island's far end the cast finds nothing below: the cast ends, and after the delay fishing goes on.
        Player.position = new Vector3(0, 0, -497);
        WalkTo(0, -499);
        Do("tap 640 360");
        Assert.Equal(0, PlayerAttack.instance.anim.GetFloat("Fishing"));
        Run(5);
        Player.position = Vector3.zero;

        // At the shore, facing the sea: the cork flies, and after 3 to 9 s the pull panel shows.
        WalkTo(0, Scenes.shore - 2.5f);
        Do("tap 640 360");
        float cast = Time.time;
        // Waits up to 12 s for the pull panel; the accepted range of 3 to 11 s is wider than the
        // stated 3 to 9 s.
        Assert.True(Until(() => Find("FishingPull/Pull") != null, 12));
        Assert.InRange(Time.time - cast, 3, 11);
        // The first catch is taught: tips lead it, the bite waits, and the fish cannot escape.
        Run(2);
        Assert.Equal("It bites, hook it", Text("Tip/Text"));
        Do("click Pull");
        Run(3);
        Assert.NotNull(Find("FishingSwipe/Indicator"));
        // A strong downward swipe held until a fish is in the inventory, at most 5 s.
        Do("axis MouseTouchY -5");
        Assert.True(Until(() => Count(AllItems.Raw_Fish_OLD) > 0, 5));
        Do("axis MouseTouchY 0");
        Assert.Equal("Fish caught", Text("Tip/Text"));
        // After the first catch the fishing lesson counter is back to 0.
        Assert.Equal(0, PlayerStats.instance.fishEdu);
        // The catch logs one of these size names.
        Assert.Contains(logs, l => new[] { "Smallest", "Small", "Middle", "Big", "Huge" }.Contains(l));

        // Now a bite not hooked within a second escapes, and at times takes the hook along.
        for (int round = 0; round < 8 && Count(AllItems.Fishhook) > 0; round++)
        {
            Run(5.5f);
            Do("tap 640 360");
            Assert.True(Until(() => Find("FishingPull/Pull") != null, 12));
            Assert.True(Until(() => Find("FishingPull/Pull") == null, 1.5f));
        }
        Assert.Equal(0, Count(AllItems.Fishhook));
        Assert.Equal("The fish took your hook.", Text("ErrorDialog/Message"));

        Run(5.5f);
        Do("tap 640 360");
        // With no hooks left the cast only shows a tip.
        Assert.Equal("Not enough hooks.", Text("Tip/Text"));
    }

    [Fact]
    public void BuildingShowsAPreviewPlacesItAfterItsChecksAndCancelGivesItBack()
    {
        NewGame((AllItems.Campfire, 2));
        // The preview follows the ground point the camera looks at, to within 0.3 m.
        LookAt(new Vector3(0, 0, 4.4f));
        Inventory(AllItems.Campfire, "Place");
        var campfire = PlacingItemSystem.Instance.placingItem;
        // Taking the preview already uses one campfire from the inventory.
        Assert.Equal(1, Count(AllItems.Campfire));
        Assert.True(Flat(campfire.transform.position - new Vector3(0, 0, 4.4f)) < 0.3f);
        LookAt(new Vector3(0, 0, 5.5f));
        Assert.True(Flat(campfire.transform.position - new Vector3(0, 0, 5.5f)) < 0.3f);
        Do("click Accept");
        // Accepting saves it, lights it and uses up the count; placing then continues with a new
        // preview for the next unit.
        Assert.Contains(campfire, SaveController.instance.objects);
        Assert.True(campfire.GetComponent<GameFire>().IsFire());
        Assert.Equal(0, Count(AllItems.Campfire));

        // The next unit's preview: by the rock it would stand half on it, so the height check refuses it.
        var next = PlacingItemSystem.Instance.placingItem;
        Assert.NotSame(campfire, next);
        LookAt(new Vector3(0.1f, 0, 1.8f));
        Do("click Accept");
        // A refused placement keeps the same preview and logs the height check's message.
        Assert.Same(next, PlacingItemSystem.Instance.placingItem);
        Assert.Contains("IsHightDifference Too Much", logs);
        // Cancel drops the preview and returns its unit to the inventory, bringing back the game
        // canvas.
        Do("click Cancel");
        Assert.Null(PlacingItemSystem.Instance.placingItem);
        Assert.Equal(1, Count(AllItems.Campfire));
        Assert.True(Find("GameCanvas").activeSelf);
    }

    [Fact]
    public void BuildingRefusesOverlapsAndWallsOffABuildPointAndUnlocksAWorkbench()
    {
        NewGame((AllItems.WoodenFloor, 2), (AllItems.Wall, 1), (AllItems.WorkDesk, 1));
        LookAt(new Vector3(0, 0, -5));
        Inventory(AllItems.WoodenFloor, "Place");
        // The second Accept is on the same spot as the first floor, so the collision check refuses
        // it and only one object is saved.
        Do("click Accept");
        Do("click Accept");
        Assert.Contains("CheckCollisions ", logs);
        Do("click Cancel");
        Assert.Equal(1, Count(AllItems.WoodenFloor));
        Assert.Single(SaveController.instance.objects);

        Inventory(AllItems.Wall, "Place");
        var wall = PlacingItemSystem.Instance.placingItem;
        // A wall away from any wall point is refused with an error dialog.
        Do("click Accept");
        Assert.Equal("You can't place it here.", Text("ErrorDialog/Message"));
        Do("click ErrorDialog/Cancel");
        var point = Find("Foundation/WallPoint").transform;
        LookAt(point.position);
        Do("click Accept");
        // Placed on the point, the wall takes the point's parent and exact position and is
        // registered as a key of the first matrix.
        Assert.Same(point.parent, wall.transform.parent);
        Assert.Equal(point.position, wall.transform.position);
        Assert.Contains(wall.GetComponent<PlaceItem>(), MatrixManager.instance.matrices[0].Keys);
        Assert.Equal(0, Count(AllItems.Wall));
        // The last unit placed ends placing on the game screen.
        Assert.Null(Find("PlacingCanvas"));
        Assert.NotNull(Find("GameCanvas"));

        LookAt(new Vector3(-3, 0, -3));
        Inventory(AllItems.WorkDesk, "Place");
        Do("click Accept");
        // enabledWorkbenches is a bit mask indexed by the Workbench value; placing the desk sets
        // its bit.
        Assert.NotEqual(0, CraftManager.instance.enabledWorkbenches & (1 << (int)Workbench.WorkDesk));

        // The slot keeps the wall: after Exit and Load it stands on its point again.
        var at = wall.transform.position;
        Do("click FastButtons/Exit");
        Do("click Slot0/Load");
        Run(2);
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<PlaceItem>(), p => p.buildingType == BuildingTypes.Wall && p.transform.position == at);
    }

    [Fact]
    public void CampfireLitByATapWarmsThePlayerAndThePotAndBurnsDown()
    {
        NewGame();
        var fire = Find("Campfire").GetComponent<GameFire>();
        var pot = UnityEngine.Object.FindObjectOfType<GameCook.CookingPot>();
        // Close enough to tap the fire; the camera is then aimed just above its base.
        WalkTo(-6, 5.3f);
        LookAt(fire.transform.position + Vector3.up * 0.2f);
        Do("tap 640 360");
        Run(1.5f);
        Assert.True(fire.IsFire());
        Assert.NotNull(Find("Campfire/Flame"));

        // Close by, its life shows; the player warms by 5 a second up to 75 % of the maximum, and the pot heats.
        WalkTo(-6, 7.4f);
        Assert.NotNull(Find("Campfire/LifeIndicator"));
        // 10 below the 75% cap; at 5 a second, 10 s would add 50, but warmth must stop between the
        // cap and 12 above it.
        PlayerStats.instance.warm_Level = PlayerStats.maxWarmLevel * 0.75f - 10;
        float heat = pot.temperature;
        Run(10);
        Assert.InRange(PlayerStats.instance.warm_Level, PlayerStats.maxWarmLevel * 0.75f, PlayerStats.maxWarmLevel * 0.75f + 12);
        // The pot must gain at least 19 degrees in those 10 s.
        Assert.True(pot.temperature >= heat + 19);
        // Carried out of the fire's reach, the pot cools; then it goes back beside it.
        var at = pot.transform.position;
        // Moved 10 m aside, with 1 s to leave the fire's reach before the cooling is measured.
        pot.transform.position = at + Vector3.right * 10;
        Run(1);
        heat = pot.temperature;
        Run(2);
        Assert.True(pot.temperature < heat);
        pot.transform.position = at;

        // Use puts it out and lights it again; it burns its 60 points a second each and is gone.
        Do("click Use");
        Assert.False(fire.IsFire());
        Run(5);
        Do("click Use");
        Assert.True(fire.IsFire());
        // Still burning for the first 30 s and out within the next 30, so it goes out somewhere
        // between 30 and about 60 s after relighting.
        Assert.False(Until(() => !fire.gameObject.activeSelf, 30));
        Assert.True(Until(() => !fire.gameObject.activeSelf, 30));
        // Burnt out, it warms the pot no more.
        heat = pot.temperature;
        Run(2);
        Assert.True(pot.temperature < heat);
    }

    [Fact]
    public void UnderTheSurfaceOxygenRunsOutAndSurfacingDriesTheLens()
    {
        NewGame();
        var lens = Find("Lens").GetComponent<MeshRenderer>();
        // 12 m past the shore line is deep enough to be under water, with the underwater overlay
        // and the swim animation.
        WalkTo(0, Scenes.shore + 12);
        Assert.True(GameWater.isUnderWater);
        Assert.NotNull(Find("Underwater"));
        Assert.True(PlayerAttack.instance.anim.GetBool("Swim"));
        Run(5);
        // After 5 s under water, some oxygen is used but not all of it.
        Assert.InRange(Find("Oxygen/Fill").GetComponent<Image>().fillAmount, 0.5f, 0.9f);

        // Back in the shallows: the overlays are gone, the lens is wet at first and dry within 3
        // s.
        WalkTo(0, Scenes.shore + 6);
        Assert.False(GameWater.isUnderWater);
        Assert.Null(Find("Underwater"));
        Assert.Null(Find("Oxygen"));
        Assert.False(PlayerAttack.instance.anim.GetBool("Swim"));
        Assert.True(lens.enabled);
        Run(3);
        Assert.False(lens.enabled);
        // Turned off and on again while it dries, it still dries.
        WalkTo(0, Scenes.shore + 12);
        WalkTo(0, Scenes.shore + 6);
        // Toggling the lens object off and on midway must not stop it drying.
        lens.gameObject.SetActive(false);
        lens.gameObject.SetActive(true);
        Run(3);
        Assert.False(lens.enabled);

        WalkTo(0, Scenes.shore + 9);
        // After 24 s under water at this depth the game is not yet over, but it is within 2 more
        // seconds.
        Run(24);
        Assert.False(MySingleton.Instance.isGameOver);
        Assert.True(Until(() => MySingleton.Instance.isGameOver, 2));
        Assert.NotNull(Find("GameOver"));
    }

    [Fact]
    public void BoatSeatsThePlayerAndTheJoystickPushesItEveryTwoSeconds()
    {
        NewGame();
        var boat = Find("Boat").transform;
        // Walks to the boat in two legs, first to (0, 4) and then to the boat's x at the shore.
        WalkTo(0, 4);
        WalkTo(boat.position.x, Scenes.shore);
        Do("click Use");
        // Use seats the player: parented to the seat and made kinematic.
        Assert.Same(Find("Boat/Seat").transform, Player.parent);
        Assert.True(Player.GetComponent<Rigidbody>().isKinematic);
        float z = boat.position.z;
        Do("axis Vertical 1");
        Run(5);
        Do("axis Vertical 0");
        Assert.True(boat.position.z > z + 10);
        // 5 s of joystick logs exactly three pushes, matching one push every two seconds, and
        // moves the boat over 10 m ahead.
        Assert.Equal(3, logs.Count(l => l == "Set Translation"));

        // Using again unparents the player, makes him non-kinematic and leaves him above the boat
        // and within 1 m of it horizontally.
        Do("click Use");
        Assert.Null(Player.parent);
        Assert.False(Player.GetComponent<Rigidbody>().isKinematic);
        Assert.True(Player.position.y > boat.position.y + 0.5f);
        Assert.True(Flat(Player.position - boat.position) < 1);
    }

    [Fact]
    public void DoorOpensAndClosesOnUse()
    {
        NewGame();
        var door = Find("Door");
        WalkTo(door.transform.position.x, door.transform.position.z - 0.4f);
        // The first Use closes the door (solid collider, isOpen false); the second opens it
        // (trigger collider, isOpen true).
        Do("click Use");
        Assert.False(door.GetComponent<BoxCollider>().isTrigger);
        Assert.False(door.GetComponent<Animator>().GetBool("isOpen"));
        Do("click Use");
        Assert.True(door.GetComponent<BoxCollider>().isTrigger);
        Assert.True(door.GetComponent<Animator>().GetBool("isOpen"));
    }

    /// <summary>Metres walked with the joystick pushed forward for two seconds.</summary>
    static float Walk()
    {
        var start = Player.position;
        Do("axis Vertical 1");
        Run(2);
        Do("axis Vertical 0");
        // The half second after release lets the player stop before the distance is measured.
        Run(0.5f);
        return Flat(Player.position - start);
    }

    [Fact]
    public void TheJoystickRunsWalksCrouchesAndJumpsAndTheTouchPadPitchesWithinItsLimits()
    {
        NewGame();
        float run = Walk();
        Do("toggle Run off");
        // Walking covers between 65% and 75% of the distance covered running.
        Assert.InRange(Walk() / run, 0.65f, 0.75f);

        Do("toggle Crouch on");
        Run(0.5f);
        // Crouching lowers the camera to 0.8 m above the player and shrinks the capsule to 0.8 m;
        // standing puts the camera back at 1.6 m.
        Assert.Equal(0.8f, Camera.main.transform.position.y - Player.position.y, 2);
        Assert.Equal(0.8f, Player.GetComponent<CapsuleCollider>().height, 2);
        Do("toggle Crouch off");
        Run(0.5f);
        Assert.Equal(1.6f, Camera.main.transform.position.y - Player.position.y, 2);

        Do("button Jump down");
        Do("button Jump up");
        float top = 0;
        // 50 frames of 0.02 s, about 1 s, tracking the highest point; the player lands back at 0
        // within another second.
        for (int i = 0; i < 50; i++) { Run(0.02f); top = Math.Max(top, Player.position.y); }
        Assert.True(top > 1);
        Run(1);
        Assert.Equal(0, Player.position.y, 2);

        Do("axis MouseTouchY -1");
        Run(2);
        // Pitch stops at 60° looking down and at 315° (45° up) looking up, compared to within 1°.
        Assert.Equal(60, Camera.main.transform.eulerAngles.x, 1);
        Do("axis MouseTouchY 1");
        Run(3);
        Do("axis MouseTouchY 0");
        Assert.Equal(315, Camera.main.transform.eulerAngles.x, 1);
    }

    [Fact]
    public void TheFlyCameraAndTheFirstPersonControllersMoveAsTheirCodeSays()
    {
        Play.Setup();
        // A 100 m square with its top at y 0, for the walker to stand on.
        Kit.Obj("Ground", null, new Vector3(0, -0.5f, 0)).AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
        var fly = Kit.Add<FlyCamera>(Kit.Obj("Fly", null, new Vector3(0, 5, 0))).transform;
        var walker = Kit.Obj("FirstPerson", null, new Vector3(0, 1, 0));
        walker.AddComponent<CharacterController>();
        var camera = Kit.Obj("Camera", walker, new Vector3(0, 0.8f, 0));
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        var land = new AudioClip();
        // Kit.Add takes field name and value pairs; two footstep clips and a separate land clip
        // let the landing sound be told apart.
        var first = Kit.Add<ModifyFirstPersonController>(walker, "walkSpeed", 5f, "jumpSpeed", 5f, "stickToGroundForce", 1f,
            "_gravityMultiplier", 2f, "_stepInterval", 1f, "_footstepSounds", new[] { new AudioClip(), new AudioClip() }, "_landSound", land);
        // The fly camera moves a metre a frame (thirty with Jump held); the walker walks at walkSpeed.
        Do("axis Vertical 1");
        Run(1);
        Assert.Equal(55, fly.position.z, 0);
        Assert.Equal(5, walker.transform.position.z, 0);
        Do("button Jump down");
        Do("axis Vertical 0");
        Assert.Equal(55 + 30 * 5, fly.position.z, 0);
        // The jump is started directly, and 0.2 s later the walker is more than 0.5 m above its
        // start.
        first.jump();
        Run(0.2f);
        Assert.True(walker.transform.position.y > 1.5f);
        // Pitch stays within the limits: the fly camera's down to 60, the walker's camera up to 45.
        Do("axis MouseTouchY 100");
        Do("axis MouseTouchY -100");
        Run(1);
        Assert.Equal(60, fly.eulerAngles.x, 1);
        Do("axis MouseTouchY 1");
        Run(1);
        Assert.Equal(315, camera.transform.localEulerAngles.x, 1);
        Assert.Same(land, walker.GetComponent<AudioSource>().clip);   // landed after the jump

        // A fresh setup for the player controller; axes and buttons are reset after it, since
        // input state is kept across setups.
        Play.Setup();
        Do("axis MouseTouchY 0");
        Do("button Jump up");
        Kit.Obj("Ground", null, new Vector3(0, -0.5f, 0)).AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
        var player = Kit.Obj("Player");
        player.AddComponent<CharacterController>().center = new Vector3(0, 1, 0);
        Kit.Obj("Camera", player, new Vector3(0, 1.6f, 0)).AddComponent<Camera>().tag = "MainCamera";
        player.AddComponent<Rigidbody>().isKinematic = true;
        // Built with a walk speed of 3 and no animator at first; one second forward covers 3 m.
        var controller = Kit.Add<PlayerController>(player, "m_Animator", player.AddComponent<Animator>(), "AnimatorUsed", false, "walkSpeed", 3f,
            "jumpSpeed", 5f, "_gravityMultiplier", 1f);
        Do("axis Vertical 1");
        Run(1);
        Do("axis Vertical 0");
        Assert.Equal(3, player.transform.position.z, 0);
        // Jumps, without and with the animator: a turn held at take-off stops in the air, and gravity per second
        // lifts the player as high at any frame rate.
        foreach (bool animator in new[] { false, true })
        {
            controller.AnimatorUsed = animator;
            Run(0.5f);
            Do("axis MouseTouchX 1");
            Do("button Jump down");
            Do("axis MouseTouchX 0");
            Do("button Jump up");
            float yaw = player.transform.eulerAngles.y, top = 0;
            for (int i = 0; i < 100; i++) { Run(0.02f); top = Math.Max(top, player.transform.position.y); }
            Assert.Equal(yaw, player.transform.eulerAngles.y, 1);
            Assert.InRange(top, 1, 2);
        }
    }

    [Fact]
    public void CreaturesIdleWhenTheTargetIsLostAndOnlyChaseWhenTheyCannotAttack()
    {
        // GetState is checked directly, with no scene: from attack, the first argument set with a
        // last argument of -1 gives idle, and the first argument clear with a last argument of 1
        // gives run.
        Assert.Equal(State.idle, AIPart.GetState(State.attack, true, 1.5f, -1));
        Assert.Equal(State.run, AIPart.GetState(State.attack, false, 1.5f, 1));
    }
}
