/*
 * Holds one string per menu, each read from or written to an XML attribute by XmlSerializer. The
 * XmlAttribute name, not the property name, sets the XML name, so a property can be renamed
 * safely, but changing an attribute name stops existing XML from loading into it.
 */
using System;
using System.Xml.Serialization;

/// <summary>
/// The state names that a deep link ("fb...://state") may carry, one per menu it opens.
/// </summary>
[Serializable]
[XmlType("DeepLinkingData")]
public class DeepLinkingData
{
    /// <summary>
    /// An attribute missing from the XML leaves its property null, since no property here has an
    /// initializer.
    /// </summary>
    [XmlAttribute("DraftPicks")]
    public string DraftPicks { get; set; }

    [XmlAttribute("FreeAgents")]
    public string FreeAgents { get; set; }

    [XmlAttribute("FranchisePlayers")]
    public string FranchisePlayers { get; set; }

    [XmlAttribute("StoreUpgrades")]
    public string StoreUpgrades { get; set; }

    [XmlAttribute("StoreUniforms")]
    public string StoreUniforms { get; set; }

    [XmlAttribute("Boosts")]
    public string Boosts { get; set; }

    [XmlAttribute("ThreePlayerPacks")]
    public string ThreePlayerPacks { get; set; }

    [XmlAttribute("Events")]
    public string Events { get; set; }

    [XmlAttribute("Leagues")]
    public string Leagues { get; set; }

    [XmlAttribute("Tournaments")]
    public string Tournaments { get; set; }

    [XmlAttribute("Settings")]
    public string Settings { get; set; }

    [XmlAttribute("Gameplan")]
    public string Gameplan { get; set; }

    [XmlAttribute("Clubs")]
    public string Clubs { get; set; }

    /// <summary>
    /// The attribute name must match the XML in case and spelling; ClubEvent is singular, unlike
    /// Clubs.
    /// </summary>
    [XmlAttribute("ClubEvent")]
    public string ClubEvent { get; set; }

    [XmlAttribute("TradingBlock")]
    public string TradingBlock { get; set; }

    [XmlAttribute("MysteryBox")]
    public string MysteryBox { get; set; }

    [XmlAttribute("Stadiums")]
    public string Stadiums { get; set; }

    [XmlAttribute("Endorsements")]
    public string Endorsements { get; set; }
}
