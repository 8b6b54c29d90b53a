// The host's part of the Unity player: sets the paths, registers scenes and prefabs, runs frames and hands the
// user's input (one command a line) to the scripts.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using CnControls;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class GameHost
{
    /// <summary>Seconds of frames run after each input command, so the scripts answer it.</summary>
    const float settle = 0.1f;

    public static void Setup()
    {
        string data = Environment.GetEnvironmentVariable("GAME_DATA");
        if (string.IsNullOrEmpty(data))
            data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".forest-survival");
        Directory.CreateDirectory(data);
        // The content server is looked for on this machine (README), never at the address the game names.
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("CONTENT_SERVER")))
            Environment.SetEnvironmentVariable("CONTENT_SERVER", "127.0.0.1:8000");
        Application.persistentDataPath = data;
        Application.dataPath = Path.Combine(AppContext.BaseDirectory, "Assets");
        Application.streamingAssetsPath = Path.Combine(Application.dataPath, "StreamingAssets");
        UnityEngine.Random.InitState(1);
        Engine.Reset();
        // Text data loaded by name at run time (Assets/Resources), as TextAssets under their path without extension.
        string resources = Path.Combine(Application.dataPath, "Resources");
        if (Directory.Exists(resources))
            foreach (var f in Directory.GetFiles(resources, "*", SearchOption.AllDirectories))
                Resources.Register(Path.ChangeExtension(Path.GetRelativePath(resources, f), null).Replace('\\', '/'), new TextAsset { text = File.ReadAllText(f) });
        Scenes.Register();
    }

    /// <summary>Loads the first scene, as the player does at start.</summary>
    public static void Boot()
    {
        Setup();
        SceneManager.LoadScene("ContentManager", LoadSceneMode.Single);
        Run(settle);
    }

    public static void Run(float seconds)
    {
        for (int n = Math.Max(1, (int)Math.Round(seconds / Engine.frameTime)); n > 0 && !Engine.quitRequested; n--)
        {
            Engine.Frame();
            CnInputManager.EndFrame();
        }
    }

    /// <summary>Runs one command; false once the game has quit.</summary>
    public static bool Command(string line)
    {
        var a = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return true;
        float F(int i) { return float.Parse(a[i], CultureInfo.InvariantCulture); }
        // A script's exception is logged and the game goes on, as in the Unity player.
        try
        {
            switch (a[0])
            {
                case "wait": Run(F(1)); return !Engine.quitRequested;
                case "quit": Application.Quit(); return false;
                case "screen": Console.Write(Screen()); return true;
                case "click":
                    var b = Control<Button>(a[1]);
                    if (b != null && b.interactable) b.onClick.Invoke();
                    break;
                case "toggle": var t = Control<Toggle>(a[1]); if (t != null) t.isOn = a[2] == "on"; break;
                case "slider": var s = Control<Slider>(a[1]); if (s != null) s.value = F(2); break;
                case "dropdown": var d = Control<Dropdown>(a[1]); if (d != null) d.value = (int)F(2); break;
                case "axis": CnInputManager.SetAxis(a[1], F(2)); break;
                case "button": CnInputManager.SetButton(a[1], a[2] == "down"); break;
                case "tap": UserControl.Instance.OnTap(new Vector2(F(1), F(2))); break;
                case "pause": Engine.SendMessageToAll("OnApplicationPause", a[1] == "on"); break;
                default: Console.WriteLine("unknown command: " + a[0]); return true;
            }
        }
        catch (Exception e) { Debug.LogException(e); }
        Run(settle);
        return !Engine.quitRequested;
    }

    static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

    /// <summary>The active object whose path is the given path or ends with it.</summary>
    public static GameObject Find(string path)
    {
        return UnityEngine.Object.FindObjectsOfType<Transform>()
            .Where(t => { var p = PathOf(t); return p == path || p.EndsWith("/" + path); })
            .Select(t => t.gameObject).FirstOrDefault();
    }

    static T Control<T>(string path) where T : Component
    {
        var go = Find(path);
        var c = go != null ? go.GetComponent<T>() : null;
        if (c == null) Console.WriteLine("no active " + typeof(T).Name + " at " + path);
        return c;
    }

    /// <summary>The texts and fill amounts of the active UI, per canvas.</summary>
    public static string Screen()
    {
        var s = new System.Text.StringBuilder("scenes: " + string.Join(", ", Engine.LoadedScenes) + "\n");
        foreach (var canvas in UnityEngine.Object.FindObjectsOfType<Canvas>())
        {
            s.AppendLine("[" + PathOf(canvas.transform) + "]");
            foreach (var g in canvas.GetComponentsInChildren<Graphic>())
            {
                if (!g.gameObject.activeInHierarchy || !g.enabled) continue;
                if (g is Text t && t.text != "") s.AppendLine("  " + PathOf(t.transform) + ": " + t.text);
                if (g is Image i) s.AppendLine("  " + PathOf(i.transform) + ": fill " + i.fillAmount.ToString("0.##", CultureInfo.InvariantCulture)
                    + (i.sprite != null ? " " + i.sprite.name : ""));
            }
        }
        return s.ToString();
    }
}
