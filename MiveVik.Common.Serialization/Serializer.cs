using System.Text;
using System.IO;
using System.Xml;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace MiveVik.Common.Serialization
{
    /// <summary>
    /// Two mappings that do not mix: text from Serialize reads back only through Deserialize, and
    /// text from SerializeLinqToXml only through DeserializeLinqFromXml.
    /// </summary>
    public class Serializer
    {
        /// <summary>
        /// A serializer
        /// </summary>
        public static string Serialize<T>(T obj)
        {
            XmlSerializer xs = new XmlSerializer(typeof(T));
            // StringWriter produces a UTF-16 declaration in the XML header, whatever encoding the
            // text is later stored in.
            StringWriter sw = new StringWriter();
            xs.Serialize(sw, obj);
            return sw.ToString();
        }

        /// <summary>
        /// A deserializer
        /// </summary>
        public static T Deserialize<T>(string xml)
        {
            XmlSerializer xs = new XmlSerializer(typeof(T));
            StringReader sr = new StringReader(xml);
            return (T)xs.Deserialize(sr);
        }

        /// <summary>
        /// A serializer that uses the LinqToXML method
        /// </summary>
        public static string SerializeLinqToXml<T>(T linqObject)
        {
            // Tell it what kind of serializer will be used, what type of container will be used
            DataContractSerializer linqSerializer = new DataContractSerializer(linqObject.GetType());

            // An output to be created
            StringBuilder output = new StringBuilder();
            XmlWriter writer = XmlWriter.Create(output);
            linqSerializer.WriteObject(writer, linqObject);
            // Close flushes the writer; reading output before it can return partial or empty text.
            writer.Close();

            return output.ToString();
        }

        /// <summary>
        /// A deserializer that uses LinqToXML
        /// </summary>
        public static T DeserializeLinqFromXml<T>(string input)
        {
            DataContractSerializer linqDeserializer = new DataContractSerializer(typeof(T));
            StringReader theReader = new StringReader(input);
            XmlReader reader = XmlReader.Create(theReader);
            // The true argument checks that the root element matches the contract name of T, so
            // mismatched XML throws rather than returning a default.
            T linqObject = (T)linqDeserializer.ReadObject(reader, true);
            reader.Close();
            return linqObject;
        }

    }
}
