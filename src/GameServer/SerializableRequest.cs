/*
 * Turns requests and responses into XML and back with XmlSerializer, through SerializableXml. Both
 * bases pass typeof(T) rather than the runtime type, so T sets the root element and members. The
 * written text has no XML declaration and no namespace declarations.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Base of every request the client posts: the request is sent as its own XML.
    /// </summary>
    [Serializable]
    public abstract class SerializableRequest<T> where T : SerializableRequest<T>
    {
        public string ToXml()
        {
            return SerializableXml.Write(typeof(T), this);
        }

        public static T FromXml(string xml)
        {
            return (T)SerializableXml.Read(typeof(T), xml);
        }
    }

    /// <summary>
    /// Base of every response the server sends back; ResponseStatus carries the outcome.
    /// </summary>
    [Serializable]
    public abstract class SerializableResponse<T> where T : SerializableResponse<T>
    {
        /// <summary>
        /// GameServerManager sets NETWORK_ERROR or SERVER_EXCEPTION here on a fresh response when
        /// the post fails or the answer does not parse.
        /// </summary>
        public ResponseStatus ResponseStatus {get; set;}

        public string ToXml()
        {
            return SerializableXml.Write(typeof(T), this);
        }

        public static T FromXml(string xml)
        {
            // Malformed XML makes Deserialize throw InvalidOperationException, which CoSendRequest
            // catches.
            return (T)SerializableXml.Read(typeof(T), xml);
        }
    }

    static class SerializableXml
    {
        public static string Write(Type type, object value)
        {
            StringBuilder text = new StringBuilder();
            // Leaving out the declaration makes the body start at the root element.
            using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                XmlSerializerNamespaces noNamespaces = new XmlSerializerNamespaces();
                // Mapping the empty prefix to the empty namespace stops the serializer from adding
                // xsi and xsd declarations to the root.
                noNamespaces.Add(string.Empty, string.Empty);
                new XmlSerializer(type).Serialize(writer, value, noNamespaces);
            }
            return text.ToString();
        }

        public static object Read(Type type, string xml)
        {
            using (StringReader reader = new StringReader(xml))
            {
                return new XmlSerializer(type).Deserialize(reader);
            }
        }
    }
}
