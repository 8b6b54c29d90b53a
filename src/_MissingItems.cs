// Temporary: missing item/world types (signatures), to be written out into their own files.
// Verification stubs for the missing PROJECT types (shapes inferred from call sites).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace GameItems
{
    public class ContextMenu : MonoBehaviour
    {
        public static ContextMenu Instance { get { return null; } }
        public static event Action<int> onChooseItem;
        public void Disable() { }
        public void SetActive(Transform slot, ItemTypes[] itemTypes, int id) { }
    }
    public enum AllItems { Plant, AgavePack, AgavePlant, Apple_OLD, ArtifactSchematics, Axe, AxePack, Banana, Barn, Bench, BerryPack, BigGrapePack, Bow, BowPack, Bucket, Campfire, Campfire_Off, Carrot, CarrotGunPack, CarrotPack, CarrotPlant, ChickenCoop, Cocktail, Crate, CrateLayout, Door, FarmHouse, Fence, Fertilizer, Fishhook, FishingRod, Fishingrod2, FlowerChacos, FlowerCrown, FlowerPants, FlowerShoes, FlowersPlant, FreshWater, Fried_Egg_OLD, Fried_Fish_OLD, Fried_Meat_OLD, Gate, GoldAgave, GoldAgavePlant, GoldApple, GoldCarrotPack, GoldFish, GrapePack, GrapePlant, Greenhouse, GyroStone, HayStack, Juice, LandingHatch, LavaMelonPack, LavaMelonPlant, LemonPack, LemonPlant, Mailbox, MakeshiftWoodenArrows, MangoPack, MaracuyaPack, Meat, MiningHammerPack, MirandaPack, MirandaPlant, Mushroom_OLD, MusketeerCape, MusketeerChacos, MusketeerHat, MusketeerPants, PaprikaPack, PaprikaPlant, PickaxePack, PirateHat, PitchforkPack, Planks, PlanksStairs, Pond, PrimalStick, QuizTrailer, RawAgave, Raw_Fish_OLD, Raw_Meat_OLD, RoastedMeat, Roof, Rum, Scarecrow, SharpStone, Silo, SleepingBag, SpiderFruitPack, SpiderFruitPlant, Stable, Stairs, StandardHands, StandardHandsPack, StarFruitPack, StarFruitPlant, StickPack, Stone, SugarPack, SugarRootPlant, SunCarrotPack, SunCarrotPlant, SunFlowerPack, SunFlowerPlant, TShirt, TeleportCube, Tent, TestConstructuction, TestCraft, Torch, TorchPack, TorchPlant, Torch_On, Torches, Tractor, Tree, Troll, TrollHead, Wall, Water, Watermelon, WatermelonPack, WatermelonPlant, Well, WhiteFlower, WhiteFlowerPack, WhiteFlower_OLD, Windmill, Wood, WoodFloat, WoodPlanks, WoodenAxe, WoodenBridge, WoodenFloor, WoodenPickaxe, WoodenSpear, WorkDesk }
    public enum ItemTypes { Weapon, Consumable, Craft, Constructions, Armour }
    public enum DamageType { Null, All, Tree, Rock, Animal }
    public enum WeaponType { Null, Melee, Bow, Spear, Torch, Fishing }
    public enum EquipHand { Left, Right }
    public enum EquipReference { Weapon, Head, Chest, Legs, Shoes, Hands }
    public enum Workbench { Null = 0 }
    public enum CombinedPoints { }
    public enum BuildingTypes { }
    public enum IconPath { PickUpIcon, FireIcon, BoatIcon }
    public interface Interactable
    {
        bool canInteract { get; }
        GameObject icon { get; set; }
        string path { get; }
        float interactTime { get; }
        void SpawnIcon();
        void DespawnIcon();
        void Use();
    }
    public interface PlaceAble { void Place(); }
}
namespace GameCook
{
    public class CookingPot : MonoBehaviour
    {
        public static event Action<CookingPot> onCookingTriggerEnter;
        public static event Action<CookingPot> onCookingTriggerExit;
        public static void OnCookingTriggerEnter(CookingPot pot) { }
        public float temperature;
        public float GetTemperatureFill() { return 0; }
    }
}
namespace AI { public enum State { idle, patrol, run, attack, death } }
public class EnvironmentObject : MonoBehaviour
{
    public GameItems.DamageType objectType;
    public bool isHitAble = true;
    public int health;
    public int maxHealth;
    public virtual void OnEnable() { }
    public float GetHpPersents() { return 0; }
    public virtual void GetDamage(int damage) { }
    public virtual void GetDamage(int damage, GameItems.DamageType damageType, Transform sender) { }
    public virtual void GetDamage(int damage, GameItems.DamageType damageType, Transform sender, Vector3 hitPoint) { }
    public virtual bool Destroy() { return false; }
}
public abstract class BaseSlot : MonoBehaviour
{
    public bool isEmpty;
    public Text countText;
    public Image image;
    public List<GameItems.ItemData> items;
    public virtual void InitializeSlot(int id, int count) { }
    public virtual void InitializeSlot(string name, int count) { }
    public void SetActiveCountText(bool state) { }
    public void SetEmpty(bool state) { }
    public abstract void SetActive();
    protected void ChangeActive(ref BaseSlot last) { }
}
public class CraftSlot : BaseSlot { public override void SetActive() { } }
public class LoggingSlot : BaseSlot { public override void SetActive() { } }
public class SimpleGameFire : MonoBehaviour { public void SetFire(bool state) { } public bool IsFire() { return false; } }
public class CreepController : EnvironmentObject { }
public class CreepSpawnSpot : MonoBehaviour { }
public class MatrixManager : MonoBehaviour { public static MatrixManager instance; public void NewElement(GameItems.PlaceItem root, GameItems.PlaceItem element, int matrixId, Vector2 delta) { } }
public interface IEffect2DArgs { string Name { get; } }
public enum Effect2DType { MoveIcon, PickupProgress }
public interface IWarmable { void Warm(bool state); }
public interface IEnviromentObject { }
public class InventoryDB_Record
{
    public int id { get; set; }
    public string name { get; set; }
    public int count { get; set; }
    public int durability { get; set; }
    public bool pickuped { get; set; }
    public string GetName() { return name; }
}
public class ItemDataDB
{
    public int id { get; set; }
    public string _typeItem { get; set; }
    public int hand { get; set; }
    public int itemType { get; set; }
    public int damageType { get; set; }
    public int attackType { get; set; }
    public int eatScores { get; set; }
    public int healthScores { get; set; }
    public int damageScores { get; set; }
    public int waterScores { get; set; }
    public float craftTime { get; set; }
    public int equip { get; set; }
    public int stackCount { get; set; }
}
