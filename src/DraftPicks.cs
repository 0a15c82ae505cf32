using System;
using System.Xml.Serialization;

/// <summary>
/// The kinds of draft pick a user can own.
/// </summary>
[Serializable]
[XmlType("DraftPicks")]
public class DraftPicks
{
    [XmlElement("DraftPick")]
    public DraftPick[] Items { get; set; }

    /// <summary>
    /// The draft pick with the given ID; null if none.
    /// </summary>
    public DraftPick FindByID(string id)
    {
        return Items == null ? null : Array.Find(Items, pick => pick.ID == id);
    }
}

[Serializable]
[XmlType("DraftPick")]
public class DraftPick
{
    /// <summary>
    /// "NumberOneDraftPick", "FirstRoundDraftPick", "SecondRoundDraftPick" or "LateRoundDraftPick".
    /// </summary>
    [XmlAttribute("ID")]
    public string ID { get; set; }
}
