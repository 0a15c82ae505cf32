using System;
using System.Xml.Serialization;

/// <summary>
/// The progression divisions, by rank: 0 is the top division.
/// </summary>
[Serializable]
[XmlType("ProgressionDivisions")]
public class ProgressionDivisions
{
    [XmlElement("ProgressionDivision")]
    public ProgressionDivision[] Items { get; set; }

    /// <summary>
    /// The division of the given rank; null if none.
    /// </summary>
    public ProgressionDivision getByRank(int rank)
    {
        return Items == null ? null : Array.Find(Items, division => division.Rank == rank);
    }
}

/// <summary>
/// One division: its name and icon, the wins that reach and complete its playoffs, the reward
/// payoff tables (by mapping) of its games and the rewards for winning its championship.
/// </summary>
[Serializable]
[XmlType("ProgressionDivision")]
public class ProgressionDivision
{
    [XmlAttribute("Rank")]
    public int Rank { get; set; }

    [XmlAttribute("Name")]
    public string Name { get; set; }

    [XmlAttribute("IconName")]
    public string IconName { get; set; }

    [XmlAttribute("WinsToReachPlayoffs")]
    public int WinsToReachPlayoffs { get; set; }

    [XmlAttribute("WinsToCompletePlayoffs")]
    public int WinsToCompletePlayoffs { get; set; }

    [XmlAttribute("WinGameRewardTable")]
    public int WinGameRewardTable { get; set; }

    [XmlAttribute("LoseGameRewardTable")]
    public int LoseGameRewardTable { get; set; }

    [XmlAttribute("WinSimGameRewardTable")]
    public int WinSimGameRewardTable { get; set; }

    [XmlAttribute("LoseSimGameRewardTable")]
    public int LoseSimGameRewardTable { get; set; }

    [XmlAttribute("WinViaResignationRewardTable")]
    public int WinViaResignationRewardTable { get; set; }

    [XmlElement("RewardData")]
    public RewardData[] Rewards { get; set; }
}
