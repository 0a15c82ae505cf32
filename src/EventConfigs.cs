using System;
using System.Xml.Serialization;

/// <summary>
/// The kinds of competition event, found by ID.
/// </summary>
[Serializable]
[XmlType("EventConfigs")]
public class EventConfigs
{
    [XmlElement("EventConfig")]
    public EventConfig[] Items { get; set; }

    /// <summary>
    /// The event kind with the given ID; null if none.
    /// </summary>
    public EventConfig GetEventConfigByID(string id)
    {
        return Items == null ? null : Array.Find(Items, config => config.ID == id);
    }
}

/// <summary>
/// A kind of event: its type and the payoff tables (by mapping) of its games.
/// </summary>
[Serializable]
[XmlType("EventConfig")]
public class EventConfig
{
    public enum EventType
    {
        PRIME,
        LEAGUE,
        TOURNAMENT
    }

    [XmlAttribute("ID")]
    public string ID { get; set; }

    [XmlAttribute("Type")]
    public EventType Type { get; set; }

    [XmlAttribute("EndOfGameRewardPayoffMappingWin")]
    public int EndOfGameRewardPayoffMappingWin { get; set; }

    [XmlAttribute("EndOfGameRewardPayoffMappingLoss")]
    public int EndOfGameRewardPayoffMappingLoss { get; set; }
}
