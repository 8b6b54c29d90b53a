using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Keeps a game in the save slot file "SaveSlot" + saveID under persistentDataPath, one key=value
/// a line. The slot is written when the player leaves the game (ExitToMenu, the app paused or
/// quit) and read back when a saved game starts in GameScene.
/// </summary>
public class SaveController : MonoBehaviour
{
    const string gameScene = "GameScene";

    public static SaveController instance;

    /// <summary>
    /// Placed objects kept in the save, with MatrixManager's pieces.
    /// </summary>
    public List<GameObject> objects = new List<GameObject>();

    [SerializeField]
    private GameObject gameOverPanel;

    bool isGameScene, isLoadedGame;
    /// <summary>
    /// The slot as it was when the scene started, before other scripts' Awake write keys into it.
    /// </summary>
    Dictionary<string, string> saved;

    public static string GetPath()
    {
        return Application.persistentDataPath + "/";
    }

    public static string GetString(string key, int saveID)
    {
        string value;
        return ReadSlot(saveID).TryGetValue(key, out value) ? value : string.Empty;
    }

    public void WriteKey<T>(string key, T value, int saveID)
    {
        var keys = ReadSlot(saveID);
        keys[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
        WriteSlot(keys, saveID);
    }

    static Dictionary<string, string> ReadSlot(int saveID)
    {
        var keys = new Dictionary<string, string>();
        string path = GetPath() + "SaveSlot" + saveID;
        if (!File.Exists(path))
            return keys;
        foreach (string line in File.ReadAllLines(path))
        {
            int split = line.IndexOf('=');
            if (split > 0)
                keys[line.Substring(0, split)] = line.Substring(split + 1);
        }
        return keys;
    }

    static void WriteSlot(Dictionary<string, string> keys, int saveID)
    {
        File.WriteAllLines(GetPath() + "SaveSlot" + saveID, keys.Select(k => k.Key + "=" + k.Value).ToArray());
    }

    void Awake()
    {
        instance = this;
        MySingleton.Instance.isGameOver = false;
        // Only GameScene plays a save slot. A saved game reopens the inventory store of its slot;
        // a new game makes its own in InventoryDB.
        isGameScene = Application.loadedLevelName == gameScene;
        isLoadedGame = isGameScene && !MySingleton.isNewGame;
        if (isLoadedGame)
        {
            InventoryDB.inventoryDB = new DataService(InventoryDB.INVENTORY_DB_KEY, MySingleton.saveID.ToString());
            saved = ReadSlot(MySingleton.saveID);
        }
    }

    void OnEnable()
    {
        if (isLoadedGame)
            PlayerStats.playerStart += Load;
    }

    void OnDisable()
    {
        PlayerStats.playerStart -= Load;
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
            Save();
    }

    void OnApplicationQuit()
    {
        Save();
    }

    /// <summary>
    /// Wired to the pause menu's exit button.
    /// </summary>
    public void ExitToMenu()
    {
        Save();
        LevelLoader.LoadLevel("MainMenu");
    }

    /// <summary>
    /// A game that is over is not saved, so the slot keeps the last living state.
    /// </summary>
    public void Save()
    {
        if (!isGameScene || MySingleton.Instance.isGameOver)
            return;
        PlayerStats player = PlayerStats.instance;
        Vector3 position = player.transform.position;
        var keys = new Dictionary<string, string>();
        keys["SaveTime"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
        keys[GameItems.CraftManager.workbanckKey] = GameItems.CraftManager.instance.enabledWorkbenches.ToString();
        keys["Player"] = Join(position.x, position.y, position.z, player.health_Level, player.eat_Level, player.water_Level, player.warm_Level);
        keys["Equip"] = string.Join(",", EquipSystem.Instance.equipedItems.Values.Select(id => id.ToString()).ToArray());
        // The pieces snapped onto build points are kept with the placed objects, where they stand.
        var pieces = MatrixManager.instance.matrices.Values.SelectMany(m => m.Keys).Select(p => p.gameObject);
        keys["Objects"] = string.Join(";", objects.Concat(pieces).Where(o => o != null && o.activeInHierarchy).Select(o => Join(
            o.GetComponent<GameItems.PlaceItem>().items[0].id, o.transform.position.x, o.transform.position.y, o.transform.position.z,
            o.transform.eulerAngles.x, o.transform.eulerAngles.y, o.transform.eulerAngles.z)).ToArray());
        WriteSlot(keys, MySingleton.saveID);
        Debug.Log("Saved slot " + MySingleton.saveID);
    }

    /// <summary>
    /// Runs once the player has spawned, so the spawn place stays the scene's own.
    /// </summary>
    void Load()
    {
        var keys = saved;
        string value;
        if (keys.TryGetValue(GameItems.CraftManager.workbanckKey, out value))
            GameItems.CraftManager.instance.enabledWorkbenches |= int.Parse(value);
        if (keys.TryGetValue("Player", out value))
        {
            float[] v = Floats(value);
            PlayerStats player = PlayerStats.instance;
            player.transform.position = new Vector3(v[0], v[1], v[2]);
            player.health_Level = v[3];
            player.eat_Level = v[4];
            player.LoadWaterValue((int)v[5]);
            player.warm_Level = v[6];
        }
        if (keys.TryGetValue("Equip", out value))
        {
            foreach (string id in value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                EquipSystem.Instance.EquipItemFromSave(int.Parse(id));
        }
        if (keys.TryGetValue("Objects", out value))
        {
            foreach (string obj in value.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                float[] v = Floats(obj);
                GameObject placed = SmartPool.Instance.Spawn((int)v[0], new Vector3(v[1], v[2], v[3]), Quaternion.Euler(v[4], v[5], v[6]));
                placed.GetComponent<GameItems.PlaceItem>().Place();
                objects.Add(placed);
            }
        }
        Debug.Log("Loaded slot " + MySingleton.saveID);
    }

    static string Join(params float[] values)
    {
        return string.Join(" ", values.Select(f => f.ToString(CultureInfo.InvariantCulture)).ToArray());
    }

    static float[] Floats(string text)
    {
        return text.Split(' ').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
    }

    /// <summary>
    /// Shows or hides the game-over panel. While the game is over the player's stats stop
    /// ticking; reviving (state false) starts them again.
    /// </summary>
    public void GameOver(bool state)
    {
        MySingleton.Instance.isGameOver = state;
        gameOverPanel.SetActive(state);
        if (state)
            PlayerStats.instance.StopStatsTick();
        else
            PlayerStats.instance.StartStatsTick();
        Debug.Log(state ? "Game over" : "Game goes on");
    }
}
