using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace NorsaNex.LoadSaveAndSerialise
{
    /// <summary>
    /// XML helpers built on XmlSerializer for strings and files.
    /// </summary>
    public static class LoadSaveSerialiseXml
    {
        public static string SerializeToString<T>(T o)
        {
            Type type = typeof(T);
            XmlSerializer xmlSerializer = new XmlSerializer(type);
            StringBuilder sb = new StringBuilder();
            // The XmlWriter is never flushed or disposed here, so the builder may not hold all the
            // output when read.
            xmlSerializer.Serialize(XmlWriter.Create(sb), o);
            return sb.ToString();
        }

        public static T DeserializeFromString<T>(string serializedData)
        {
            Type type = typeof(T);
            XmlSerializer xmlSerializer = new XmlSerializer(type);
            // Throws on malformed XML or when the root does not match T.
            T t = (T)xmlSerializer.Deserialize(XmlReader.Create(new StringReader(serializedData)));
            return t;
        }

        public static T LoadFileViaPath<T>(string name)
        {

            Type type = typeof(T);
            XmlSerializer xmlSerializer = new XmlSerializer(type);
            T t;
            // The using block closes the file even when deserialising throws.
            using (XmlReader reader = XmlReader.Create(name))
            {
                t = (T)xmlSerializer.Deserialize(reader);
                reader.Close();
            }

            return t;
        }

        public static void SaveFileViaPath<T>(T o, string name)
        {
            Type type = typeof(T);
            XmlSerializer xmlSerializer = new XmlSerializer(type);
            XmlWriterSettings settings = new XmlWriterSettings();
            // Newlines in values are written as entities so they survive a reload unchanged.
            settings.NewLineHandling = NewLineHandling.Entitize;
            settings.Indent = true;


            // Creates or overwrites the file at the path; a missing directory throws.
            using (XmlWriter writer = XmlWriter.Create(name, settings))
            {
                xmlSerializer.Serialize(writer, o);
                writer.Close();
            }

        }

    }
}
