using UnityEngine;
using GameItems;

namespace GameEvents
{
    public delegate void GameObjectHandler(GameObject go);
}

namespace GameItems
{
    /// <summary>
    /// An item and how many of it: id, AllItems name, count, and rate, the chance that it drops.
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
