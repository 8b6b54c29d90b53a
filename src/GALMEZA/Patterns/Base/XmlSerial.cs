using System.IO;
using System.Xml.Serialization;

namespace GALMEZA.Patterns.Base {
    /// <summary>
    /// Reads objects from XML files.
    /// </summary>
    public static class XmlSerial {
        /// <summary>
        /// Deserializes the XML file at path (a full file path) into T.
        /// </summary>
        public static T ReadXml<T>(string path) {
            using (FileStream stream = File.OpenRead(path)) {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }
    }
}
