using System;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The counted statistics of a team or a player: games, pitchers' decisions and batting.
/// </summary>
public enum EStats
{
    GamesPlayed,
    Wins,
    Losses,
    Saves,
    Hits,
    Doubles,
    Triples,
    HomeRuns,
    Runs,
    Walks,
    StolenBases
}

/// <summary>
/// One count per EStats value. ID names the player for a player's stats and is empty for a team.
/// </summary>
[Serializable]
[XmlType("Stats")]
public class Stats : Serializable<Stats>
{
    private int[] _Values = new int[Enum.GetValues(typeof(EStats)).Length];

    [XmlAttribute("ID")]
    public string ID { get; set; }

    /// <summary>
    /// Counts in EStats order. Stats written before a stat was added read it as 0.
    /// </summary>
    [XmlAttribute("Values")]
    public int[] Values
    {
        get { return _Values; }
        set { _Values = value; }
    }

    public int Get(EStats stat)
    {
        int i = (int)stat;
        return i < _Values.Length ? _Values[i] : 0;
    }

    public void Add(EStats stat, int amount)
    {
        int i = (int)stat;
        if (i >= _Values.Length)
        {
            Array.Resize(ref _Values, Enum.GetValues(typeof(EStats)).Length);
        }
        _Values[i] += amount;
    }
}

/// <summary>
/// The stats of many players, keyed by player ID.
/// </summary>
[Serializable]
[XmlType("DictionaryOfStats")]
public class DictionaryOfStats : Serializable<DictionaryOfStats>
{
    [XmlElement("Stats")]
    public List<Stats> Items { get; set; } = new List<Stats>();

    /// <summary>
    /// Null when the player has no stats yet.
    /// </summary>
    public Stats Get(string playerID)
    {
        return Items.Find(stats => stats.ID == playerID);
    }

    /// <summary>
    /// Adds to the player's count, giving the player stats first if needed.
    /// </summary>
    public void Add(string playerID, EStats stat, int amount)
    {
        Stats stats = Get(playerID);
        if (stats == null)
        {
            stats = new Stats();
            stats.ID = playerID;
            Items.Add(stats);
        }
        stats.Add(stat, amount);
    }
}
