using System;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The user's money tree: the stadium and the endorsements that pay hard currency once a day.
/// </summary>
[Serializable]
[XmlType("UserMoneyTreeData")]
public class UserMoneyTreeData
{
    [XmlElement("Stadium")]
    public UserMoneyTreeStadiumData UserMoneyTreeStadiumData { get; set; } = new UserMoneyTreeStadiumData();

    [XmlElement("Endorsement")]
    public List<UserMoneyTreeEndorsementData> Endorsements { get; set; } = new List<UserMoneyTreeEndorsementData>();

    /// <summary>
    /// Endorsements can be got from this time on (set when the user gets a stadium).
    /// </summary>
    [XmlAttribute("EndorsementsAvailableAfter")]
    public DateTime EndorsementsAvailableAfter { get; set; }

    /// <summary>
    /// Null when the user never had this endorsement.
    /// </summary>
    public UserMoneyTreeEndorsementData GetUserMoneyTreeEndorsementDataByID(string endorsementID)
    {
        return Endorsements.Find(item => item.EndorsementID == endorsementID);
    }

    /// <summary>
    /// Adds a record, at level 0, for an endorsement the user never had.
    /// </summary>
    public void AddUserMoneyTreeEndorsementData(string endorsementID)
    {
        if (GetUserMoneyTreeEndorsementDataByID(endorsementID) == null)
        {
            UserMoneyTreeEndorsementData endorsement = new UserMoneyTreeEndorsementData();
            endorsement.EndorsementID = endorsementID;
            Endorsements.Add(endorsement);
        }
    }
}

/// <summary>
/// The user's stadium: its level, the gold spent towards the next level, and the last daily
/// collection (days are the server's calendar days).
/// </summary>
[Serializable]
[XmlType("UserMoneyTreeStadiumData")]
public class UserMoneyTreeStadiumData
{
    [XmlAttribute("StadiumID")]
    public string StadiumID { get; set; }

    [XmlAttribute("StadiumLevel")]
    public int StadiumLevel { get; set; }

    [XmlAttribute("GoldSpentThisLevel")]
    public int GoldSpentThisLevel { get; set; }

    [XmlAttribute("LastCollectTime")]
    public DateTime LastCollectTime { get; set; }

    [XmlAttribute("TotalGoldCollected")]
    public int TotalGoldCollected { get; set; }

    public bool HasStadium()
    {
        return !string.IsNullOrEmpty(StadiumID);
    }

    /// <summary>
    /// The stadium pays once a day.
    /// </summary>
    public bool CanCollect()
    {
        return AppManager.Instance.CurrentDateTime().Date > LastCollectTime.Date;
    }

    public void OnCollect(int gold)
    {
        LastCollectTime = AppManager.Instance.CurrentDateTime();
        TotalGoldCollected += gold;
    }

    /// <summary>
    /// Sets the stadium and its level, with the gold spent beyond the previous level carried
    /// over. A new stadium has just paid its purchase gold, so its first day counts as collected.
    /// </summary>
    public void OnUpgrade(string stadiumID, int level, int carryOverGold)
    {
        if (StadiumID != stadiumID)
        {
            LastCollectTime = AppManager.Instance.CurrentDateTime();
        }
        StadiumID = stadiumID;
        StadiumLevel = level;
        GoldSpentThisLevel = carryOverGold;
    }

    /// <summary>
    /// Hard currency the user spends counts towards the stadium's next level; false when the
    /// user has no stadium.
    /// </summary>
    public bool UpdateStadiumForHardCurrencySpent(int amount)
    {
        if (!HasStadium())
        {
            return false;
        }
        GoldSpentThisLevel += amount;
        return true;
    }
}

/// <summary>
/// One endorsement of the user: its level, until when it runs, and the last daily collection.
/// </summary>
[Serializable]
[XmlType("UserMoneyTreeEndorsementData")]
public class UserMoneyTreeEndorsementData
{
    [XmlAttribute("EndorsementID")]
    public string EndorsementID { get; set; }

    /// <summary>
    /// 0 until the endorsement is first got.
    /// </summary>
    [XmlAttribute("EndorsementLevel")]
    public int EndorsementLevel { get; set; }

    [XmlAttribute("ExpirationDate")]
    public DateTime ExpirationDate { get; set; }

    [XmlAttribute("LastCollectTime")]
    public DateTime LastCollectTime { get; set; }

    [XmlAttribute("TotalGoldCollected")]
    public int TotalGoldCollected { get; set; }

    public bool HasEndorsement()
    {
        return EndorsementLevel > 0 && AppManager.Instance.CurrentDateTime() < ExpirationDate;
    }

    /// <summary>
    /// The endorsement pays once a day.
    /// </summary>
    public bool CanCollect()
    {
        return AppManager.Instance.CurrentDateTime().Date > LastCollectTime.Date;
    }

    public void OnCollect(int gold)
    {
        LastCollectTime = AppManager.Instance.CurrentDateTime();
        TotalGoldCollected += gold;
    }

    /// <summary>
    /// Sets the level and the expiry. An endorsement not held until now has just paid its
    /// purchase gold, so its first day counts as collected.
    /// </summary>
    public void OnUpgrade(int level, DateTime expirationDate)
    {
        if (!HasEndorsement())
        {
            LastCollectTime = AppManager.Instance.CurrentDateTime();
        }
        EndorsementLevel = level;
        ExpirationDate = expirationDate;
    }
}
