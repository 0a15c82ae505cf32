using System;
using System.Xml.Serialization;

/// <summary>
/// The part of an inning: Middle follows the top half.
/// </summary>
public enum EInningHalf
{
    Top,
    Middle,
    Bottom
}

/// <summary>
/// The state of play of a game: inning, count, outs, runners, line score, and the sim's running
/// totals shown on the debug page.
/// </summary>
[Serializable]
[XmlType("Scoreboard")]
public class ScoreboardData : Serializable<ScoreboardData>
{
    /// <summary>
    /// The ID a base holds when nobody is on it.
    /// </summary>
    public const string EMPTY_BASE = "-1";

    [XmlAttribute("Inning")]
    public int Inning { get; set; } = 1;

    [XmlAttribute("InningHalf")]
    public EInningHalf InningHalf { get; set; }

    [XmlAttribute("Outs")]
    public int Outs { get; set; }

    [XmlAttribute("Balls")]
    public int Balls { get; set; }

    [XmlAttribute("Strikes")]
    public int Strikes { get; set; }

    [XmlAttribute("PlayerOnFirst")]
    public string PlayerOnFirst { get; set; } = EMPTY_BASE;

    [XmlAttribute("PlayerOnSecond")]
    public string PlayerOnSecond { get; set; } = EMPTY_BASE;

    [XmlAttribute("PlayerOnThird")]
    public string PlayerOnThird { get; set; } = EMPTY_BASE;

    [XmlAttribute("VisitingTeamScore")]
    public int VisitingTeamScore { get; set; }

    [XmlAttribute("HomeTeamScore")]
    public int HomeTeamScore { get; set; }

    [XmlAttribute("VisitingTeamHits")]
    public int VisitingTeamHits { get; set; }

    [XmlAttribute("HomeTeamHits")]
    public int HomeTeamHits { get; set; }

    [XmlAttribute("VisitingTeamErrors")]
    public int VisitingTeamErrors { get; set; }

    [XmlAttribute("HomeTeamErrors")]
    public int HomeTeamErrors { get; set; }

    // running totals of the sim, for the debug page
    [XmlAttribute("HitsOnPulledBalls")]
    public int HitsOnPulledBalls { get; set; }

    [XmlAttribute("BallPulledFair")]
    public int BallPulledFair { get; set; }

    [XmlAttribute("HitsOnPushedBalls")]
    public int HitsOnPushedBalls { get; set; }

    [XmlAttribute("BallPushedFair")]
    public int BallPushedFair { get; set; }

    [XmlAttribute("WeakContactHits")]
    public int WeakContactHits { get; set; }

    [XmlAttribute("WeakContacts")]
    public int WeakContacts { get; set; }

    /// <summary>
    /// Sums of the batting averages and out rates the sim used; the debug page shows
    /// TotalBattingAverageUsed * 52 / TotalOutsAverageUsed as the hits expected.
    /// </summary>
    [XmlAttribute("TotalBattingAverageUsed")]
    public float TotalBattingAverageUsed { get; set; }

    [XmlAttribute("TotalOutsAverageUsed")]
    public float TotalOutsAverageUsed { get; set; }

    [XmlAttribute("ExpectedWalks")]
    public float ExpectedWalks { get; set; }

    [XmlAttribute("Walks")]
    public int Walks { get; set; }

    [XmlAttribute("Doubles")]
    public int Doubles { get; set; }

    [XmlAttribute("HRs")]
    public int HRs { get; set; }
}
