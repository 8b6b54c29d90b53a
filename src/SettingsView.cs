/*
 * When the settings panel is enabled, copies the controller's current values into its four toggles
 * and four sliders, so the panel opens showing the stored settings.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsView : MonoBehaviour {

    [SerializeField]
    ToggleSettingsView soundToggle;
    [SerializeField]
    ToggleSettingsView fogToggle;
    [SerializeField]
    ToggleSettingsView colorCorrectionToggle;
    [SerializeField]
    ToggleSettingsView reflectionsToggle;
    [SerializeField]
    Slider waterQualitySlider;
    [SerializeField]
    Slider sensitivitySlider;
    [SerializeField]
    Slider cameraFarSlider;
    [SerializeField]
    Slider graphicsQualitySlider;

    void OnEnable()
    {
        // Reading Instance here finds or creates the controller if none exists yet. Assigning a
        // slider's value fires its onValueChanged event when the value changes.
        soundToggle.IsOn = SettingsController.Instance.ss.Sound;
        fogToggle.IsOn = SettingsController.Instance.ss.Fog;
        colorCorrectionToggle.IsOn = SettingsController.Instance.ss.ColorCorrection;
        reflectionsToggle.IsOn = SettingsController.Instance.ss.WaterReflection;
        waterQualitySlider.value = SettingsController.Instance.ss.WaterQuality;
        sensitivitySlider.value = SettingsController.Instance.ss.Sensitivity;
        cameraFarSlider.value = SettingsController.Instance.ss.CameraFarPlane;
        graphicsQualitySlider.value = SettingsController.Instance.ss.GraphicsQuality;
    }
}
