using System;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The user's overall record.
/// </summary>
[Serializable]
[XmlType("UserStatData")]
public class UserStatData
{
    [XmlAttribute("OverallWins")]
    public int OverallWins { get; set; }

    [XmlAttribute("OverallLosses")]
    public int OverallLosses { get; set; }

    /// <summary>
    /// Innings played over all games; hints and ads depend on how experienced the user is.
    /// </summary>
    [XmlAttribute("InningsPlayed")]
    public int InningsPlayed { get; set; }

    [XmlAttribute("HasTriedTutorial")]
    public bool HasTriedTutorial { get; set; }
}

/// <summary>
/// Small per-user settings and counters: logins, login bonus, welcome reward, the last time a
/// rewarded video was claimed for each kind of item, badges seen.
/// </summary>
[Serializable]
[XmlType("MiscUserData")]
public class MiscUserData
{
    [XmlAttribute("OverallLogins")]
    public int OverallLogins { get; set; }

    [XmlAttribute("LastViewedClubEventIDCompeteMenuBadge")]
    public string LastViewedClubEventIDCompeteMenuBadge { get; set; }

    [XmlAttribute("LoginBonusStartTime")]
    public DateTime LoginBonusStartTime { get; set; }

    [XmlAttribute("LoginBonusDaysSoFar")]
    public int LoginBonusDaysSoFar { get; set; }

    [XmlAttribute("WelcomeRewardCollected")]
    public bool WelcomeRewardCollected { get; set; }

    [XmlAttribute("HasChangedName")]
    public bool HasChangedName { get; set; }

    [XmlElement("CVAClaim")]
    public List<CVAClaim> CVAClaims { get; set; } = new List<CVAClaim>();

    /// <summary>
    /// The time (as given to SetLastCVAClaimedTimeSec) a video was last claimed for this kind of
    /// item; 0 if never.
    /// </summary>
    public long GetLastCVAClaimedTimeSec(VideoRewardType videoType)
    {
        CVAClaim claim = CVAClaims.Find(item => item.VideoType == videoType);
        return claim == null ? 0 : claim.TimeSec;
    }

    public void SetLastCVAClaimedTimeSec(VideoRewardType videoType, long timeSec)
    {
        CVAClaim claim = CVAClaims.Find(item => item.VideoType == videoType);
        if (claim == null)
        {
            claim = new CVAClaim();
            claim.VideoType = videoType;
            CVAClaims.Add(claim);
        }
        claim.TimeSec = timeSec;
    }
}

[Serializable]
[XmlType("CVAClaim")]
public class CVAClaim
{
    [XmlAttribute("VideoType")]
    public VideoRewardType VideoType { get; set; }

    [XmlAttribute("TimeSec")]
    public long TimeSec { get; set; }
}

/// <summary>
/// The group the user was put in for each A/B test.
/// </summary>
[Serializable]
[XmlType("UserABTestGroups")]
public class UserABTestGroups
{
    [XmlElement("ABTestGroup")]
    public List<UserABTestGroup> Items { get; set; } = new List<UserABTestGroup>();

    /// <summary>
    /// The user's group in the test; a user not put in the test is in the control group.
    /// </summary>
    public EABTestGroup Get(string testID)
    {
        UserABTestGroup item = Items.Find(group => group.TestID == testID);
        return item == null ? EABTestGroup.Control : item.Group;
    }
}

[Serializable]
[XmlType("ABTestGroup")]
public class UserABTestGroup
{
    [XmlAttribute("TestID")]
    public string TestID { get; set; }

    [XmlAttribute("Group")]
    public EABTestGroup Group { get; set; }
}

/// <summary>
/// The tiered spending event the user takes part in: the hard currency spent while it runs
/// reaches its reward tiers.
/// </summary>
[Serializable]
[XmlType("UserTieredSpendingData")]
public class UserTieredSpendingData
{
    [XmlAttribute("ActiveEventID")]
    public string ActiveEventID { get; set; }

    [XmlAttribute("EventEndTime")]
    public DateTime EventEndTime { get; set; }

    [XmlAttribute("HardCurrencySpent")]
    public int HardCurrencySpent { get; set; }

    /// <summary>
    /// Counts the spending towards the event while one runs; true if it did (the data changed).
    /// </summary>
    public bool UpdateActiveEventForHardCurrencySpent(int amount)
    {
        if (string.IsNullOrEmpty(ActiveEventID) || AppManager.Instance.CurrentDateTime() >= EventEndTime)
        {
            return false;
        }
        HardCurrencySpent += amount;
        return true;
    }
}

/// <summary>
/// The trophies the user won in collection events, with how many of each.
/// </summary>
[Serializable]
[XmlType("UserCollectionEventData")]
public class UserCollectionEventData
{
    [XmlElement("Trophy")]
    public List<CollectionEventTrophy> Trophies { get; set; } = new List<CollectionEventTrophy>();

    public void updateTrophy(string trophy, int count)
    {
        CollectionEventTrophy item = Trophies.Find(owned => owned.ID == trophy);
        if (item == null)
        {
            item = new CollectionEventTrophy();
            item.ID = trophy;
            Trophies.Add(item);
        }
        item.Count += count;
    }
}

[Serializable]
[XmlType("CollectionEventTrophy")]
public class CollectionEventTrophy
{
    [XmlAttribute("ID")]
    public string ID { get; set; }

    [XmlAttribute("Count")]
    public int Count { get; set; }
}

/// <summary>
/// The user's achievements: which are complete and whether their reward was collected.
/// </summary>
[Serializable]
[XmlType("UserAchievementData")]
public class UserAchievementData
{
    [XmlElement("Achievement")]
    public List<UserAchievement> Items { get; set; } = new List<UserAchievement>();

    public bool HasRewardToCollect()
    {
        return Items.Exists(item => item.Complete && !item.RewardCollected);
    }
}

[Serializable]
[XmlType("Achievement")]
public class UserAchievement
{
    /// <summary>
    /// The ID of the configuration's achievement.
    /// </summary>
    [XmlAttribute("ID")]
    public string ID { get; set; }

    [XmlAttribute("Complete")]
    public bool Complete { get; set; }

    [XmlAttribute("RewardCollected")]
    public bool RewardCollected { get; set; }
}
