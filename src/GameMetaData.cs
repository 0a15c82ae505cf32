using System;
using System.Xml.Serialization;

/// <summary>
/// The summary of a game that the server keeps beside it, for the user's game list: teams,
/// colours, score, inning and turn. The server's times and message count are set by the game list.
/// </summary>
[Serializable]
[XmlType("GameMetaData")]
public class GameMetaData : Serializable<GameMetaData>
{
    [XmlAttribute("ID")]
    public string ID { get; set; }

    [XmlAttribute("Matchup")]
    public MatchType Matchup { get; set; }

    [XmlAttribute("CompetitionID")]
    public string CompetitionID { get; set; }

    [XmlAttribute("HomeTeamUserID")]
    public string HomeTeamUserID { get; set; }

    [XmlAttribute("HomeTeamName")]
    public string HomeTeamName { get; set; }

    [XmlAttribute("HomeTeamPrimaryLightColor")]
    public string HomeTeamPrimaryLightColor { get; set; }

    [XmlAttribute("HomeTeamPrimaryDarkColor")]
    public string HomeTeamPrimaryDarkColor { get; set; }

    [XmlAttribute("HomeTeamScore")]
    public int HomeTeamScore { get; set; }

    [XmlAttribute("VisitingTeamUserID")]
    public string VisitingTeamUserID { get; set; }

    [XmlAttribute("VisitingTeamName")]
    public string VisitingTeamName { get; set; }

    [XmlAttribute("VisitingTeamPrimaryLightColor")]
    public string VisitingTeamPrimaryLightColor { get; set; }

    [XmlAttribute("VisitingTeamPrimaryDarkColor")]
    public string VisitingTeamPrimaryDarkColor { get; set; }

    [XmlAttribute("VisitingTeamScore")]
    public int VisitingTeamScore { get; set; }

    [XmlAttribute("Inning")]
    public int Inning { get; set; }

    [XmlAttribute("InningHalf")]
    public EInningHalf InningHalf { get; set; }

    [XmlAttribute("NextTurnUserID")]
    public string NextTurnUserID { get; set; }

    [XmlAttribute("Complete")]
    public bool Complete { get; set; }

    [XmlAttribute("ResignedBy")]
    public string ResignedBy { get; set; }

    // from the server's game record
    [XmlIgnore]
    public long LastNudgeTime { get; set; }

    [XmlIgnore]
    public long CreatedAt { get; set; }

    [XmlIgnore]
    public long UpdatedAt { get; set; }

    [XmlIgnore]
    public long MessageCount { get; set; }

    /// <summary>
    /// True while the game is going on and the next turn is the signed-in user's.
    /// </summary>
    public bool IsYourTurn()
    {
        return !Complete && NextTurnUserID == AppManager.Instance.UserData.ID;
    }
}
