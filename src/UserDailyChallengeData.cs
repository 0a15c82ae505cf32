using System;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The user's daily challenges (IDs of the daily challenge list) and the progress on each.
/// </summary>
[Serializable]
[XmlType("UserDailyChallengeData")]
public class UserDailyChallengeData
{
    [XmlElement("Challenge")]
    public List<UserDailyChallengeEventData> Items { get; set; } = new List<UserDailyChallengeEventData>();

    /// <summary>
    /// Null if the user does not have this challenge.
    /// </summary>
    public UserDailyChallengeEventData GetChallengeByID(string challengeID)
    {
        return Items.Find(item => item != null && item.ID == challengeID);
    }
}

/// <summary>
/// The progress on one daily challenge.
/// </summary>
[Serializable]
[XmlType("UserDailyChallengeEventData")]
public class UserDailyChallengeEventData
{
    [XmlAttribute("ID")]
    public string ID { get; set; }

    [XmlAttribute("Progress")]
    public int Progress { get; set; }

    [XmlAttribute("Complete")]
    public bool Complete { get; set; }

    /// <summary>
    /// Adds to the progress; reaching maxAmount completes the challenge (progress stops there).
    /// </summary>
    public void UpdateChallenge(int amount, int maxAmount)
    {
        Progress = Math.Min(Progress + amount, maxAmount);
        if (Progress >= maxAmount)
        {
            Complete = true;
        }
    }
}
