namespace GameItems
{
    /// <summary>
    /// What an item is good for. 0 is no type: as a slot filter it lets every item through.
    /// </summary>
    public enum ItemTypes { None, Weapon, Consumable, Craft, Constructions, Armour }

    public enum DamageType { Null, All, Tree, Rock, Animal }

    public enum WeaponType { Null, Melee, Bow, Spear, Torch, Fishing }

    public enum EquipHand { Left, Right }

    public enum EquipReference { Weapon, Head, Chest, Legs, Shoes, Hands }

    /// <summary>
    /// Workbenches by their prefab names; each value is one bit of CraftManager.enabledWorkbenches and
    /// CraftRecord.workbench. Null is the bare hands, always there.
    /// </summary>
    public enum Workbench { Null = 0, WorkDesk, Bench }

    /// <summary>
    /// Kinds of build point: a PlaceItem's placingID names one, and an item snaps onto the points its
    /// combineBuildName lists.
    /// </summary>
    public enum CombinedPoints { Null, Floor, Wall, Roof, Stairs, Door }

    /// <summary>
    /// Items of the same building type may not stand on one another.
    /// </summary>
    public enum BuildingTypes { Object, Floor, Wall, Roof }

    /// <summary>
    /// Names of the icon prefabs in Resources that interactables show.
    /// </summary>
    public enum IconPath { PickUpIcon, FireIcon, BoatIcon }
}
