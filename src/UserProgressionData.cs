using System;
using System.Xml.Serialization;

/// <summary>
/// Where the user stands in the division ladder: the division, its wins, the playoffs, and what
/// the last game changed (the Just... flags).
/// </summary>
[Serializable]
[XmlType("UserProgressionData")]
public class UserProgressionData : Serializable<UserProgressionData>
{
    [XmlAttribute("DivisionRank")]
    public int DivisionRank { get; set; }

    [XmlAttribute("DivisionWins")]
    public int DivisionWins { get; set; }

    [XmlAttribute("CurrentlyInPlayoffs")]
    public bool CurrentlyInPlayoffs { get; set; }

    [XmlAttribute("PlayoffWins")]
    public int PlayoffWins { get; set; }

    [XmlAttribute("PlayoffLosses")]
    public int PlayoffLosses { get; set; }

    [XmlAttribute("DivisionRankForMostRecentPlayoffWin")]
    public int DivisionRankForMostRecentPlayoffWin { get; set; }

    [XmlAttribute("JustMadePlayoffs")]
    public bool JustMadePlayoffs { get; set; }

    [XmlAttribute("JustLostPlayoffs")]
    public bool JustLostPlayoffs { get; set; }

    [XmlAttribute("JustWonPlayoffsAndGotPromoted")]
    public bool JustWonPlayoffsAndGotPromoted { get; set; }

    [XmlAttribute("JustWonPlayoffsForHighestDivChampionship")]
    public bool JustWonPlayoffsForHighestDivChampionship { get; set; }

    /// <summary>
    /// The XML as last read from or written to the server; null before either.
    /// </summary>
    private string savedXml;

    /// <summary>
    /// Whether the progression changed since it was last read from or written to the server.
    /// </summary>
    public bool IsDirty()
    {
        return ToXML() != savedXml;
    }

    /// <summary>
    /// Called when the progression has just been read from or written to the server.
    /// </summary>
    public void MarkClean()
    {
        savedXml = ToXML();
    }
}
