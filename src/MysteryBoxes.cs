using System;
using System.Xml.Serialization;

/// <summary>
/// The mystery boxes a user can get.
/// </summary>
[Serializable]
[XmlType("MysteryBoxes")]
public class MysteryBoxes
{
    [XmlElement("MysteryBox")]
    public MysteryBox[] Items { get; set; }

    /// <summary>
    /// The mystery box with the given ID; null if none.
    /// </summary>
    public MysteryBox FindByID(string id)
    {
        return Items == null ? null : Array.Find(Items, box => box.ID == id);
    }
}

[Serializable]
[XmlType("MysteryBox")]
public class MysteryBox
{
    [XmlAttribute("ID")]
    public string ID { get; set; }
}
