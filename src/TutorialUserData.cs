using System;
using System.Xml.Serialization;

/// <summary>
/// The team the user plays the tutorial game with.
/// </summary>
[Serializable]
[XmlType("TutorialUserData")]
public class TutorialUserData
{
    [XmlElement("RosterData")]
    public RosterData RosterData { get; set; }
}
