using System;
using System.Xml.Serialization;

/// <summary>
/// What a daily challenge asks for: its type says which games count (one game of a kind, or
/// stats summed over all games, or a challenge over other challenges).
/// </summary>
[Serializable]
[XmlType("Objective")]
public class Objective
{
    public enum ObjectiveType
    {
        Cumulative,
        Meta,
        GameSimulation,
        GameLeagueSimulation,
        GamePlayoffSimulation,
        GameTournamentSimulation,
        GamePrimeEventSimulation,
        GameFriend,
        GameRematch,
        GameRandomOpponent
    }

    [XmlAttribute("Type")]
    public ObjectiveType Type { get; set; }

    [XmlElement("Requirement")]
    public Requirement[] Requirements { get; set; }
}
