/*
 * Wraps XmlSerializer in four generic helpers that turn an object of type T into XML and back,
 * either as an in-memory string or as a file at a given path. Each call builds a new serializer
 * for typeof(T), so the type read must match the type written.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace NorsaNex.LoadSaveAndSerialise
{
    public static class LoadSaveSerialiseXml
    {
        public static string SerializeToString<T>(T o)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
            StringBuilder sb = new StringBuilder();
            xmlSerializer.Serialize(XmlWriter.Create(sb), o);
            return sb.ToString();
        }

        public static T DeserializeFromString<T>(string serializedData)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
            return (T)xmlSerializer.Deserialize(XmlReader.Create(new StringReader(serializedData)));
        }

        public static T LoadFileViaPath<T>(string name)
        {

            XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
            T t;
            // The using block disposes the reader even if deserialization throws; the file must
            // exist and its XML root must match T.
            using (XmlReader reader = XmlReader.Create(name))
            {
                t = (T)xmlSerializer.Deserialize(reader);
                reader.Close();
            }

            return t;
        }

        public static void SaveFileViaPath<T>(T o, string name)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
            // File output is indented, and newline characters are written as character entities so
            // they survive a reload.
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.NewLineHandling = NewLineHandling.Entitize;
            settings.Indent = true;


            using (XmlWriter writer = XmlWriter.Create(name, settings))
            {
                xmlSerializer.Serialize(writer, o);
                writer.Close();
            }

        }

    }
}
