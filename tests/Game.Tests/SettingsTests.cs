using System;
using System.IO;
using System.Linq;
using GameEvents;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class SettingsTests
{
    static string Start(string data = null)
    {
        data = data ?? Directory.CreateTempSubdirectory().FullName;
        Environment.SetEnvironmentVariable("GAME_DATA", data);
        GameHost.Setup();
        SceneManager.LoadScene("MainMenu", LoadSceneMode.Single);
        GameHost.Run(0.2f);
        return data;
    }

    static void NewGame()
    {
        PlayerPrefs.SetInt("Tutorial", 1);
        GameHost.Command("click NewGame");
        GameHost.Run(0.5f);
    }

    static T At<T>(string path) { return GameHost.Find(path).GetComponent<T>(); }

    [Fact]
    public void SettingsApplyToTheGameAndLoadAtTheNextStart()
    {
        LocationLoader.forceLow = false;
        string data = Start();
        NewGame();
        int sensitivity = 0;
        Material water = null;
        bool reflection = true;
        Action<int> onSensitivity = v => sensitivity = v;
        UserControl.onChangeSensetivity += onSensitivity;
        EventManager.Instance.setWaterMaterial += m => water = m;
        EventManager.Instance.setWaterReflection += on => reflection = on;
        GameHost.Command("click Settings");
        Assert.True(At<Toggle>("SettingsPanel/Sound").isOn);   // no settings.xml yet: the defaults
        Assert.Equal(300, At<Slider>("SettingsPanel/CameraFar").value);
        foreach (var c in new[] { "toggle SettingsPanel/Sound off", "toggle SettingsPanel/Fog off", "toggle SettingsPanel/ColorCorrection on",
            "toggle SettingsPanel/WaterReflection off", "slider SettingsPanel/WaterQuality 0", "slider SettingsPanel/Sensitivity 150",
            "slider SettingsPanel/CameraFar 700", "slider SettingsPanel/GraphicsQuality 5" })
            GameHost.Command(c);
        UserControl.onChangeSensetivity -= onSensitivity;
        var camera = GameHost.Find("Main Camera");
        Assert.Equal(0f, MySingleton.Instance.masterVolume);
        Assert.False(SettingsController.Instance.fog);
        Assert.True(camera.GetComponent<ColorCorrectionCurves>().enabled);
        Assert.False(reflection);
        Assert.Equal("WaterLow", water.name);
        Assert.Equal(150, sensitivity);
        Assert.Equal(700, camera.GetComponent<Camera>().farClipPlane);
        Assert.Equal(5, QualitySettings.GetQualityLevel());
        Assert.Contains("<CameraFarPlane>700</CameraFarPlane>", File.ReadAllText(Path.Combine(data, "settings.xml")));

        Start(data);
        GameHost.Command("click Settings");
        Assert.False(At<Toggle>("SettingsPanel/Sound").isOn);
        Assert.True(At<Toggle>("SettingsPanel/ColorCorrection").isOn);
        Assert.Equal(150, At<Slider>("SettingsPanel/Sensitivity").value);
        Assert.Equal(5, At<Slider>("SettingsPanel/GraphicsQuality").value);
    }

    [Fact]
    public void ForcedLowAppliesTheLowPreset()
    {
        Start();
        Material water = null;
        EventManager.Instance.setWaterMaterial += m => water = m;
        GameHost.Command("toggle Low on");
        NewGame();
        LocationLoader.forceLow = false;
        Assert.Contains("LowLocation", Engine.LoadedScenes);
        Assert.Equal(4, QualitySettings.GetQualityLevel());
        Assert.Equal(100, GameHost.Find("Main Camera").GetComponent<Camera>().farClipPlane);
        Assert.Equal("WaterLow", water.name);
    }

    [Fact]
    public void LanguageSwapsTextsAndFontsAndIsKept()
    {
        string data = Start();
        Assert.Equal("Item", Localization.GetItemName("Item"));   // a key with no line shows as itself
        GameHost.Command("click Settings");
        GameHost.Command("dropdown SettingsPanel/Language 1");
        var newGame = At<Text>("NewGame/Text");
        Assert.Equal("Новая игра", newGame.text);
        Assert.Equal("ru", newGame.font.name);
        Assert.Equal("ru", PlayerPrefs.GetString("Language"));
        Assert.Equal("Топор", Localization.GetItemName("Axe"));
        Assert.Equal("Рубит деревья быстрее.", Localization.GetDescriptionLane("Axe"));
        Assert.Equal("Не хватает крючков.", Localization.GetTip("Not enough hooks."));
        Assert.Equal("Инвентарь", Localization.GetTabName("Inventory"));
        Assert.Equal("Большая рыба", Localization.GetFishingName("Big"));
        Assert.Equal("Возьми куб.", Localization.GetTutorialLane("Take the cube."));
        Assert.Equal("NoSuchItem", Localization.GetItemName("NoSuchItem"));

        Start(data);
        NewGame();
        Assert.Equal("Настройки", At<Text>("PlayerCanvas/Settings/Text").text);
        GameHost.Command("click Settings");
        GameHost.Command("dropdown SettingsPanel/Language 0");
        Assert.Equal("Settings", At<Text>("PlayerCanvas/Settings/Text").text);
        Assert.Equal("en", At<Text>("PlayerCanvas/Settings/Text").font.name);
        Assert.Equal("Slide to rotate.", Localization.GetTutorialLane("Slide to Rotate."));
    }

    [Fact]
    public void BothLanguageFilesHaveTheSameKeys()
    {
        string[] Keys(string code) => File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Assets/Resources/SmartLocalizationLanguage/Language." + code + ".txt"))
            .Select(l => l.Substring(0, l.IndexOf('='))).OrderBy(k => k, StringComparer.Ordinal).ToArray();
        Assert.Equal(Keys("en-GB"), Keys("ru"));
        Assert.All(Enumerable.Range(0, 124), id => Assert.Contains("Description." + (GameItems.AllItems)id, Keys("ru")));
    }

    [Fact]
    public void MapOpensOverTheGameAndClosingUnloadsIt()
    {
        Start();
        NewGame();
        GameHost.Command("click OpenMap");
        Assert.Contains("MapScene", Engine.LoadedScenes);
        GameHost.Command("click CloseMap");
        Assert.DoesNotContain("MapScene", Engine.LoadedScenes);
        GameHost.Find("OpenMap").GetComponent<OpenMapScr>().CloseMap();   // closing a closed map changes nothing
        Assert.Contains("GameScene", Engine.LoadedScenes);
    }
}
