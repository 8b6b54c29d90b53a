/*
 * Adds log entries by spawning a pooled prefab under root, or under this object when root is
 * unset, and initialising it with an item id and count.
 */
using UnityEngine;

public class ItemsLogManager : MonoBehaviour
{
    public static ItemsLogManager instance;

    void Awake()
    {
        instance = this;    
    }

    public GameObject prefab;
    public Transform root;

    public void AddLog(int id, int count)
    {
        GameObject go = SmartPool.Instance.Spawn(prefab);
        go.transform.SetParent(root == null? transform : root);
        go.transform.localScale = Vector3.one;
        go.GetComponent<LoggingSlot>().InitializeSlot(id, count);
    }
}
