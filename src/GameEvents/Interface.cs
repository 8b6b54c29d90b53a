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
    [System.Serializable]
    public class Item
    {
        public int id;
        public string name;
        public int count;
        public float rate;
    }

}
