using System;
using System.Xml.Serialization;

/// <summary>
/// The slots of a team's roster. The starting lineup (Catcher to DesignatedHitter) bats; the bench
/// slots hold the subs; the pitchers come last. Inactive marks a player who holds no slot.
/// </summary>
public enum ERosterPositionType
{
    Inactive = -1,
    Catcher,
    FirstBase,
    SecondBase,
    ThirdBase,
    Shortstop,
    LeftField,
    CenterField,
    RightField,
    /// <summary>
    /// The last of the fielders, the same slot as RightField: loops over the fielders run from
    /// Catcher up to it. As that value has two names, the enum is kept out of XML and text.
    /// </summary>
    FD_RightFielder = RightField,
    DesignatedHitter,
    SSBenchSlot1,
    SSBenchSlot2,
    SSBenchSlot3,
    StartingPitcher,
    ReliefPitcher1,
    ReliefPitcher2
}

/// <summary>
/// A team's roster: the ID of the player in each slot. The checkmark scores rate the roster as a
/// fraction (0 to 1) of the best possible ratings, for the team comparison.
/// </summary>
[Serializable]
[XmlType("RosterData")]
public class RosterData : Serializable<RosterData>
{
    [XmlAttribute("Catcher")]
    public string Catcher { get; set; }

    [XmlAttribute("FirstBase")]
    public string FirstBase { get; set; }

    [XmlAttribute("SecondBase")]
    public string SecondBase { get; set; }

    [XmlAttribute("ThirdBase")]
    public string ThirdBase { get; set; }

    [XmlAttribute("Shortstop")]
    public string Shortstop { get; set; }

    [XmlAttribute("LeftField")]
    public string LeftField { get; set; }

    [XmlAttribute("CenterField")]
    public string CenterField { get; set; }

    [XmlAttribute("RightField")]
    public string RightField { get; set; }

    [XmlAttribute("DesignatedHitter")]
    public string DesignatedHitter { get; set; }

    // the bench: SSBenchSlot1..3
    [XmlAttribute("Sub1")]
    public string Sub1 { get; set; }

    [XmlAttribute("Sub2")]
    public string Sub2 { get; set; }

    [XmlAttribute("Sub3")]
    public string Sub3 { get; set; }

    [XmlAttribute("StartingPitcher")]
    public string StartingPitcher { get; set; }

    [XmlAttribute("ReliefPitcher1")]
    public string ReliefPitcher1 { get; set; }

    [XmlAttribute("ReliefPitcher2")]
    public string ReliefPitcher2 { get; set; }

    /// <summary>
    /// Null for Inactive and for an empty slot.
    /// </summary>
    public string GetID(ERosterPositionType position)
    {
        switch (position)
        {
            case ERosterPositionType.Catcher: return Catcher;
            case ERosterPositionType.FirstBase: return FirstBase;
            case ERosterPositionType.SecondBase: return SecondBase;
            case ERosterPositionType.ThirdBase: return ThirdBase;
            case ERosterPositionType.Shortstop: return Shortstop;
            case ERosterPositionType.LeftField: return LeftField;
            case ERosterPositionType.CenterField: return CenterField;
            case ERosterPositionType.RightField: return RightField;
            case ERosterPositionType.DesignatedHitter: return DesignatedHitter;
            case ERosterPositionType.SSBenchSlot1: return Sub1;
            case ERosterPositionType.SSBenchSlot2: return Sub2;
            case ERosterPositionType.SSBenchSlot3: return Sub3;
            case ERosterPositionType.StartingPitcher: return StartingPitcher;
            case ERosterPositionType.ReliefPitcher1: return ReliefPitcher1;
            case ERosterPositionType.ReliefPitcher2: return ReliefPitcher2;
            default: return null;
        }
    }

    /// <summary>
    /// Puts the player into the slot; Inactive holds nothing and is ignored.
    /// </summary>
    public void SetID(ERosterPositionType position, string id)
    {
        switch (position)
        {
            case ERosterPositionType.Catcher: Catcher = id; break;
            case ERosterPositionType.FirstBase: FirstBase = id; break;
            case ERosterPositionType.SecondBase: SecondBase = id; break;
            case ERosterPositionType.ThirdBase: ThirdBase = id; break;
            case ERosterPositionType.Shortstop: Shortstop = id; break;
            case ERosterPositionType.LeftField: LeftField = id; break;
            case ERosterPositionType.CenterField: CenterField = id; break;
            case ERosterPositionType.RightField: RightField = id; break;
            case ERosterPositionType.DesignatedHitter: DesignatedHitter = id; break;
            case ERosterPositionType.SSBenchSlot1: Sub1 = id; break;
            case ERosterPositionType.SSBenchSlot2: Sub2 = id; break;
            case ERosterPositionType.SSBenchSlot3: Sub3 = id; break;
            case ERosterPositionType.StartingPitcher: StartingPitcher = id; break;
            case ERosterPositionType.ReliefPitcher1: ReliefPitcher1 = id; break;
            case ERosterPositionType.ReliefPitcher2: ReliefPitcher2 = id; break;
            default: break;
        }
    }

    /// <summary>
    /// Hitting ratings of the starting lineup against the best possible (10 each).
    /// </summary>
    public float GetHittingRatingCheckmarksPctOfMaxScore()
    {
        return GetLineupPctOfMaxScore(true);
    }

    /// <summary>
    /// Power ratings of the starting lineup against the best possible (10 each).
    /// </summary>
    public float GetPowerRatingCheckmarksPctOfMaxScore()
    {
        return GetLineupPctOfMaxScore(false);
    }

    /// <summary>
    /// Arm, control and stuff of the given pitcher against the best possible (30). The pitcher is
    /// looked up by ID, so it may belong to either team; an unknown ID scores 0.
    /// </summary>
    public float GetStartingPitcherCheckmarkPctOfMaxScore(string pitcherID)
    {
        return (float)GetPitchingRatingsSum(pitcherID) / (3 * PlayerData.MAX_RATING);
    }

    /// <summary>
    /// Arm, control and stuff of both relief pitchers against the best possible (60).
    /// </summary>
    public float GetBullpenRatingCheckmarksPctOfMaxScore()
    {
        int iSum = GetPitchingRatingsSum(ReliefPitcher1) + GetPitchingRatingsSum(ReliefPitcher2);
        return (float)iSum / (2 * 3 * PlayerData.MAX_RATING);
    }

    /// <summary>
    /// An empty slot or an unknown player scores 0.
    /// </summary>
    private float GetLineupPctOfMaxScore(bool bHitting)
    {
        int iSum = 0;
        int iSlots = 0;
        for (ERosterPositionType position = ERosterPositionType.Catcher; position <= ERosterPositionType.DesignatedHitter; position++)
        {
            iSlots++;
            PlayerData player = AppManager.Instance.PlayerDataList.getByID(GetID(position));
            if (player != null)
            {
                iSum += bHitting ? player.HittingRating : player.PowerRating;
            }
        }
        return (float)iSum / (iSlots * PlayerData.MAX_RATING);
    }

    private static int GetPitchingRatingsSum(string pitcherID)
    {
        PlayerData pitcher = AppManager.Instance.PlayerDataList.getByID(pitcherID);
        if (pitcher == null)
        {
            return 0;
        }
        return pitcher.ArmRating + pitcher.ControlRating + pitcher.StuffRating;
    }
}
