/*
 * Serializes objects to XML strings or XElement trees and back with XmlSerializer. It writes no
 * xmlns declarations and leaves the XML declaration out of strings.
 */
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace UssManagement.Helpers
{
    /// <summary>
    /// Xml serialization of the dto objects
    /// </summary>
    public static class SerializationHelper
    {
        /// <summary>
        /// A single empty prefix and namespace pair tells XmlSerializer to omit the default xsi and
        /// xsd namespace attributes.
        /// </summary>
        private static readonly XmlSerializerNamespaces _emptyNamespaces = new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty });

        public static string SerializeObjectToXmlString<T>(T obj)
        {
            using (var stringWriter = new StringWriter())
            {
                using (var xmlWriter = XmlWriter.Create(stringWriter, new XmlWriterSettings { OmitXmlDeclaration = true }))
                {
                    new XmlSerializer(typeof(T)).Serialize(xmlWriter, obj, _emptyNamespaces);
                }

                // Read after the inner writer is disposed, because disposing flushes the buffered
                // XML into the string writer.
                return stringWriter.ToString();
            }
        }

        public static T DeserializeObjectFromXmlString<T>(string xml)
        {
            using (var stringReader = new StringReader(xml))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stringReader);
            }
        }

        public static XElement SerializeToXElement<T>(this T obj)
        {
            var document = new XDocument();
            using (var xmlWriter = document.CreateWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(xmlWriter, obj, _emptyNamespaces);
            }

            // The writer must be closed before Root is read, otherwise the document may still be
            // empty.
            return document.Root;
        }

        public static T Deserialize<T>(this XElement element)
        {
            using (var xmlReader = element.CreateReader())
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(xmlReader);
            }
        }
    }
}
