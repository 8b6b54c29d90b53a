using System.IO;
using System.Xml.Serialization;

namespace GALMEZA.Patterns.Base {
    /// <summary>
    /// Reads objects from XML files.
    /// </summary>
    public static class XmlSerial {
        /// <summary>
        /// Deserializes the XML file at path (a full file path) into T; a missing file gives a new,
        /// empty T.
        /// </summary>
        public static T ReadXml<T>(string path) where T : new() {
            if (!File.Exists(path))
                return new T();
            using (FileStream stream = File.OpenRead(path)) {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }
    }
}
