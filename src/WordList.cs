using System;
using System.Xml.Serialization;

/// <summary>
/// A list of words (bad words, nickname parts), read from Resources/Config by LoadConfigs.
/// </summary>
[Serializable]
[XmlType("WordList")]
[XmlRoot("WordList")]
public class WordList : Serializable<WordList>
{
    [XmlElement("Word")]
    public string[] Words { get; set; }
}
