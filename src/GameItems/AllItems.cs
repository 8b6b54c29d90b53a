namespace GameItems
{
    /// <summary>
    /// Every item by id. Names are data keys: prefabs "Items/<name>", sprites, recipe tables, inventory rows,
    /// balance drops and "Item.<name>" texts. 1 to 123 are the inventory items (DataService.CreatDatabase makes
    /// one row each), in DataService.bet's order with the items bet lacks inserted; 11 is the fish a catch
    /// gives, 16 the hook fishing loses and 22 the arrows crafted ten at a time. Old, test and state-variant
    /// entries have no inventory row: -10 to -1 still turn back from their names (DB_Core.NameToId), 124 and
    /// up do not.
    /// </summary>
    public enum AllItems
    {
        Mushroom_OLD = -10, Apple_OLD, Raw_Meat_OLD, Fried_Meat_OLD, Fried_Egg_OLD, WhiteFlower_OLD,
        TeleportCube, Campfire_Off, Torch_On, ArtifactSchematics,
        Plant = 0,
        WoodenAxe = 1, Bow, WoodenPickaxe, WoodenSpear, Torch, FishingRod, StandardHands, Meat,
        RoastedMeat, Banana, Raw_Fish_OLD = 11, Water, Fried_Fish_OLD, FreshWater, WhiteFlower,
        Fishhook = 16, Cocktail, GoldApple, GoldFish, RawAgave, Watermelon, MakeshiftWoodenArrows = 22,
        Juice, Rum, Stone = 25, Wood, Tree, SharpStone, PrimalStick, Axe, Bucket, Tent, SunFlowerPack = 33,
        StarFruitPack, SugarPack, AgavePack, MirandaPack, GrapePack, LemonPack, WatermelonPack,
        SpiderFruitPack, LavaMelonPack, GoldAgave, WhiteFlowerPack, Carrot, SunCarrotPack, MaracuyaPack,
        TorchPack, BerryPack, StandardHandsPack, PlanksStairs, Campfire, Torches, Wall, Roof, Bench, Crate,
        CrateLayout, LandingHatch, Door, SleepingBag, WorkDesk, Stairs, WoodPlanks, FlowerCrown,
        MusketeerHat, PirateHat, FlowerPants, MusketeerPants, TShirt, MusketeerCape, FlowerShoes,
        FlowerChacos, MusketeerChacos, WoodenFloor, WoodenBridge, BigGrapePack, PaprikaPack, CarrotPack,
        GoldCarrotPack, MangoPack, Fishingrod2, MiningHammerPack, AxePack, PickaxePack, CarrotGunPack,
        StickPack, PitchforkPack, BowPack, HayStack, Planks, Silo, Barn, FarmHouse, Fence, CarrotPlant,
        SunCarrotPlant, PaprikaPlant, WoodFloat, Windmill, Well, Scarecrow, Greenhouse, TorchPlant,
        SunFlowerPlant, StarFruitPlant, SugarRootPlant, AgavePlant, MirandaPlant, GrapePlant, LemonPlant,
        WatermelonPlant, SpiderFruitPlant, LavaMelonPlant, GoldAgavePlant, FlowersPlant, Fertilizer,
        Stable, ChickenCoop, Pond, Gate, Mailbox, Tractor,
        TestCraft = 124, TestConstructuction, Troll, TrollHead, QuizTrailer, GyroStone
    }
}
