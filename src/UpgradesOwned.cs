using System;
using System.Xml.Serialization;

/// <summary>
/// The levels of the team upgrades a user has bought: one offense upgrade and three defense
/// upgrades, each from 0 (not owned) to MAX_LEVEL.
/// </summary>
[Serializable]
[XmlType("UpgradesOwned")]
public class UpgradesOwned : Serializable<UpgradesOwned>
{
    public const int MAX_LEVEL = 10;
    private const int UPGRADE_COUNT = 4;

    [XmlAttribute("Offense")]
    public int Offense { get; set; }

    [XmlAttribute("Infield")]
    public int Infield { get; set; }

    [XmlAttribute("Outfield")]
    public int Outfield { get; set; }

    [XmlAttribute("Pitching")]
    public int Pitching { get; set; }

    /// <summary>
    /// All levels against every upgrade at MAX_LEVEL, 0 to 1.
    /// </summary>
    public float GetUpgradesRatingCheckmarksPctOfMaxScore()
    {
        return (float)(Offense + Infield + Outfield + Pitching) / (UPGRADE_COUNT * MAX_LEVEL);
    }
}
