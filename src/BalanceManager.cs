/*
 * Reads resource balance data (HP, drop timing, drop lists) from an XML file under
 * persistentDataPath on first access and caches it. Lookups by id or by name throw when nothing
 * matches. Drops converts implicitly to Item, resolving the item id from its name, and the ToItems
 * and getItems helpers convert whole arrays or lists element by element through that conversion.
 * DatabaseStuct and Fields are serializable containers with default values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALMEZA.Patterns.Base;
using GameItems;
using UnityEngine;

/// <summary>
/// Class for configuration balance
/// </summary>
public static class BalanceManager  {
    [Serializable]
    public class DatabaseStuct
    {
        public string tableName = "test";
        public List<Fields> fields = new List<Fields>();

        public DatabaseStuct()
        {
        }

        public DatabaseStuct(string tablename) {
            tableName = tablename;
        }
    }

    [Serializable]
    public class Fields {
        public int id;
        public string name = "test";
        public int count = 1;

        public Fields() {
        }

        /// <summary>
        /// With default values this prints "id = 0 , name = test ,count = 1".
        /// </summary>
        public override string ToString() {
            return String.Format("id = {0} , name = {1} ,count = {2}", id, name, count);
        }
    }

    [SerializeField]
    public class Resource {
        public int Id;
        public string Name = "name";
        public string Type = "Tree";
        public int HP = 100;
        public int DropPeriod = 20;
        public int DropsPerObj = 5;
        public List<Drops> files = new List<Drops>();

        public Resource() : base() {
        }

        public override string ToString() {
            return string.Format("ID {0}, NAME {1}, HP {2}", Id, Name, HP);
        }
    }

    /// <summary>
    /// Drop list items
    /// </summary>
    public class Drops {
        /// <summary>
        /// Count of item
        /// </summary>
        public int Cnt;

        /// <summary>
        /// Name of item
        /// </summary>
        public string Item = "Cane";

        /// <summary>
        /// Chance of drop item (0-1)
        /// </summary>
        public float Percent = 1f;

        public Drops() {
        }

        /// <summary>
        /// Array of drops
        /// </summary>
        /// <param name="drops"> Array of drops</param>
        /// <returns>Array of items</returns>
        public static Item[] getItems(Drops[] drops)
        {
            Item[] items = new Item[drops.Length];
            for (int i = 0; i < drops.Length; i++) {
                items[i] = drops[i];
            }
            return items;
        }

        /// <summary>
        /// The item name is used twice: kept as the Item's name and passed to DB_Core.NameToId for
        /// its id; Percent becomes rate.
        /// </summary>
        public static implicit operator Item(Drops drops) {
            return new Item {
                name = drops.Item,
                count = drops.Cnt,
                id = GameItems.DB_Core.NameToId(drops.Item),
                rate = drops.Percent
            };
        }
    }

    /// <summary>
    /// Extension form of getItems; each element goes through the implicit Drops-to-Item conversion.
    /// </summary>
    public static Item[] ToItems(this Drops[] drops) {
        Item[] items = new Item[drops.Length];
        for (int i = 0; i < drops.Length; i++) {
            items[i] = drops[i];
        }
        return items;
    }

    /// <summary>
    /// List overload of ToItems with the same element-by-element conversion.
    /// </summary>
    public static Item[] ToItems(this List<Drops> drops) {
        Item[] items = new Item[drops.Count];
        for (int i = 0; i < drops.Count; i++) {
            items[i] = drops[i];
        }
        return items;
    }

    /// <summary>
    /// Game balance reference
    /// </summary>
    private static List<Resource> _sourceBalance;

    /// <summary>
    /// Getting balance resources
    /// </summary>
    public static List<Resource> SourceBalance {
        get {
            if (_sourceBalance != null)
                return _sourceBalance;

            // The list is cached only when it has entries. An empty result logs a warning and
            // returns the field, which is still null here, so the next access reads the file
            // again.
            var loadedBalance = XmlSerial.ReadXml<List<Resource>>(Application.persistentDataPath + "/ItemSources");
            if (loadedBalance.Count > 0) {
                _sourceBalance = loadedBalance;
            }
            else {
                Debug.LogWarning("ItemSources not found");
            }
            return _sourceBalance;
        }
    }

    /// <summary>
    /// Getting balance resource by ID
    /// </summary>
    /// <param name="sourceId">resource ID</param>
    /// <returns>Balance resource</returns>
    public static Resource GetItemRes(int sourceId) {
        // FirstOrDefault returns the first entry when several share an id.
        var res = SourceBalance.FirstOrDefault(x => x.Id == sourceId);
        if (res == null) {
            throw new Exception(String.Format("[Balance Manager] Cant find source with ID = " + sourceId));
        }
        return res;
    }

    /// <summary>
    /// Getting balance resource by name
    /// </summary>
    /// <param name="sourceName">resource name</param>
    /// <returns>Balance resource</returns>
    public static Resource GetItemRes(string sourceName)
    {
        // All spaces are removed before an exact, case-sensitive match, so "Oak Tree" looks up a
        // resource named "OakTree".
        sourceName = new string(sourceName.Where(ch => ch!=' ').ToArray());
        var res = SourceBalance.FirstOrDefault(x => x.Name == sourceName);
        if (res == null)
        {
            throw new Exception(String.Format("[Balance Manager] Cant find source with NAME = " + sourceName));
        }
        return res;
    }
}
