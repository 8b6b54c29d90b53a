/*
 * Drives the settings panel, the language switch, the map, the text outline and small scene
 * components through GameHost, as a player or the editor would, and asserts their effects on
 * objects, events and files. Start points GAME_DATA at a folder and loads the main menu. Calling
 * Start again with the same folder acts as the next app launch, so values saved in the first run
 * can be read back. Static fields such as LocationLoader.forceLow outlive a test, so tests that
 * change them set them back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GameEvents;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class SettingsTests
{
    /// <summary>
    /// Returns the data folder so a caller can pass it back and start again over the same files;
    /// with no argument each call gets a fresh temporary folder, and so no settings.xml.
    /// </summary>
    static string Start(string data = null)
    {
        data = data ?? Directory.CreateTempSubdirectory().FullName;
        Environment.SetEnvironmentVariable("GAME_DATA", data);
        GameHost.Setup();
        SceneManager.LoadScene("MainMenu", LoadSceneMode.Single);
        // Lets the loaded menu run for 0.2 s of game time so its objects are set up before the
        // first command is sent.
        GameHost.Run(0.2f);
        return data;
    }

    static void NewGame()
    {
        // Stored before the click, as Play.NewGame also does.
        PlayerPrefs.SetInt("Tutorial", 1);
        GameHost.Command("click NewGame");
        GameHost.Run(0.5f);
    }

    static T At<T>(string path) { return GameHost.Find(path).GetComponent<T>(); }

    [Fact]
    public void SettingsApplyToTheGameAndLoadAtTheNextStart()
    {
        // The Low toggle in another test may have left this static set; it is cleared before Start
        // so the panel shows and applies the full-quality values.
        LocationLoader.forceLow = false;
        string data = Start();
        NewGame();
        int sensitivity = 0;
        Material water = null;
        bool reflection = true;
        Action<int> onSensitivity = v => sensitivity = v;
        // Kept in a variable because onChangeSensetivity is a static event and must be
        // unsubscribed with the same delegate; all handlers are added before the panel opens so
        // events raised while settings apply are caught.
        UserControl.onChangeSensetivity += onSensitivity;
        EventManager.Instance.setWaterMaterial += m => water = m;
        EventManager.Instance.setWaterReflection += on => reflection = on;
        GameHost.Command("click Settings");
        Assert.True(At<Toggle>("SettingsPanel/Sound").isOn);   // no settings.xml yet: the defaults
        Assert.Equal(300, At<Slider>("SettingsPanel/CameraFar").value);
        // Each command changes one control, and the asserts below check that every change has
        // reached the game without running a frame: for example, WaterQuality 0 gives the material
        // named WaterLow and Sound off gives a master volume of 0.
        foreach (var c in new[] { "toggle SettingsPanel/Sound off", "toggle SettingsPanel/Fog off", "toggle SettingsPanel/ColorCorrection on",
            "toggle SettingsPanel/WaterReflection off", "slider SettingsPanel/WaterQuality 0", "slider SettingsPanel/Sensitivity 150",
            "slider SettingsPanel/CameraFar 700", "slider SettingsPanel/GraphicsQuality 5" })
            GameHost.Command(c);
        // Removed before the asserts so a failing assert cannot leave this test's closure on the
        // static event for later tests.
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
        // The file is already written once the controls change, so no save step is needed before
        // reading it back from the data folder.
        Assert.Contains("<CameraFarPlane>700</CameraFarPlane>", File.ReadAllText(Path.Combine(data, "settings.xml")));

        // Same folder, new world: the panel must now show the saved values instead of the defaults
        // checked above.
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
        // Reset before asserting so a failing assert does not leave the forced low preset on for
        // later tests.
        LocationLoader.forceLow = false;
        // With Low ticked in the menu the game loads LowLocation, and the preset shows as quality
        // level 4, a far plane of 100 and the WaterLow material.
        Assert.Contains("LowLocation", Engine.LoadedScenes);
        Assert.Equal(4, QualitySettings.GetQualityLevel());
        Assert.Equal(100, GameHost.Find("Main Camera").GetComponent<Camera>().farClipPlane);
        Assert.Equal("WaterLow", water.name);
    }

    [Fact]
    public void LanguageSwapsTextsAndFontsAndIsKept()
    {
        string data = Start();
        GameHost.Command("click Settings");
        // Index 1 of the dropdown selects ru and index 0 selects en; the choice swaps both the
        // text and the font of labels already shown and is stored in PlayerPrefs under Language.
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
        Assert.Equal("NoSuchItem", Localization.GetItemName("NoSuchItem"));   // a key with no line shows as itself

        // Restarting over the same data folder and starting a game shows the in-game canvas
        // already in the stored language.
        Start(data);
        NewGame();
        Assert.Equal("Настройки", At<Text>("PlayerCanvas/Settings/Text").text);
        GameHost.Command("click Settings");
        GameHost.Command("dropdown SettingsPanel/Language 0");
        Assert.Equal("Settings", At<Text>("PlayerCanvas/Settings/Text").text);
        Assert.Equal("en", At<Text>("PlayerCanvas/Settings/Text").font.name);
        // The lookup key differs in case from the text returned: the key is matched as written,
        // and the English line supplies the text shown.
        Assert.Equal("Slide to rotate.", Localization.GetTutorialLane("Slide to Rotate."));
    }

    [Fact]
    public void BothLanguageFilesHaveTheSameKeys()
    {
        // Each line is split at its first '=' and the part before it is taken as the key; a line
        // with no '=' makes IndexOf return -1 and Substring throw, which fails the test. Keys are
        // sorted ordinally so the files compare regardless of line order.
        string[] Keys(string code) => File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Assets/Resources/SmartLocalizationLanguage/Language." + code + ".txt"))
            .Select(l => l.Substring(0, l.IndexOf('='))).OrderBy(k => k, StringComparer.Ordinal).ToArray();
        var ru = Keys("ru");
        Assert.Equal(Keys("en-GB"), ru);   // a line missing in one language would blank the text SetLocale swaps
        // Every item id from 0 to 123, turned into its GameItems.AllItems name, must have a
        // Description line in the ru file; an id with no enum member formats as its number and
        // fails the check.
        Assert.All(Enumerable.Range(0, 124), id => Assert.Contains("Description." + (GameItems.AllItems)id, ru));
    }

    [Fact]
    public void MapOpensOverTheGameAndClosingUnloadsIt()
    {
        Start();
        NewGame();
        GameHost.Command("click OpenMap");
        // The map loads beside the game scene instead of replacing it, as the GameScene check at
        // the end confirms.
        Assert.Contains("MapScene", Engine.LoadedScenes);
        GameHost.Command("click CloseMap");
        Assert.DoesNotContain("MapScene", Engine.LoadedScenes);
        GameHost.Find("OpenMap").GetComponent<OpenMapScr>().CloseMap();   // closing a closed map changes nothing
        Assert.Contains("GameScene", Engine.LoadedScenes);
    }

    [Fact]
    public void EncodingRoundTripsAndOutlineCopiesVerticesInItsColour()
    {
        // Encode/Decode and Encrypt/Decrypt must undo each other, and decrypting with a different
        // key must not give back the plain text.
        Assert.Equal("Sword 5", SimpleEcoding.Decode(SimpleEcoding.Encode("Sword 5")));
        string secret = SimpleEcoding.Encrypt("gold=10", "key");
        Assert.Equal("gold=10", SimpleEcoding.Decrypt(secret, "key"));
        Assert.NotEqual("gold=10", SimpleEcoding.Decrypt(secret, "other"));

        GameHost.Setup();
        var text = Kit.Text(Kit.Obj("Title"), "Text", "Forest");
        var outline = text.gameObject.AddComponent<NicerOutline>();
        outline.effectColor = Color.black;
        outline.effectDistance = new Vector2(2, -3);
        var white = new Color32 { r = 255, g = 255, b = 255, a = 128 };
        // One triangle of three half-transparent white vertices is the mesh handed to the outline.
        var mesh = new VertexHelper();
        foreach (var p in new[] { Vector3.zero, Vector3.right, Vector3.up })
            mesh.AddVert(new UIVertex { position = p, color = white });
        mesh.AddTriangle(0, 1, 2);
        outline.ModifyMesh(mesh);
        var verts = new List<UIVertex>();
        mesh.GetUIVertexStream(verts);
        // 27 = 9 sets × 3 stream vertices, because the stream is a triangle list; the original
        // triangle is the last set, at indices 24 to 26.
        Assert.Equal(27, verts.Count);   // eight outline copies behind the text's own vertices
        // Index 1 is the first copy of (1, 0, 0) shifted by the effect distance (2, -3), giving
        // (3, -3, 0); its colour is the black effect colour with the vertex alpha of 128 kept.
        Assert.Equal(new Vector3(3, -3, 0), verts[1].position);
        Assert.Equal(new Color32 { a = 128 }, verts[1].color);
        // Index 8 is the third vertex of the third copy (indices 6 to 8): (0, 1, 0) plus (-2, -3)
        // gives (-2, -2, 0).
        Assert.Equal(new Vector3(-2, -2, 0), verts[8].position);   // (0, 1) moved by (-x, y)
        // The original vertices keep their own colour.
        Assert.Equal(Vector3.up, verts[26].position);
        Assert.Equal(white, verts[26].color);
    }

    [Fact]
    public void SceneToolsDoWhatTheirCodeSays()
    {
        GameHost.Setup();
        var props = Kit.Obj("Props");
        var rock = Kit.Obj("Rock", props).AddComponent<MeshRenderer>();
        var shadows = Kit.Add<DisableShadows>(props, "disableShadows", true);
        // One frame of 0.02 s lets the component act on the renderers under Props.
        GameHost.Run(0.02f);
        Assert.Equal(ShadowCastingMode.Off, rock.shadowCastingMode);
        Kit.Set(shadows, "disableShadows", true);
        Kit.Set(shadows, "enableShadows", true);   // both ticked: the enable pass runs last
        GameHost.Run(0.02f);
        // The enable pass shows in the reflection probe usage it sets.
        Assert.Equal(ReflectionProbeUsage.Simple, rock.reflectionProbeUsage);

        var terrain = Kit.Obj("Terrain");
        // The two vertices give mesh bounds from -50 to 50 on x and z; Palm and Banana at ±3 lie
        // inside them, while Offshore at 300 lies outside and is expected to stay under Group.
        terrain.AddComponent<MeshFilter>().mesh = new Mesh { vertices = new[] { new Vector3(-50, -1, -50), new Vector3(50, 0, 50) } };
        terrain.AddComponent<MeshCollider>();
        var trees = Kit.Obj("Trees");
        var group = Kit.Obj("Group", trees);
        var palm = Kit.Obj("Palm", group, new Vector3(3, 0, 3));
        var banana = Kit.Obj("Banana", group, new Vector3(-3, 0, -3));
        var offshore = Kit.Obj("Offshore", group, new Vector3(300, 0, 300));
        Kit.Add<TreesToTerrain>(trees, "setParent", true);

        var target = Kit.Obj("Target", null, new Vector3(0, 0, 5));
        var look = Kit.Add<QuaternionTest>(Kit.Obj("Look"), "target", target.transform);
        var spin = Kit.Obj("Spin");
        // AddComponent on an inactive object delays Awake until activation, so Kit.Add can set
        // maxAngles and multiAngle before the component first runs when the object is switched
        // back on.
        spin.SetActive(false);
        Kit.Add<RandomizeRotation>(spin, "maxAngles", new Vector3(0, 90, 0), "multiAngle", new Vector3(0, 0, 10));
        spin.SetActive(true);
        var optimize = Kit.Add<Optimize>(Kit.Obj("Optimize"), "O", true);
        var delayed = Kit.Obj("Delayed").AddComponent<AudioSource>();
        delayed.enabled = false;
        Kit.Add<DelayActivate>(delayed.gameObject, "delay", 1f, "beh", delayed);
        GameHost.Run(0.5f);
        Assert.Same(terrain.transform, palm.transform.parent);
        Assert.Same(terrain.transform, banana.transform.parent);
        Assert.Same(group.transform, offshore.transform.parent);
        Assert.True(Vector3.Distance(new Vector3(0, 0, -1), look.transform.forward) < 0.001f);   // faces away from the target
        // The random y angle stays within the 90 of maxAngles, while the z of 10 from multiAngle
        // appears exactly, to three places.
        Assert.InRange(spin.transform.eulerAngles.y, 0f, 90f);
        Assert.Equal(10f, spin.transform.eulerAngles.z, 3);
        Assert.False((bool)typeof(Optimize).GetField("O", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(optimize));
        // After 0.5 s the delay of 1 s has not passed; the further 0.6 s brings the total to 1.1
        // s, and the AudioSource is switched on.
        Assert.False(delayed.enabled);
        GameHost.Run(0.6f);
        Assert.True(delayed.enabled);

        var bench = Kit.Add<GameWorkbench>(Kit.Obj("Bench"));
        var chest = Kit.Add<GameWorkbench>(Kit.Obj("Chest"), "type", GameItems.Workbench.WorkDesk);
        // SendMessage calls Reset by name, as the editor does when a component is reset; "Bench"
        // is a workbench name, so its type is taken from it.
        bench.gameObject.SendMessage("Reset");
        chest.gameObject.SendMessage("Reset");   // a name that is no workbench keeps the type
        Assert.Equal(GameItems.Workbench.Bench, bench.type);
        Assert.Equal(GameItems.Workbench.WorkDesk, chest.type);

        var anim = Kit.Obj("Gate").AddComponent<Animator>();
        // SetValue writes the bool parameter named by fieldName to the animator.
        Kit.Add<AnimatorControllerScript>(anim.gameObject, "anim", anim, "fieldName", "Open").SetValue(true);
        Assert.True(anim.GetBool("Open"));

        var sign = Kit.Obj("Sign");
        sign.isStatic = true;
        var board = Kit.Obj("Board");
        var billboards = Kit.Add<BillBoardManager>(sign, "billboard", board);
        // SetBillBoardParent moves the board under an object named Billboard, and SetUnstatic
        // clears isStatic on the manager's own object.
        billboards.SetBillBoardParent();
        billboards.SetUnstatic();
        Assert.Equal("Billboard", board.transform.parent.name);
        Assert.False(sign.isStatic);

        var model = Kit.Obj("Model");
        var hands = Kit.Add<ModelController>(model, "leftHand", Kit.Obj("Left", model).transform, "rightHand", Kit.Obj("Right", model).transform);
        Kit.Obj("Torch", hands.leftHand.gameObject);
        Kit.Obj("Axe", hands.rightHand.gameObject);
        hands.UnequipAll();
        // Object.Destroy takes effect at the end of the frame, so a frame is run before the child
        // counts are read.
        GameHost.Run(0.02f);
        Assert.Equal(0, hands.leftHand.childCount + hands.rightHand.childCount);

        var slots = new[] { Kit.Obj("Slot1"), null, Kit.Obj("Slot2") };
        slots.SetActiveAll(false);   // null entries, and a null array, are skipped
        ((GameObject[])null).SetActiveAll(true);
        Assert.False(slots[0].activeSelf || slots[2].activeSelf);

        // A destroyed Portable is made again when asked for, until the app quits.
        UnityEngine.Object.Destroy(KeptTool.Instance.gameObject);
        // Destroy is deferred to the end of the frame; running one makes the instance really gone
        // before Instance is read again.
        GameHost.Run(0.02f);
        Assert.NotNull(KeptTool.Instance);
    }
}

/// <summary>
/// An empty subclass gives the Portable base a concrete type of its own for this test.
/// </summary>
sealed class KeptTool : GALMEZA.Patterns.Portable<KeptTool> { }
