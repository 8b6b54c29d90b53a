/// <summary>
/// A row of the inventory table: how many of an item the player has. Recipe tables are read as these
/// rows too, one per ingredient (id, name, count).
/// </summary>
public class InventoryDB_Record
{
    [PrimaryKey]
    public int id { get; set; }
    public string name { get; set; }
    public int count { get; set; }
    public int durability { get; set; }
    /// <summary>Set once the item has been in the inventory, so its description shows only the first time.</summary>
    public bool pickuped { get; set; }

    public string GetName()
    {
        return name;
    }
}
