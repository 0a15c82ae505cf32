using System;
using System.Xml.Serialization;

/// <summary>
/// The team's plan for its games: the IDs of its lineup in the order they bat.
/// </summary>
[Serializable]
[XmlType("Gameplan")]
public class Gameplan : Serializable<Gameplan>
{
    [XmlAttribute("BattingOrder")]
    public string[] BattingOrder { get; set; }
}
