using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;


 [Serializable]
    [XmlRoot("Settings")]
    public struct SettingsSerializable
    {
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
                return Application.persistentDataPath + Path.DirectorySeparatorChar + filename;
            }
        }
        static readonly string filename = "settings.xml";

        public static void Save(SettingsSerializable seriatlSettings)
        {
            XmlSerializer formatter = new XmlSerializer(typeof(SettingsSerializable));
            FileStream stream = new FileStream(fullPath, FileMode.Create);
            formatter.Serialize(stream, seriatlSettings);
            stream.Close();
            Debug.Log("Serialization...");
            Debug.Log("fullPath = " + fullPath);
        }

        public static bool Load()
        {
            Debug.Log("Deserialization settings...");
            XmlSerializer formatter = new XmlSerializer(typeof(SettingsSerializable));
            if (!File.Exists(fullPath))
            {
                return false;
            }
            FileStream stream = new FileStream(fullPath, FileMode.Open);
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            readerSettings.XmlResolver = null;
            XmlReader reader = XmlReader.Create(stream, readerSettings);

            SettingsSerializable serializedSettings = (SettingsSerializable)formatter.Deserialize(reader);
            SettingsController.Instance.SetupSettings(serializedSettings);
            stream.Close();
            return true;
        }
    }

    class SaveSettings
    {
    }
