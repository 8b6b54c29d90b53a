/*
 * Shows pickup logs. While enabled, it subscribes to EventManager.onAddLog and spawns one pooled
 * row under this transform for each event.
 */
using GameEvents;
using GameItems;
using UnityEngine;


public class Interface_Log : MonoBehaviour
{
    public static Interface_Log instance;
    public GameObject prefab;

    public void AddLog(object sender, ItemData data)
    {
        GameObject go = SmartPool.Instance.Spawn(prefab);
        go.transform.SetParent(transform);
        // Reparenting keeps the world scale, so the local scale is reset so that each row matches
        // the layout.
        go.transform.localScale = Vector3.one;
        go.GetComponent<LoggingSlot>().InitializeSlot(data.id, data.count);
    }

    void OnEnable()
    {
        EventManager.Instance.onAddLog += AddLog;
    }

    void OnDisable()
    {
        EventManager.Instance.onAddLog -= AddLog;
    }

    void Awake()
    {
        instance = this;
    }
}
