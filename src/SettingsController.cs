/*
 * Keeps the game's settings in a SettingsSerializable struct and applies them to audio, quality
 * level, camera, fog, colour correction and water. It stores them as XML in the persistent data
 * folder. On Awake the controller reads the file, and the loader hands the result back through
 * SettingsController.Instance.SetupSettings; when no file exists, the defaults are applied
 * instead. Each one-line UI setter changes a single field, then Save reapplies everything and
 * rewrites the file. SetupSettings calls into MySingleton, GameEvents.EventManager and
 * UserControl, so those must be reachable whenever settings load.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;


 [Serializable]
    [XmlRoot("Settings")]
    public struct SettingsSerializable
    {
        /// <summary>
        /// XmlSerializer writes each public field as an element named after it. Renaming a field
        /// leaves its saved value unread, and the field keeps its default of false or zero.
        /// </summary>
        public bool Sound;
        public bool Fog;
        public bool ColorCorrection;
        public bool WaterReflection;
        public int WaterQuality;
        public int Sensitivity;
        public float CameraFarPlane;
        public int GraphicsQuality;
        public SettingsSerializable(bool sound,bool  fog, bool colorCorrection, bool waterReflection, int waterQuality, int sensitivity, float cameraFarPlane, int graphicsQuality)
        {
            Sound = sound;
            Fog = fog;
            ColorCorrection = colorCorrection;
            WaterReflection = waterReflection;
            WaterQuality = waterQuality;
            Sensitivity = sensitivity;
            CameraFarPlane = cameraFarPlane;
            GraphicsQuality = graphicsQuality;
        }
    };

    static class SaveLoadSetting
    {
        static string fullPath
        {
            get
            {
                // Rebuilt on every access from the platform's persistent data folder.
                return Application.persistentDataPath + Path.DirectorySeparatorChar + filename;
            }
        }
        static readonly string filename = "settings.xml";

        public static void Save(SettingsSerializable seriatlSettings)
        {
            XmlSerializer formatter = new XmlSerializer(typeof(SettingsSerializable));
            // FileMode.Create truncates an existing file, so each save replaces the previous
            // contents entirely.
            FileStream stream = new FileStream(fullPath, FileMode.Create);
            formatter.Serialize(stream, seriatlSettings);
            stream.Close();
            Debug.Log("Serialization...");
            Debug.Log("fullPath = " + fullPath);
        }

        /// <summary>
        /// Returns false only when the file is missing. XML that fails to deserialize throws out of
        /// Load after the stream is closed.
        /// </summary>
        public static bool Load()
        {
            Debug.Log("Deserialization settings...");
            XmlSerializer formatter = new XmlSerializer(typeof(SettingsSerializable));
            if (!File.Exists(fullPath))
            {
                return false;
            }
            FileStream stream = new FileStream(fullPath, FileMode.Open);
            try
            {
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                // With no resolver, the reader fetches no external resources that the document
                // refers to.
                readerSettings.XmlResolver = null;
                XmlReader reader = XmlReader.Create(stream, readerSettings);

                SettingsSerializable serializedSettings = (SettingsSerializable)formatter.Deserialize(reader);
                // The loaded values are applied through the singleton rather than returned, which
                // is why Awake sets instance before calling Load.
                SettingsController.Instance.SetupSettings(serializedSettings);
            }
            finally
            {
                stream.Close();
            }
            return true;
        }
    }

    class SaveSettings
    {
    }

    /// <summary>
    /// Holds the player's settings (ss), applies them to the game and keeps them in settings.xml.
    /// The settings panel's toggles and sliders call the Set* methods at the end.
    /// </summary>
    public class SettingsController : MonoBehaviour
    {
        static SettingsController instance;

        public static SettingsController Instance
        {
            get
            {
                // Falls back to a scene search and then to a new GameObject, so callers always get
                // a controller. A newly added one runs its own Awake, which loads the file.
                if (instance == null)
                    instance = FindObjectOfType<SettingsController>();
                if (instance == null)
                    instance = new GameObject("SettingsController").AddComponent<SettingsController>();
                return instance;
            }
        }

        /// <summary>
        /// Defaults until settings.xml is read.
        /// </summary>
        public SettingsSerializable ss = new SettingsSerializable(true, true, false, true, 1, 100, 300f, 2);
        public Camera FPCamera;
        /// <summary>
        /// From the lowest quality up; WaterQuality picks one.
        /// </summary>
        public Material[] waterMaterials = new Material[0];

        public bool fog { get; private set; }
        bool underWater;

        void Awake()
        {
            instance = this;
            if (!SaveLoadSetting.Load())
                SetupSettings(ss);
        }

        void Start()
        {
            // Controls that subscribe in their OnEnable may come after this Awake.
            UserControl.SetSensetivity(ss.Sensitivity);
        }

        /// <summary>
        /// The camera that shows the world: the main camera, else the player's camera.
        /// </summary>
        public Camera GetNPCamera()
        {
            return Camera.main ? Camera.main : FPCamera;
        }

        public void SetupSettings(SettingsSerializable settings)
        {
            ss = settings;
            MySingleton.Instance.masterVolume = ss.Sound ? 1f : 0f;
            QualitySettings.SetQualityLevel(ss.GraphicsQuality);
            SetCameraFar(ss.CameraFarPlane);
            // Fog is always requested as enabled here; whether it shows depends on ss.Fog and the
            // under-water state remembered from the last SetFog call.
            SetFog(true, underWater);
            var colorCorrection = FPCamera ? FPCamera.GetComponent<UnityStandardAssets.ImageEffects.ColorCorrectionCurves>() : null;
            if (colorCorrection) colorCorrection.enabled = ss.ColorCorrection;
            if (waterMaterials.Length > 0)
                GameEvents.EventManager.Instance.SetWaterMaterial(waterMaterials[Mathf.Clamp(ss.WaterQuality, 0, waterMaterials.Length - 1)]);
            GameEvents.EventManager.Instance.SetWaterReflection(ss.WaterReflection);
            UserControl.SetSensetivity(ss.Sensitivity);
        }

        /// <summary>
        /// The preset is a QualitySettings level; 4 is the low one.
        /// </summary>
        public void SetSettings(int qualityPreset)
        {
            // Unlike the one-line setters, this method and SetCameraFar change ss without writing
            // the file; the next Save stores the change.
            ss.GraphicsQuality = qualityPreset;
            QualitySettings.SetQualityLevel(qualityPreset);
        }

        public void SetCameraFar(float far)
        {
            ss.CameraFarPlane = far;
            if (FPCamera) FPCamera.farClipPlane = far;
        }

        /// <summary>
        /// Fog shows when enabled and the Fog setting is on, and under water whatever the setting.
        /// </summary>
        public void SetFog(bool enable, bool underWater)
        {
            this.underWater = underWater;
            // Example: with the Fog setting off, enable true and underWater true, fog becomes
            // true.
            fog = enable && (ss.Fog || underWater);
            Debug.Log("Fog " + (fog ? "on" : "off") + (underWater ? ", under water" : ""));
        }

        public void SetSound(bool state) { ss.Sound = state; Save(); }
        public void SetFogSetting(bool state) { ss.Fog = state; Save(); }
        public void SetColorCorrection(bool state) { ss.ColorCorrection = state; Save(); }
        public void SetWaterReflection(bool state) { ss.WaterReflection = state; Save(); }
        /// <summary>
        /// The cast truncates slider values, so 2.9 becomes 2.
        /// </summary>
        public void SetWaterQuality(float value) { ss.WaterQuality = (int)value; Save(); }
        public void SetSensitivity(float value) { ss.Sensitivity = (int)value; Save(); }
        public void SetCameraFarPlane(float value) { ss.CameraFarPlane = value; Save(); }
        public void SetGraphicsQuality(float value) { ss.GraphicsQuality = (int)value; Save(); }

        /// <summary>
        /// Applies every setting first, then writes the whole struct.
        /// </summary>
        void Save()
        {
            SetupSettings(ss);
            SaveLoadSetting.Save(ss);
        }
    }
