/*
 * Runs start-up and the main menu end to end through the host: the content update from a served
 * folder, the offline start, the new-game and saved-slot routes, the rate-us prompt and quitting.
 * Each test begins with Play.Setup. It then either boots the ContentManager scene through Boot,
 * sometimes inside a using block that keeps a content server up only for that boot, or loads
 * MainMenu directly and drives it with GameHost commands. Results are read from files under
 * Application.persistentDataPath, PlayerPrefs, MySingleton statics and Engine.LoadedScenes.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BootTests
{
    /// <summary>
    /// The start-up scene writes its outcome here ("Version Valid", "Offline mode"), so the boot
    /// tests read it back.
    /// </summary>
    static string Title() { return GameHost.Find("ContentCanvas/Title").GetComponent<UnityEngine.UI.Text>().text; }

    /// <summary>
    /// These statics outlive a scene load in the one shared world, so each boot resets them first;
    /// otherwise one test's start-up state would carry into the next.
    /// </summary>
    static void Boot()
    {
        ContentManager.isStarted = false;
        ContentManager.conected = true;
        MySingleton.levelToload = "";
        Play.Load("ContentManager", 2);
    }

    [Fact]
    public void ContentUpdateDownloadsAndStoresTheVersion()
    {
        Play.Setup();
        // The server is disposed as soon as Boot returns, so the assertions below look only at
        // what the boot stored.
        using (Play.ContentServer()) Boot();
        Assert.Equal("Version Valid", Title());
        Assert.Equal(1, PlayerPrefs.GetInt("version"));
        Assert.True(File.Exists(Application.persistentDataPath + "/globalMap.xml"));
        Assert.Contains("<Name>Rock</Name>", File.ReadAllText(Application.persistentDataPath + "/ItemSources"));
        Assert.True(File.Exists(Application.persistentDataPath + "/config"));
        Assert.Contains("MainMenu", Engine.LoadedScenes);
    }

    [Fact]
    public void AMapThatFailsToDownloadKeepsTheSavedOne()
    {
        Play.Setup();
        // Builds a server folder that has every served file except globalMap.xml, so the map
        // download fails while the rest of the update can go through.
        string server = Directory.CreateTempSubdirectory("server").FullName, bundles = Path.Combine(server, "AssetBundles18");
        Directory.CreateDirectory(bundles);
        foreach (var f in Directory.GetFiles(Path.Combine(Play.Root, "stubs/content-server/AssetBundles18")).Where(f => !f.EndsWith("globalMap.xml")))
            File.Copy(f, Path.Combine(bundles, Path.GetFileName(f)));
        // A recognisable saved map: the assertion below passes only if the failed download left
        // this file untouched.
        File.WriteAllText(Application.persistentDataPath + "/globalMap.xml", "<GlobalMap />");
        using (Play.ContentServer(server)) Boot();
        Assert.Equal("<GlobalMap />", File.ReadAllText(Application.persistentDataPath + "/globalMap.xml"));
    }

    [Fact]
    public void WithoutTheServerTheLocalConfigIsUsed()
    {
        Play.Setup();
        // The config that the last online start saved in the data folder.
        File.Copy(Path.Combine(Play.Root, "stubs/content-server/AssetBundles18/ContentManagerConfig.txt"), Application.persistentDataPath + "/config");
        // No ContentServer around this boot, so the start-up finds no server and must fall back to
        // the config copied above.
        Boot();
        Assert.Equal("Offline mode", Title());
        Assert.NotEqual("Config loading failed!", GameHost.Find("Download/Message").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Contains("MainMenu", Engine.LoadedScenes);
    }

    [Fact]
    public void NewGameOpensTheTutorialFirstThenGameSceneWithSaveZero()
    {
        Play.Setup();
        Play.Load("MainMenu");
        // Started after the menu has loaded, so the list holds only the scenes the click below
        // loads, in order.
        var loads = Play.RecordLoads();
        GameHost.Command("click NewGame");
        GameHost.Run(1);
        Assert.Equal(new[] { "loadingScene", "TutorialEvolve" }, loads);

        // The same click with the tutorial set up must skip it; saveID is set to 3 first so the
        // test can see New game reset it to 0.
        Play.Setup("Tutorial");
        MySingleton.saveID = 3;
        Play.Load("MainMenu");
        loads = Play.RecordLoads();
        GameHost.Command("click NewGame");
        GameHost.Run(1);
        Assert.Equal(new[] { "loadingScene", "GameScene", "HighLocation" }, loads);
        Assert.Equal(0, MySingleton.saveID);
        Assert.True(MySingleton.isNewGame);
    }

    [Fact]
    public void SavedSlotShowsItsTimeLoadsAndIsDeleted()
    {
        Play.Setup("Tutorial");
        // A slot file holding only its SaveTime line; the menu shows the text after the equals
        // sign in the slot's SaveTime label.
        File.WriteAllText(Application.persistentDataPath + "/SaveSlot0", "SaveTime=14.12.2026 10:00\n");
        Play.Load("MainMenu");
        Assert.Equal("14.12.2026 10:00", GameHost.Find("Slot0/SaveTime").GetComponent<UnityEngine.UI.Text>().text);
        GameHost.Command("click Slot0/Delete");
        Assert.Null(GameHost.Find("Slot0"));
        Assert.False(File.Exists(Application.persistentDataPath + "/SaveSlot0"));

        File.WriteAllText(Application.persistentDataPath + "/SaveSlot0", "SaveTime=14.12.2026 11:00\n");
        // The slot file was written again after Delete removed it, so reloading the menu shows the
        // slot once more for the Load button.
        Play.Load("MainMenu");
        GameHost.Command("click Slot0/Load");
        GameHost.Run(1);
        Assert.Contains("GameScene", Engine.LoadedScenes);
        Assert.False(MySingleton.isNewGame);
    }

    [Fact]
    public void RateUsShowsFromTheSecondLaunchUntilAnswered()
    {
        Play.Setup();
        Play.Load("MainMenu");
        Assert.Null(GameHost.Find("RateUs"));
        // The second load of the menu counts as the second launch, which is when the prompt first
        // appears; after Rate it stays hidden.
        Play.Load("MainMenu");
        Assert.NotNull(GameHost.Find("RateUs"));
        GameHost.Command("click RateUs/Rate");
        Play.Load("MainMenu");
        Assert.Null(GameHost.Find("RateUs"));
    }

    [Fact]
    public void ExitQuits()
    {
        Play.Setup();
        Play.Load("MainMenu");
        // The test expects Command to return false for this click and the engine to record a quit
        // request.
        Assert.False(GameHost.Command("click Exit"));
        Assert.True(Engine.quitRequested);
    }
}
