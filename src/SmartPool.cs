using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses copies of prefabs: Despawn hides a copy under the pool, and Spawn brings back a hidden
/// copy of the same prefab before it instantiates a new one.
/// </summary>
public class SmartPool : MonoBehaviour
{
    const string itemsPath = "Items/";

    static SmartPool instance;

    public static SmartPool Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<SmartPool>();
            if (instance == null)
                instance = new GameObject("SmartPool").AddComponent<SmartPool>();
            return instance;
        }
    }

    /// <summary>
    /// The prefab each spawned copy was made from.
    /// </summary>
    readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();
    readonly List<GameObject> despawned = new List<GameObject>();

    public GameObject Spawn(GameObject prefab)
    {
        return Spawn(prefab, prefab.transform.position, prefab.transform.rotation);
    }

    public GameObject Spawn(GameObject prefab, Vector3 position)
    {
        return Spawn(prefab, position, prefab.transform.rotation);
    }

    /// <summary>
    /// Returns null when there is no prefab, e.g. a Resources path that holds nothing.
    /// </summary>
    public GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        if (prefab == null)
            return null;
        // Copies destroyed with their scene or parent are dropped.
        despawned.RemoveAll(x => x == null);
        GameObject copy = despawned.Find(x => prefabOf[x] == prefab);
        if (copy == null)
        {
            copy = Instantiate(prefab, position, rotation) as GameObject;
            prefabOf[copy] = prefab;
            return copy;
        }
        despawned.Remove(copy);
        copy.transform.SetParent(null);
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        copy.SetActive(true);
        return copy;
    }

    public GameObject Spawn(GameObject prefab, Transform parent, Vector3 localScale)
    {
        GameObject copy = Spawn(prefab);
        copy.transform.SetParent(parent);
        copy.transform.localScale = localScale;
        return copy;
    }

    /// <summary>
    /// Spawns the item's prefab from Resources/Items, named by its AllItems name.
    /// </summary>
    public GameObject Spawn(int itemId, Vector3 position, Quaternion rotation)
    {
        return Spawn(Resources.Load(itemsPath + GameItems.DB_Core.IdToName(itemId)) as GameObject, position, rotation);
    }

    /// <summary>
    /// Hides the object. Copies made by the pool wait under it for reuse; other objects stay where
    /// they are, hidden.
    /// </summary>
    public void Despawn(GameObject obj)
    {
        obj.SetActive(false);
        if (!prefabOf.ContainsKey(obj) || despawned.Contains(obj))
            return;
        obj.transform.SetParent(transform);
        despawned.Add(obj);
    }

    public void Despawn(GameObject obj, float delay)
    {
        StartCoroutine(DespawnAfter(obj, delay));
    }

    IEnumerator DespawnAfter(GameObject obj, float delay)
    {
        yield return new WaitForSeconds(delay);
        Despawn(obj);
    }
}
