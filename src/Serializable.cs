using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Base of the game's XML data classes: an object is written as its own XML and read back from it.
/// </summary>
[Serializable]
public abstract class Serializable<T> where T : Serializable<T>
{
    public string ToXML()
    {
        StringBuilder text = new StringBuilder();
        using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
        {
            XmlSerializerNamespaces noNamespaces = new XmlSerializerNamespaces();
            noNamespaces.Add(string.Empty, string.Empty);
            new XmlSerializer(typeof(T)).Serialize(writer, this, noNamespaces);
        }
        return text.ToString();
    }

    public static T FromXML(string xml)
    {
        using (StringReader reader = new StringReader(xml))
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }
    }
}
