using System;
using System.Xml.Serialization;

/// <summary>
/// A batting boost offered before a game: its hitting points are added to each of the team's
/// batters for the game.
/// </summary>
[Serializable]
[XmlType("BattingBoost")]
public class BattingBoost
{
    [XmlAttribute("ID")]
    public string ID { get; set; }

    [XmlAttribute("HittingBonus")]
    public int HittingBonus { get; set; }

    [XmlAttribute("Cost")]
    public int Cost { get; set; }

    [XmlAttribute("CurrencyType")]
    public ECurrencyType CurrencyType { get; set; }
}
