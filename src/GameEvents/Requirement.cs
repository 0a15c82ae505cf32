using System;
using System.Xml.Serialization;

/// <summary>
/// A requirement of a daily challenge: reach Amount of a stat.
/// </summary>
[Serializable]
[XmlType("Requirement")]
public class Requirement
{
    public enum TargetType
    {
        Wins,
        Hits,
        Singles,
        Doubles,
        Triples,
        HomeRuns,
        Runs,
        Walks,
        Steals
    }

    [XmlAttribute("Target")]
    public TargetType Target { get; set; }

    [XmlAttribute("Amount")]
    public int Amount { get; set; }
}
