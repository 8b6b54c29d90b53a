// Test helper: a fresh game world with its own data folder, driven as the host drives it.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Play
{
    /// <summary>The loopback port the content server stand-in uses in tests; set before ContentManager first runs.</summary>
    public static readonly int ServerPort = FreePort();

    static int FreePort()
    {
        var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        l.Start();
        int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    /// <summary>A new world with an empty data folder; prefs set before the first scene loads.</summary>
    public static void Setup(params string[] prefs)
    {
        Environment.SetEnvironmentVariable("CONTENT_SERVER", "127.0.0.1:" + ServerPort);
        Environment.SetEnvironmentVariable("GAME_DATA", Directory.CreateTempSubdirectory("game").FullName);
        GameHost.Setup();
        foreach (var key in prefs) PlayerPrefs.SetInt(key, 1);
    }

    /// <summary>A new game started from the menu ("Tutorial" stored), booted through ContentManager, with the
    /// balance data that ContentManager downloads.</summary>
    public static void NewGame(float seconds = 1, bool creative = false)
    {
        Setup("Tutorial");
        File.Copy(Path.Combine(Root, "stubs/content-server/AssetBundles18/ItemSources"), Application.persistentDataPath + "/ItemSources");
        MySingleton.isCreative = LocationLoader.forceLow = false;
        ContentManager.isStarted = false;
        MySingleton.levelToload = "";
        Load("ContentManager", 2);
        if (creative) GameHost.Command("toggle Creative on");
        GameHost.Command("click NewGame");
        GameHost.Run(seconds);
    }

    public static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../.."));

    /// <summary>The scenes loaded from now on, in order.</summary>
    public static List<string> RecordLoads()
    {
        var loads = new List<string>();
        SceneManager.sceneLoaded += (scene, mode) => loads.Add(scene.name);
        return loads;
    }

    /// <summary>Loads a scene as the player does and runs it for a while.</summary>
    public static void Load(string scene, float seconds = 1)
    {
        SceneManager.LoadScene(scene, LoadSceneMode.Single);
        GameHost.Run(seconds);
    }

    /// <summary>Runs the content server stand-in (python's static file server) on the test port, serving dir or stubs/content-server.</summary>
    public static IDisposable ContentServer(string dir = null)
    {
        dir = dir ?? Path.Combine(Root, "stubs/content-server");
        var p = System.Diagnostics.Process.Start("python3", $"-m http.server {ServerPort} --bind 127.0.0.1 --directory {dir}");
        for (int i = 0; i < 50; i++)
        {
            try { new System.Net.Sockets.TcpClient("127.0.0.1", ServerPort).Dispose(); break; }
            catch (System.Net.Sockets.SocketException) { System.Threading.Thread.Sleep(100); }
        }
        return new Stop(p);
    }

    sealed class Stop : IDisposable
    {
        readonly System.Diagnostics.Process p;
        public Stop(System.Diagnostics.Process p) { this.p = p; }
        public void Dispose() { p.Kill(); p.WaitForExit(); }
    }
}
