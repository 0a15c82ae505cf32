using System;
using System.Xml.Serialization;

/// <summary>
/// The kinds of league a user can join.
/// </summary>
[Serializable]
[XmlType("LeagueConfigs")]
public class LeagueConfigs
{
    [XmlElement("LeagueConfig")]
    public LeagueConfig[] Items { get; set; }

    /// <summary>
    /// The league kind with the given ID; null if none.
    /// </summary>
    public LeagueConfig GetByID(string id)
    {
        return Items == null ? null : Array.Find(Items, config => config.ID == id);
    }
}

/// <summary>
/// A kind of league: its size, how long it runs, its entry fees and the payoff tables (by mapping)
/// of its games.
/// </summary>
[Serializable]
[XmlType("LeagueConfig")]
public class LeagueConfig
{
    [XmlAttribute("ID")]
    public string ID { get; set; }

    [XmlAttribute("TotalUsers")]
    public int TotalUsers { get; set; }

    [XmlAttribute("TimeLimitInHours")]
    public int TimeLimitInHours { get; set; }

    [XmlAttribute("EntryFeeSoftCurrency")]
    public int EntryFeeSoftCurrency { get; set; }

    [XmlAttribute("EntryFeeHardCurrency")]
    public int EntryFeeHardCurrency { get; set; }

    [XmlAttribute("EndOfGameRewardPayoffMappingWin")]
    public int EndOfGameRewardPayoffMappingWin { get; set; }

    [XmlAttribute("EndOfGameRewardPayoffMappingLoss")]
    public int EndOfGameRewardPayoffMappingLoss { get; set; }
}
