/*
 * Keeps a fixed, in-memory table of item stats keyed by AllItems, and wraps a SQLite connection to
 * the player's inventory database. The constructor first makes sure the database file exists in
 * persistent storage, copying it out of the application package if it is missing. It then opens a
 * connection at that path, with the ID appended. Inventory rows are fetched with GetRecord and
 * changed through AddItem, RemoveItem and SetDurability, each of which writes the whole row back
 * with InsertOrReplace. CreatDatabase rebuilds the inventory table from nothing, and the static
 * GetItemData lookups read only the in-memory table, never the database.
 */
using UnityEngine;
using SQLite4Unity3d;
using System.Linq;
using System.Collections.Generic;
using GameItems;

/// <summary>
/// Each instance owns one open connection, which stays open until Close is called; the static item
/// table is shared by all instances and needs none.
/// </summary>
public class DataService {
    /// <summary>
    /// Public and shared with callers, so anything that closes or replaces it affects every method
    /// below, all of which assume it is open.
    /// </summary>
    public SQLiteConnection _connection;
    /// <summary>
    /// Static stat table, built once when the type is first used; a collection initializer calls
    /// Add for each entry, so a repeated key would throw during type initialization. Fields an
    /// entry does not set keep ItemData's own defaults; for example, Bow sets no damageScores.
    /// Values such as (int)(PlayerStats.maxWater / 3) are computed only at that moment, and the
    /// cast drops any fraction, so a later change to maxWater is not reflected here. GetItemData
    /// returns these same instances, so editing a returned ItemData changes it for every caller.
    /// </summary>
    public static Dictionary<AllItems, ItemData> bet = new Dictionary<AllItems, ItemData>(){
	    //WEAPONS
	    {AllItems.WoodenAxe, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Weapon},hand = EquipHand.Right, craftTime = 10f, equip = EquipReference.Weapon, damageScores = 12, attackRange = 2, damageType = DamageType.Tree, attackType = WeaponType.Melee }},
	    {AllItems.Bow, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Weapon},hand = EquipHand.Left, craftTime = 10f, attackRange = 20, equip = EquipReference.Weapon, damageType = DamageType.Animal, attackType = WeaponType.Bow }},
	    {AllItems.WoodenPickaxe, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Weapon},hand = EquipHand.Right, craftTime = 10f, equip = EquipReference.Weapon, damageScores = 9, attackRange = 2, damageType = DamageType.Rock, attackType = WeaponType.Melee }},
	    {AllItems.WoodenSpear, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Weapon},hand = EquipHand.Right, craftTime = 10f, equip = EquipReference.Weapon, damageScores = 17, attackRange = 3, damageType = DamageType.Animal, attackType = WeaponType.Spear }},
	    {AllItems.Torch, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Weapon},hand = EquipHand.Left, craftTime = 10f, equip = EquipReference.Weapon, damageType = DamageType.Null, attackType = WeaponType.Torch }},
	    {AllItems.FishingRod, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Weapon},hand = EquipHand.Right, craftTime = 10f, attackRange = 5,equip = EquipReference.Weapon, damageType = DamageType.Null, attackType = WeaponType.Fishing }},
	    {AllItems.StandardHands, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Weapon},hand = EquipHand.Right, craftTime = 10f, equip = EquipReference.Weapon, damageType = DamageType.Null, attackType = WeaponType.Null }},
	    //FOOD
	    {AllItems.Mushroom_OLD, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Consumable}, eatScores = 70, waterScores = 20}},
	    {AllItems.Apple_OLD, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Consumable}, eatScores = 250, waterScores = -20}},
	    {AllItems.Raw_Meat_OLD, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Consumable}, eatScores = 100, waterScores = 50}},
	    {AllItems.Raw_Fish_OLD, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Consumable}, eatScores = 100, healthScores = 30}},
	    {AllItems.Fried_Meat_OLD, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Consumable}, eatScores = 100, healthScores = 30}},
	    {AllItems.Fried_Fish_OLD, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Consumable}, eatScores = 300, healthScores = 70, waterScores = -50}},
	    {AllItems.Fried_Egg_OLD, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Consumable}, craftTime = 30, eatScores = 600, healthScores = 150, waterScores = -100 }},
	    {AllItems.WhiteFlower, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Consumable}, craftTime = 15, eatScores = 20, healthScores = 30 }},
	    {AllItems.Cocktail, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Consumable}, craftTime = 15, eatScores = 20, waterScores = -200 }},
	    {AllItems.GoldApple, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Consumable}, eatScores = 200, healthScores = 100, waterScores = -100 }},
	    {AllItems.GoldFish, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Consumable}, craftTime = 30, eatScores = 250, healthScores = 150, waterScores = -50 }},
	    {AllItems.RawAgave, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Consumable}, craftTime = 15, eatScores = 30, healthScores = 50, waterScores = (int)(PlayerStats.maxWater / 3) }},
	    {AllItems.Watermelon, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Consumable}, eatScores = 10, healthScores = 10 }},
	    {AllItems.Juice, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Consumable}, craftTime = 20, waterScores = (int)(PlayerStats.maxWater / 3) }},
	    {AllItems.Rum, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Consumable} }},
	    {AllItems.WhiteFlower_OLD, new ItemData() },
	    {AllItems.SunFlowerPack, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft}, craftTime = 5 }},
	    {AllItems.StarFruitPack, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft}, craftTime = 5 }},
	    {AllItems.SugarPack, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft}, craftTime = 5 }},
	    {AllItems.AgavePack, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft}, craftTime = 5 }},
	    {AllItems.MirandaPack, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft}, craftTime = 5 }},
	    {AllItems.GrapePack, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft}, craftTime = 5 }},
	    {AllItems.LemonPack, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft}, craftTime = 5 }},
	    {AllItems.WatermelonPack, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft}, craftTime = 5 }},
	    {AllItems.SpiderFruitPack, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft}, craftTime = 5 }},
	    {AllItems.LavaMelonPack, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft}, craftTime = 5 }},
	    {AllItems.GoldAgave, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft}, craftTime = 5 }},
	    {AllItems.WhiteFlowerPack, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft}, craftTime = 5 }},
	    {AllItems.Carrot, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft}, craftTime = 5 }},
	    {AllItems.SunCarrotPack, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft}, craftTime = 5 }},
	    {AllItems.MaracuyaPack, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft}, craftTime = 5 }},
	    {AllItems.TorchPack, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft}, craftTime = 5 }},
	    {AllItems.BerryPack, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft}, craftTime = 5 }},
	    {AllItems.StandardHandsPack, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Weapon,ItemTypes.Craft}, craftTime = 5, attackType = WeaponType.Melee, damageScores = 1, attackRange = 1 }},
	    {AllItems.PlanksStairs, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},
	    {AllItems.Campfire, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},
	    {AllItems.Torches, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},
	    {AllItems.Wall, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},
	    {AllItems.Roof, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},
	    {AllItems.Bench, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},
	    {AllItems.Crate, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},
	    {AllItems.CrateLayout, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},
	    {AllItems.LandingHatch, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},
	    {AllItems.Door, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},
	    {AllItems.ArtifactSchematics, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},
	    {AllItems.SleepingBag, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},
	    {AllItems.WorkDesk, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},
	    {AllItems.Stairs, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},
	    {AllItems.WoodPlanks, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},
	    {AllItems.GyroStone, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},
	    {AllItems.TrollHead, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},
        {AllItems.QuizTrailer, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},

	    {AllItems.FlowerCrown, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Armour}, craftTime = 10, equip = EquipReference.Head }},
	    {AllItems.MusketeerHat, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Armour}, craftTime = 15, equip = EquipReference.Head }},
        {AllItems.PirateHat, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Armour}, craftTime = 20, equip = EquipReference.Head }},
        {AllItems.FlowerPants, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Armour}, craftTime = 10, equip = EquipReference.Legs }},
        {AllItems.MusketeerPants, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Armour}, craftTime = 15, equip = EquipReference.Legs }},
        {AllItems.TShirt, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Armour}, craftTime = 15, equip = EquipReference.Chest }},
        {AllItems.MusketeerCape, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Armour}, craftTime = 20, equip = EquipReference.Chest }},
        {AllItems.FlowerShoes, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Armour}, craftTime = 15, equip = EquipReference.Shoes }},
        {AllItems.FlowerChacos, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Armour}, craftTime = 15, equip = EquipReference.Hands }},
        {AllItems.MusketeerChacos, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Armour}, craftTime = 15, equip = EquipReference.Hands }},

	    {AllItems.WoodenFloor, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},
	    {AllItems.WoodenBridge, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},

	    {AllItems.BigGrapePack, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Weapon},hand = EquipHand.Right, craftTime = 10f, equip = EquipReference.Weapon, damageScores = 5, attackRange = 1, damageType = DamageType.Animal, attackType = WeaponType.Melee }},
	    {AllItems.PaprikaPack, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Weapon},hand = EquipHand.Right, craftTime = 10f, equip = EquipReference.Weapon, damageScores = 15, attackRange = 2, damageType = DamageType.Animal, attackType = WeaponType.Melee }},
	    {AllItems.CarrotPack, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Weapon},hand = EquipHand.Right, craftTime = 10f, equip = EquipReference.Weapon, damageScores = 11, attackRange = 2, damageType = DamageType.Animal, attackType = WeaponType.Melee }},
	    {AllItems.GoldCarrotPack, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Weapon},hand = EquipHand.Right, craftTime = 10f, equip = EquipReference.Weapon, damageScores = 25, attackRange = 2, damageType = DamageType.Animal, attackType = WeaponType.Melee }},
	    {AllItems.MangoPack, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Weapon},hand = EquipHand.Right, craftTime = 10f, equip = EquipReference.Weapon, damageScores = 19, attackRange = 2, damageType = DamageType.Animal, attackType = WeaponType.Melee }},

	    {AllItems.TeleportCube, new ItemData() },

	    {AllItems.Fishingrod2, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Weapon},hand = EquipHand.Right, craftTime = 10f, attackRange = 5,equip = EquipReference.Weapon, damageType = DamageType.Null, attackType = WeaponType.Fishing }},

	    {AllItems.MiningHammerPack, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Weapon},hand = EquipHand.Right, craftTime = 15f, equip = EquipReference.Weapon, damageScores = 7, attackRange = 1, damageType = DamageType.Animal, attackType = WeaponType.Melee }},
	    {AllItems.AxePack, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Weapon},hand = EquipHand.Right, craftTime = 15f, equip = EquipReference.Weapon, damageScores = 16, attackRange = 2, damageType = DamageType.Tree, attackType = WeaponType.Melee }},
	    {AllItems.PickaxePack, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Weapon},hand = EquipHand.Right, craftTime = 15f, equip = EquipReference.Weapon, damageScores = 12, attackRange = 2, damageType = DamageType.Rock, attackType = WeaponType.Melee }},
	    {AllItems.CarrotGunPack, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Weapon},hand = EquipHand.Right, craftTime = 15f, equip = EquipReference.Weapon, damageScores = 15, attackRange = 2, damageType = DamageType.Animal, attackType = WeaponType.Melee }},
	    {AllItems.StickPack, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Weapon},hand = EquipHand.Right, craftTime = 15f, equip = EquipReference.Weapon, damageScores = 22, attackRange = 2, damageType = DamageType.Animal, attackType = WeaponType.Melee }},
	    {AllItems.PitchforkPack, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Weapon},hand = EquipHand.Right, craftTime = 15f, equip = EquipReference.Weapon, damageScores = 24, attackRange = 3, damageType = DamageType.Animal, attackType = WeaponType.Melee }},
	    {AllItems.BowPack, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Weapon},hand = EquipHand.Left, craftTime = 15f, attackRange = 20, equip = EquipReference.Weapon, damageType = DamageType.Animal, attackType = WeaponType.Bow }},

	    {AllItems.TestCraft, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft}, craftTime = 15 }},
	    {AllItems.TestConstructuction, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},
	    {AllItems.HayStack, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},
	    {AllItems.Planks,  new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft}, craftTime = 15 }},//Plank
	    {AllItems.Troll, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},
	    {AllItems.Silo, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},
	    {AllItems.Barn, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},
	    {AllItems.FarmHouse, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},
	    {AllItems.Fence, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},
        {AllItems.CarrotPlant, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft}, craftTime = 15 }},
        {AllItems.SunCarrotPlant, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft}, craftTime = 15 }},
        {AllItems.PaprikaPlant, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft}, craftTime = 15 }},
	    {AllItems.Campfire_Off,  new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},//Campfire
	    {AllItems.WoodFloat,  new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},//Raft
	    {AllItems.Windmill, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},
	    {AllItems.Well, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},
	    {AllItems.Scarecrow, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},
	    {AllItems.Greenhouse, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},
        {AllItems.TorchPlant, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft}, craftTime = 15 }},
	    {AllItems.SunFlowerPlant, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft}, craftTime = 15 }},
        {AllItems.StarFruitPlant, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft}, craftTime = 15 }},
        {AllItems.SugarRootPlant, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft}, craftTime = 15 }},
        {AllItems.AgavePlant, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft}, craftTime = 15 }},
        {AllItems.MirandaPlant, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft}, craftTime = 15 }},
        {AllItems.GrapePlant, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft}, craftTime = 15 }},
        {AllItems.LemonPlant, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft}, craftTime = 15 }},
        {AllItems.WatermelonPlant, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft}, craftTime = 15 }},
        {AllItems.SpiderFruitPlant, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft}, craftTime = 15 }},
        {AllItems.LavaMelonPlant, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft}, craftTime = 15 }},
        {AllItems.GoldAgavePlant, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft}, craftTime = 15 }},
        {AllItems.FlowersPlant, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft}, craftTime = 15 }},
	    {AllItems.Fertilizer,  new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft}, craftTime = 15 }},
	    {AllItems.Stable, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},
	    {AllItems.ChickenCoop, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},
	    {AllItems.Pond, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},
	    {AllItems.Gate, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},
	    {AllItems.Mailbox, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},
	    {AllItems.Tractor, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},
	    {AllItems.Torch_On,  new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 1}},
	    //BASIC ITEMS
	    {AllItems.SharpStone, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Weapon,ItemTypes.Craft},hand = EquipHand.Right, craftTime = 5f, equip = EquipReference.Weapon, damageScores = 5, attackRange = 1, damageType = DamageType.Tree, attackType = WeaponType.Melee }},
	    {AllItems.Axe, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Weapon,ItemTypes.Craft},hand = EquipHand.Right, craftTime = 10f, equip = EquipReference.Weapon, damageScores = 12, attackRange = 2, damageType = DamageType.Tree, attackType = WeaponType.Melee }},
	    {AllItems.PrimalStick, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Weapon,ItemTypes.Craft},hand = EquipHand.Right, craftTime = 5f, equip = EquipReference.Weapon, damageScores = 8, attackRange = 2, damageType = DamageType.Animal, attackType = WeaponType.Melee }},
	    {AllItems.Bucket, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Weapon},hand = EquipHand.Right, equip = EquipReference.Weapon, damageType = DamageType.Null, attackType = WeaponType.Null }},
	    {AllItems.Fishhook, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft}, craftTime = 5 }},
	    {AllItems.MakeshiftWoodenArrows, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft}, craftTime = 5, damageScores = 10 }},
	    {AllItems.Stone, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft} }},
	    {AllItems.Wood, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft} }},
	    {AllItems.Tree, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft} }},
	    {AllItems.Water, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Craft} }},
	    {AllItems.Banana, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Consumable}, eatScores = 100, waterScores = 20 }},
	    {AllItems.Meat, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Consumable}, eatScores = 50 }},
	    {AllItems.RoastedMeat, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Consumable}, craftTime = 15, eatScores = 300, healthScores = 30 }},
	    {AllItems.FreshWater, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Consumable}, craftTime = 10, waterScores = (int)(PlayerStats.maxWater / 3) }},
	    {AllItems.Tent, new ItemData() {itemType = new ItemTypes[]{ItemTypes.Constructions}, craftTime = 15 }},
    };

    /// <summary>
    /// Holds the persistent-storage path without the ID suffix the constructor adds, so it names
    /// the shipped database copy rather than the file actually opened when an ID is given.
    /// </summary>
    public string dbPath{get;private set;}

    /// <summary>
    /// Returns the full path of DatabaseName under persistent storage, first copying the file there
    /// from the application package when it is absent. The check is on existence only, so a copy
    /// that is already present is never overwritten.
    /// </summary>
    public static string SetDataBasePath(string DatabaseName)
    {
        // For example, a DatabaseName of "inv.db" gives persistentDataPath + "/inv.db".
        string filepath = string.Format("{0}/{1}", Application.persistentDataPath,DatabaseName);
        if (!System.IO.File.Exists(filepath))
        {
            Debug.Log("Database not in Persistent path");
            WWW loadDB = new WWW("jar:file://" + Application.dataPath + "!/assets/" + DatabaseName);
            // Spins until the load finishes, blocking the calling thread for the whole read;
            // nothing below may run before the bytes are complete.
            while (!loadDB.isDone) { }

            // Writes whatever bytes the load produced to the persistent path, creating the file
            // that later calls will open.
            System.IO.File.WriteAllBytes(filepath, loadDB.bytes);
            Debug.Log("Database written");
        }
        return filepath;
    }

    /// <summary>
    /// ID is appended directly to the path with no separator, so "…/inv.db" with ID "2" opens
    /// "…/inv.db2". SetDataBasePath only guarantees the unsuffixed file exists; the suffixed one is
    /// a separate database.
    /// </summary>
    public DataService(string DatabaseName, string ID){
        dbPath = SetDataBasePath(DatabaseName);
        // ReadWrite together with Create opens the file if it exists and otherwise creates an
        // empty database, so a fresh ID starts with no tables until CreatDatabase runs.
        _connection = new SQLiteConnection(dbPath+ID, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create, false);
        Debug.Log("Final PATH: " + dbPath + ID);
    }

    /// <summary>
    /// Opens the shipped database itself, with no ID.
    /// </summary>
    public DataService(string DatabaseName) : this(DatabaseName, "") { }


    /// <summary>
    /// Ends the connection held in _connection; later calls through this instance would use a
    /// closed connection.
    /// </summary>
    public void Close () {
        _connection.Close ();
    }
    /// <summary>
    /// Reads the inventory row for id, changes only durability, and writes the full row back, so
    /// every other column keeps the value it had at the read.
    /// </summary>
    public void SetDurability(int id, int value)
    {
        var record = GetRecord(id);
        record.durability = value;
        // InsertOrReplace replaces the row with the same primary key instead of adding a second
        // one.
        _connection.InsertOrReplace(record);
    }
    /// <summary>
    /// Returns the names of all tables, sorted by name, including temporary ones from
    /// sqlite_temp_master.
    /// </summary>
    public List<string> GetAllTableNames() {
        // Only the name column is selected, so each mapped InventoryDB_Record has name filled and
        // every other field left at its default.
        List<InventoryDB_Record> table = _connection.Query<InventoryDB_Record> ("SELECT name FROM (SELECT * FROM sqlite_master UNION ALL   SELECT * FROM sqlite_temp_master) WHERE type = 'table' ORDER BY name");
        return table.Select(ir => ir.name).ToList();
    }
    /// <summary>
    /// Wipes and refills the inventory table, so every stored count, durability and pickuped flag
    /// is lost.
    /// </summary>
    public void CreatDatabase(){
        _connection.DropTable<InventoryDB_Record>();
        _connection.CreateTable<InventoryDB_Record>();

        // The starting count for every row: 0 normally, or 99 when MySingleton.isCreative is set.
        var addcount = 0;
        if (MySingleton.isCreative)
        {
            addcount = 99;
        }

        List<InventoryDB_Record> ir = new List<InventoryDB_Record>();
        // Runs for i = 1 through 123, giving 123 rows with ids 1 to 123.
        for (int i = 1; i < 124; i++)
        {
            // The cast does not check that i names an AllItems member; for a value with no member,
            // ToString gives the digits, e.g. "123".
            AllItems Type = (AllItems)i;
            ir.Add(new InventoryDB_Record
            {
                id = (int)Type,
                name = Type.ToString(),
                count = addcount
            });
        }

        // Adds all 123 rows in a single call, once the list is complete.
        _connection.InsertAll (ir.ToArray());
    }
    /// <summary>
    /// Drops and recreates the table mapped to T, leaving it empty.
    /// </summary>
    public void CreatDatabase<T>() {
        _connection.DropTable<T> ();
        _connection.CreateTable<T>();
    }
    public void Insert<T>(T item){
        _connection.Insert (item);
    }
    public void GetTable() {
        _connection.Table<ItemDataDB>();
    }
    /// <summary>
    /// Deletes the row that matches item's primary key.
    /// </summary>
    public void Delete<T>(T item){
        _connection.Delete (item);
    }

	/// <summary>
	/// Returns the shared ItemData stored for key in bet, or null if key has no entry. This works
	/// without an instance or a database.
	/// </summary>
	public static ItemData GetItemData(AllItems key) {

		// Walks every entry in turn instead of using a keyed lookup; since keys are unique, the
		// first match is the only one.
		foreach (var item in bet) {
			if (item.Key == key) {
				return item.Value;
			}
		}
		// A missing key is logged as an error and then reported to the caller as null, so callers
		// must handle a null result.
		Debug.LogError ("[bet] Dont contains: " + key.ToString ());
		return null;
    }

	/// <summary>
	/// Casts id to AllItems without checking it; an id with no entry in bet takes the null-and-log
	/// path above.
	/// </summary>
	public static ItemData GetItemData(int id)
	{
		return GetItemData((AllItems)id);
    }

    /// <summary>
    /// Returns every ItemDataDB row whose id equals ID, or an empty list if none match.
    /// </summary>
    public List<ItemDataDB> GetItemDatas(int ID) {
        return _connection.Table<ItemDataDB>().Where(record => record.id == ID).ToList();
    }

    /// <summary>
    /// Adds count to the stored count of item id, marks it as picked up, saves the row, and raises
    /// OnItemAdded. RemoveItem passes a negative count through here, so these steps and the event
    /// also run for removals.
    /// </summary>
    public void AddItem(int id, int count)
    {
        // In creative mode any zero or negative count returns here without a warning, so
        // RemoveItem changes nothing while creative mode is on.
        if (count <= 0 && MySingleton.isCreative)
        {
            return;
        }
        // Outside creative mode, zero is the only count rejected; negative counts go on and lower
        // the stored count.
        if (count == 0)
        {
            Debug.LogWarning("DTS: Try to add ZERO");
            return;
        }

        var record = GetRecord(id);
        // For example, a stored count of 4 with count = -3 gives 1, and with count = 5 gives 9.
        record.count += count;
        // SetDescriptionm is called only the first time a row is changed here, before pickuped
        // becomes true; later calls skip it.
        if (!record.pickuped)
        {
            ItemDescription.SetDescriptionm(record.id);
        }
        record.pickuped = true;
        // The whole row is written back at once, so the count and pickuped change are saved
        // together.
        _connection.InsertOrReplace(record);
        // Fires only after the row has been saved, so listeners that read the database see the new
        // count.
        GameEvents.EventManager.Instance.OnItemAdded(id);
    }

    /// <summary>
    /// Turns a removal into AddItem with the negated count; for example, RemoveItem(7, 3) calls
    /// AddItem(7, -3), and RemoveItem(7, 0) produces the zero-count warning.
    /// </summary>
    public void RemoveItem(int id,int count)
    {
        AddItem(id,-count);
    }

    /// <summary>
    /// Returns the first inventory row whose id equals ID, or null when no row matches.
    /// </summary>
    public InventoryDB_Record GetRecord(int ID)
    {
        return _connection.Table<InventoryDB_Record>().FirstOrDefault(record => record.id == ID);
    }

    /// <summary>
    /// Reads every row of the named table, mapped onto InventoryDB_Record whatever that table's
    /// real columns are; columns that don't match stay at their defaults.
    /// </summary>
    public List<InventoryDB_Record> GetTableData(string tableName)
    {
        // The name is wrapped in double quotes, with each quote inside it doubled, so it is read
        // as a single identifier; for example, a"b becomes "a""b". A null name becomes an empty
        // quoted name.
        return _connection.Query<InventoryDB_Record>("Select * From \"" + (tableName ?? string.Empty).Replace("\"", "\"\"") + "\"");
    }

    /// <summary>
    /// Uses the enum member's name as the table name; for example, AllItems.Wood reads the table
    /// "Wood".
    /// </summary>
    public List<InventoryDB_Record> GetTableData(AllItems items)
    {
        return GetTableData(items.ToString());
    }

}
