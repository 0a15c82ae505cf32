using System;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// What happened in the current half inning: the counts of the batting team and a line per play.
/// </summary>
[Serializable]
[XmlType("InningLogEntry")]
public class InningLogEntry : Serializable<InningLogEntry>
{
    [XmlAttribute("HitsCount")]
    public int HitsCount { get; set; }

    [XmlAttribute("SinglesCount")]
    public int SinglesCount { get; set; }

    [XmlAttribute("DoublesCount")]
    public int DoublesCount { get; set; }

    [XmlAttribute("TriplesCount")]
    public int TriplesCount { get; set; }

    [XmlAttribute("HomeRunsCount")]
    public int HomeRunsCount { get; set; }

    [XmlAttribute("RunsCount")]
    public int RunsCount { get; set; }

    [XmlAttribute("WalksCount")]
    public int WalksCount { get; set; }

    [XmlAttribute("StealsCount")]
    public int StealsCount { get; set; }

    [XmlElement("Play")]
    public List<string> Plays { get; set; } = new List<string>();
}
