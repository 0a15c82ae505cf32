using System;
using System.Xml.Serialization;

/// <summary>
/// App-wide settings: interstitial ad blockers and timings, rewarded video intervals, the hard
/// currency maximums of cheat detection and the analytics switch.
/// </summary>
[Serializable]
[XmlType("MiscAppConfig")]
public class MiscAppConfig
{
    /// <summary>
    /// Least time between two interstitials, in seconds.
    /// </summary>
    [XmlAttribute("AdBetweenTimeSec")]
    public float AdBetweenTimeSec { get; set; }

    /// <summary>
    /// Least time between two interstitial prefetches, in seconds.
    /// </summary>
    [XmlAttribute("AdPrefetchTimeSec")]
    public float AdPrefetchTimeSec { get; set; }

    /// <summary>
    /// Logins a user needs before interstitials are shown.
    /// </summary>
    [XmlAttribute("AdOverallLogins")]
    public int AdOverallLogins { get; set; }

    /// <summary>
    /// Innings a user needs to have played before interstitials are shown.
    /// </summary>
    [XmlAttribute("AdInningsPlayed")]
    public int AdInningsPlayed { get; set; }

    [XmlAttribute("ZenmetorAnalyticsDisabled")]
    public bool ZenmetorAnalyticsDisabled { get; set; }

    /// <summary>
    /// Below this much spent in purchases (in cents), LowAmountHCMax is the most hard currency a
    /// user may hold; from it on, GeneralHCMax. More marks the user as a cheater.
    /// </summary>
    [XmlAttribute("MaxIAPInCentsLowAmount")]
    public int MaxIAPInCentsLowAmount { get; set; }

    [XmlAttribute("LowAmountHCMax")]
    public int LowAmountHCMax { get; set; }

    [XmlAttribute("GeneralHCMax")]
    public int GeneralHCMax { get; set; }

    /// <summary>
    /// Least time between two rewarded videos of a kind, in milliseconds.
    /// </summary>
    [XmlAttribute("CVAIntervalTournamentMilliSeconds")]
    public long CVAIntervalTournamentMilliSeconds { get; set; }

    [XmlAttribute("CVAIntervalPrimeMilliSeconds")]
    public long CVAIntervalPrimeMilliSeconds { get; set; }

    [XmlAttribute("CVAIntervalEnergyMilliSeconds")]
    public long CVAIntervalEnergyMilliSeconds { get; set; }

    [XmlAttribute("CVAIntervalGoldMilliSeconds")]
    public long CVAIntervalGoldMilliSeconds { get; set; }

    public long GetCVAIntervalTimeMilliSeconds(VideoRewardType videoType)
    {
        switch (videoType)
        {
            case VideoRewardType.Tournament:
                return CVAIntervalTournamentMilliSeconds;
            case VideoRewardType.Prime:
                return CVAIntervalPrimeMilliSeconds;
            case VideoRewardType.Energy:
                return CVAIntervalEnergyMilliSeconds;
            case VideoRewardType.Gold:
                return CVAIntervalGoldMilliSeconds;
            default:
                return 0;
        }
    }
}
