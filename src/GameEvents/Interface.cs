using UnityEngine;
using GameItems;

namespace GameEvents
{
    public delegate void GameObjectHandler(GameObject go);
}

namespace GameItems
{
    /// <summary>
    /// Contract for inventory items: id, type, resource name, count and conversion to an inventory
    /// record.
    /// </summary>
    interface Item
    {
        int id { get; set; }
        AllItems _typeItem { get; set; }
        string nameRes { get; set; }

        int count { get; set; }

        InventoryDB_Record GetRecord();
    }

}
