using UnityEngine;

/// <summary>
/// A row of the craft database's CraftRecord table: an item that can be crafted and the
/// workbench it needs.
/// </summary>
public class CraftRecord
{
    [PrimaryKey]
    public int id { get; set; }
    public int workbench { get; set; }
}
