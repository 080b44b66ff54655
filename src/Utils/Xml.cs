/*
 * Turns objects into XML text with XmlSerializer and back. Regex helpers strip the XML declaration
 * and the xsi/xsd namespace attributes that the serializer adds to the root element.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;

namespace FeliCaProxyService.Utils
{
    class Xml
    {
        public static object DeserializeFromXml(Type type, string xml)
        {
            XmlSerializer serializer = new XmlSerializer(type);
            using (StringReader reader = new StringReader(xml))
            {
                return serializer.Deserialize(reader);
            }
        }

        public static string SerializeToXml(Type type, object obj)
        {
            XmlSerializer serializer = new XmlSerializer(type);
            using (MemoryStream stream = new MemoryStream())
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                // UTF8Encoding(false) writes no byte-order mark, so the string decoded below does
                // not begin with a BOM character.
                settings.Encoding = new UTF8Encoding(false);
                settings.Indent = true;
                using (XmlWriter writer = XmlWriter.Create(stream, settings))
                {
                    serializer.Serialize(writer, obj);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        public static string RemoveXmlDeclaration(string xml)
        {
            // Matches only at the very start, including leading whitespace and the whitespace
            // after the declaration.
            return Regex.Replace(xml, @"^\s*<\?xml[^>]*\?>\s*", "");
        }

        public static string RemoveXmlScheme(string xml)
        {
            return Regex.Replace(xml, @"\s+xmlns:(xsi|xsd)=""[^""]*""", "");
        }
    }
}
