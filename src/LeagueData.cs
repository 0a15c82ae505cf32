using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Persistence;

/// <summary>
/// A league the user is in, as the server keeps it: its kind, its end, and one LeagueUserData
/// (kept as XML on the server) per member, by user ID.
/// </summary>
public class LeagueData : ILeagueData
{
    public string LeagueId { get; set; }

    /// <summary>
    /// The ID of the league's LeagueConfig.
    /// </summary>
    public string LeagueTypeId { get; set; }

    public DateTime ExpirationDateTime { get; set; }

    public bool LeagueStarted { get; set; }

    public long UnreadMessageCount { get; set; }

    public Dictionary<string, LeagueUserData> LeagueUserDataDictionary { get; private set; } = new Dictionary<string, LeagueUserData>();

    public void AddUserData(string userId, string userDataXML)
    {
        LeagueUserDataDictionary[userId] = LeagueUserData.FromXML(userDataXML);
    }

    /// <summary>
    /// The member of the given ID, or the local user for a null ID; null if not in the league.
    /// </summary>
    public LeagueUserData GetLeagueUserDataForID(string userId)
    {
        LeagueUserData leagueUserData;
        LeagueUserDataDictionary.TryGetValue(userId ?? AppManager.Instance.UserData.ID, out leagueUserData);
        return leagueUserData;
    }

    /// <summary>
    /// A league is complete once it has started and its time is up.
    /// </summary>
    public bool IsLeagueComplete()
    {
        return LeagueStarted && AppManager.Instance.CurrentDateTime() >= ExpirationDateTime;
    }

    /// <summary>
    /// Marks the local user's league reward as collected.
    /// </summary>
    public void MarkRewardCollected()
    {
        LeagueUserData leagueUserData = GetLeagueUserDataForID(null);
        if (leagueUserData != null)
        {
            leagueUserData.RewardCollected = true;
        }
    }
}

/// <summary>
/// One member of a league: who, with which team colours, when they joined, what they paid
/// to join, and their league games won and lost.
/// </summary>
[Serializable]
[XmlType("LeagueUserData")]
public class LeagueUserData : Serializable<LeagueUserData>
{
    [XmlAttribute("ID")]
    public string ID { get; set; }

    [XmlAttribute("Name")]
    public string Name { get; set; }

    [XmlAttribute("PrimaryLightColor")]
    public string PrimaryLightColor { get; set; }

    [XmlAttribute("PrimaryDarkColor")]
    public string PrimaryDarkColor { get; set; }

    [XmlAttribute("JoinedLeagueTime")]
    public DateTime JoinedLeagueTime { get; set; }

    [XmlAttribute("LastUpdateTime")]
    public DateTime LastUpdateTime { get; set; }

    [XmlAttribute("CurrencyTypeEntry")]
    public ECurrencyType CurrencyTypeEntry { get; set; }

    [XmlAttribute("EntryFeeAmount")]
    public int EntryFeeAmount { get; set; }

    [XmlAttribute("RewardCollected")]
    public bool RewardCollected { get; set; }

    [XmlAttribute("Wins")]
    public int Wins { get; set; }

    [XmlAttribute("Losses")]
    public int Losses { get; set; }
}

/// <summary>
/// The leagues the user is in, with the server time of the last refresh.
/// </summary>
public class LeagueList : List<LeagueData>
{
    public DateTime lastRefreshDateTime { get; set; }

    /// <summary>
    /// Null if the user is not in this league.
    /// </summary>
    public LeagueData Get(string leagueId)
    {
        return Find(league => league.LeagueId == leagueId);
    }

    public void Delete(string leagueId)
    {
        RemoveAll(league => league.LeagueId == leagueId);
    }
}
