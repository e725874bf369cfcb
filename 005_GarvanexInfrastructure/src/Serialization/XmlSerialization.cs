using System;
using System.Collections.Concurrent;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Garvanex.Infrastructure.Serialization
{
    /// <summary>Objects to and from XML text, and the text to and from the bytes it is stored as.</summary>
    public static class XmlSerialization
    {
        private static readonly ConcurrentDictionary<Type, XmlSerializer> Serializers = new ConcurrentDictionary<Type, XmlSerializer>();

        private static XmlSerializer GetSerializer(Type type)
        {
            return Serializers.GetOrAdd(type, x => new XmlSerializer(x));
        }

        /// <summary>The object as XML text; null gives null.</summary>
        public static string SerializeXml<T>(this T value)
        {
            if (value == null)
                return null;

            var settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
            using (var writer = new StringWriter())
            using (var xmlWriter = XmlWriter.Create(writer, settings))
            {
                GetSerializer(value.GetType()).Serialize(xmlWriter, value);
                xmlWriter.Flush();
                return writer.ToString();
            }
        }

        /// <summary>The object the XML text describes; text that is not one throws.</summary>
        public static T DeserializeXml<T>(this string xml)
        {
            using (var reader = new StringReader(xml))
                return (T)GetSerializer(typeof(T)).Deserialize(reader);
        }

        /// <summary>False, with the default value, when the text is empty or does not describe a <typeparamref name="T"/>.</summary>
        public static bool TryDeserializeXml<T>(this string xml, out T value)
        {
            value = default(T);
            if (string.IsNullOrWhiteSpace(xml))
                return false;

            try
            {
                value = xml.DeserializeXml<T>();
                return true;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
            catch (XmlException)
            {
                return false;
            }
        }

        /// <summary>The text as UTF-8 bytes.</summary>
        public static byte[] GetBytes(this string text)
        {
            return text == null ? null : Encoding.UTF8.GetBytes(text);
        }

        /// <summary>UTF-8 bytes as text.</summary>
        public static string GetString(this byte[] bytes)
        {
            return bytes == null ? null : Encoding.UTF8.GetString(bytes);
        }
    }
}
