using System;
using System.Xml.Serialization;

/// <summary>
/// The kinds of benefit a flash event gives.
/// </summary>
public enum FlashType
{
    ICEWRAP,
    BATTINGBOOST
}

/// <summary>
/// Flash events: short sales that give benefits while they run (server time, UTC).
/// </summary>
[Serializable]
[XmlType("FlashEventConfigs")]
public class FlashEventConfigs
{
    [XmlElement("FlashEvent")]
    public FlashEvent[] Items { get; set; }

    /// <summary>
    /// The flash event running now; null if none.
    /// </summary>
    public FlashEvent GetActiveFlashEvent()
    {
        DateTime now = AppManager.Instance.CurrentDateTime();
        return Items == null ? null : Array.Find(Items, item => item.StartTime <= now && now < item.EndTime);
    }
}

[Serializable]
[XmlType("FlashEvent")]
public class FlashEvent
{
    [XmlAttribute("StartTime")]
    public DateTime StartTime { get; set; }

    [XmlAttribute("EndTime")]
    public DateTime EndTime { get; set; }

    [XmlElement("FlashEventBenefit")]
    public FlashEventBenefit[] Benefits { get; set; }

    /// <summary>
    /// The event's benefit of the given kind; null if it gives none.
    /// </summary>
    public FlashEventBenefit GetBenefitOfType(FlashType type)
    {
        return Benefits == null ? null : Array.Find(Benefits, benefit => benefit.Type == type);
    }
}

[Serializable]
[XmlType("FlashEventBenefit")]
public class FlashEventBenefit
{
    [XmlAttribute("Type")]
    public FlashType Type { get; set; }
}
