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
    public class Item
    {
        public int id { get; set; }
        public string name { get; set; }
        public int count { get; set; }
        public float rate { get; set; }
    }

}
