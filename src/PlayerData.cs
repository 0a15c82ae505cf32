using System;
using System.Xml.Serialization;

/// <summary>
/// The position a player naturally plays.
/// </summary>
public enum EPlayerPosition
{
    Catcher,
    FirstBase,
    SecondBase,
    ThirdBase,
    Shortstop,
    LeftField,
    CenterField,
    RightField,
    DesignatedHitter,
    StartingPitcher,
    ReliefPitcher
}

/// <summary>
/// The hand a player bats (batters) or throws (pitchers) with; Both is a switch hitter.
/// </summary>
public enum EHandedness
{
    Left,
    Right,
    Both
}

/// <summary>
/// One player of the players' data file. Ratings run from 1 to MAX_RATING.
/// </summary>
[Serializable]
[XmlType("PlayerData")]
public class PlayerData
{
    public const int MAX_RATING = 10;

    [XmlAttribute("ID")]
    public string ID { get; set; }

    [XmlAttribute("Firstname")]
    public string Firstname { get; set; }

    [XmlAttribute("Lastname")]
    public string Lastname { get; set; }

    [XmlAttribute("PlayerPosition")]
    public EPlayerPosition PlayerPosition { get; set; }

    [XmlAttribute("Handedness")]
    public EHandedness Handedness { get; set; }

    // batting ratings
    [XmlAttribute("HittingRating")]
    public int HittingRating { get; set; }

    [XmlAttribute("PowerRating")]
    public int PowerRating { get; set; }

    [XmlAttribute("SpeedRating")]
    public int SpeedRating { get; set; }

    // pitching ratings
    [XmlAttribute("ArmRating")]
    public int ArmRating { get; set; }

    [XmlAttribute("ControlRating")]
    public int ControlRating { get; set; }

    [XmlAttribute("StuffRating")]
    public int StuffRating { get; set; }

    [XmlAttribute("PrimePlayer")]
    public bool PrimePlayer { get; set; }

    [XmlAttribute("LegendPlayer")]
    public bool LegendPlayer { get; set; }

    /// <summary>
    /// The rounded mean of the three ratings of the player's role (batting or pitching), on the
    /// same 1-10 scale.
    /// </summary>
    [XmlIgnore]
    public int OverallRating
    {
        get
        {
            int iSum = IsBatter() ? HittingRating + PowerRating + SpeedRating : ArmRating + ControlRating + StuffRating;
            return (int)Math.Round(iSum / 3.0, MidpointRounding.AwayFromZero);
        }
    }

    public bool IsBatter()
    {
        return PlayerPosition != EPlayerPosition.StartingPitcher && PlayerPosition != EPlayerPosition.ReliefPitcher;
    }

    /// <summary>
    /// The player's photo is named after the player's ID.
    /// </summary>
    public string ImageName()
    {
        return ID;
    }
}
