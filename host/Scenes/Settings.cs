// Settings and language: the main menu's and the game's settings panels (SettingsView, its toggles and sliders wired to
// SettingsController), the language dropdown (Localization over the canvas's texts), and the game's map button.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static partial class Scenes
{
    static partial void MenuSettings(GameObject canvas)
    {
        // The menu scene has no SettingsController of its own, so one is made here for the panel's
        // toggles and sliders to call.
        Settings(canvas, Kit.Add<SettingsController>(Kit.Obj("SettingsController")));
    }

    static partial void GameSettings(Game g)
    {
        g.camera.AddComponent<ColorCorrectionCurves>();
        var map = Kit.Add<OpenMapScr>(Kit.Button(g.canvas, "OpenMap", null, "Map").gameObject);
        map.GetComponent<Button>().onClick.AddListener(map.OpenMap);
        // The game scene reuses the SettingsController already there; TutorialEvolve makes one,
        // holding the camera, before calling GameSettings.
        Settings(g.canvas, Object.FindObjectOfType<SettingsController>());
    }

    /// <summary>The Settings button and its panel (with the language dropdown), and Localization over the canvas's texts.</summary>
    static void Settings(GameObject canvas, SettingsController sc)
    {
        var panel = Kit.Obj("SettingsPanel", canvas);
        Kit.Text(panel, "Title", "Settings");
        // Each toggle starts off. Its checkmark image is swapped by a ToggleSpriteSwap, and it
        // carries a ToggleSettingsView that SettingsView is given.
        ToggleSettingsView toggle(string name, string label, UnityAction<bool> set)
        {
            var t = Kit.Toggle(panel, name, false, set);
            Kit.Text(t.gameObject, "Label", label);
            var swap = Kit.Add<ToggleSpriteSwap>(t.gameObject, "tergetGraphic", Kit.Image(t.gameObject, "Checkmark"),
                "on", new Sprite { name = "On" }, "off", new Sprite { name = "Off" });
            // The swap reads the toggle's own state, so the listener ignores its bool argument.
            t.onValueChanged.AddListener(on => swap.SetSprite(t));
            return Kit.Add<ToggleSettingsView>(t.gameObject);
        }
        Slider slider(string name, string label, float min, float max, UnityAction<float> set)
        {
            // Each slider starts at its minimum; for example, sensitivity starts at 10 of its 10
            // to 200 range, and draw distance at 100.
            var s = Kit.Slider(panel, name, min, max, min, set);
            Kit.Text(s.gameObject, "Label", label);
            return s;
        }
        Kit.Add<SettingsView>(panel, "soundToggle", toggle("Sound", "Sound", sc.SetSound),
            "fogToggle", toggle("Fog", "Fog", sc.SetFogSetting),
            "colorCorrectionToggle", toggle("ColorCorrection", "Color correction", sc.SetColorCorrection),
            "reflectionsToggle", toggle("WaterReflection", "Water reflection", sc.SetWaterReflection),
            "waterQualitySlider", slider("WaterQuality", "Water quality", 0, 1, sc.SetWaterQuality),
            "sensitivitySlider", slider("Sensitivity", "Sensitivity", 10, 200, sc.SetSensitivity),
            "cameraFarSlider", slider("CameraFar", "Draw distance", 100, 1000, sc.SetCameraFarPlane),
            "graphicsQualitySlider", slider("GraphicsQuality", "Graphics quality", 0, 5, sc.SetGraphicsQuality));
        // Option index 0 is en-GB and 1 is ru. No callback is passed here because the listener
        // below needs Localization, which does not exist yet.
        var language = Kit.Dropdown(panel, "Language", new[] { "en-GB", "ru" }, null);
        Kit.Text(language.gameObject, "Label", "Language");
        Kit.Button(panel, "Back", () => panel.SetActive(false), "Back");
        Kit.Button(canvas, "Settings", () => panel.SetActive(true), "Settings");
        var copyWarning = Kit.Obj("BundlePanel", canvas);
        copyWarning.SetActive(false);
        // All texts are collected here, inactive ones included, so the panel's and the warning's
        // labels are localized too.
        var localization = Kit.Add<Localization>(Kit.Obj("Localization", canvas), "ru", new Font { name = "ru" },
            "en", new Font { name = "en" }, "panel", copyWarning, "allTexts", Texts(canvas.transform).ToArray(),
            "languageDropdown", language);
        // SetLocale receives the dropdown itself, not the index i.
        language.onValueChanged.AddListener(i => localization.SetLocale(language));
        // The panel is hidden last, once built, so only the Settings button shows it and Back
        // hides it again.
        panel.SetActive(false);
    }

    /// <summary>The texts under t, inactive ones too, as a scene's serialized list holds them.</summary>
    static IEnumerable<Text> Texts(Transform t)
    {
        // Enumerating a Transform yields its direct children, inactive ones too; the recursion
        // walks the whole subtree.
        var below = t.Cast<Transform>().SelectMany(Texts);
        var own = t.GetComponent<Text>();
        // The object's own Text comes before its descendants'. For example, a canvas with a Text
        // and a child Title gives [canvas text, Title].
        return own != null ? below.Prepend(own) : below;
    }
}
