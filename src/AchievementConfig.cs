using System;
using System.Xml.Serialization;

/// <summary>
/// An achievement: a goal on the user's record, reached with at least Wins wins and
/// InningsPlayed innings played.
/// </summary>
[Serializable]
[XmlType("AchievementConfig")]
public class AchievementConfig
{
    [XmlAttribute("ID")]
    public string ID { get; set; }

    [XmlAttribute("Wins")]
    public int Wins { get; set; }

    [XmlAttribute("InningsPlayed")]
    public int InningsPlayed { get; set; }

    public bool IsReachedBy(UserStatData stats)
    {
        return stats.OverallWins >= Wins && stats.InningsPlayed >= InningsPlayed;
    }
}
