using System;
using System.Xml.Serialization;

/// <summary>
/// The schedule of competition events. Times are the server's (UTC), through
/// AppManager.CurrentDateTime.
/// </summary>
[Serializable]
[XmlType("EventsList")]
public class EventsList
{
    [XmlElement("EventDefinition")]
    public EventDefinition[] Items { get; set; }

    /// <summary>
    /// The event running now; null if none.
    /// </summary>
    public EventDefinition GetActiveEvent()
    {
        DateTime now = AppManager.Instance.CurrentDateTime();
        return Items == null ? null : Array.Find(Items, item => item.IsActive(now));
    }

    /// <summary>
    /// The event of the given type that is running now or, if none, starts soonest; null if none.
    /// </summary>
    public EventDefinition GetNextActiveEvent(EventConfig.EventType type)
    {
        DateTime now = AppManager.Instance.CurrentDateTime();
        EventDefinition next = null;
        if (Items != null)
        {
            foreach (EventDefinition item in Items)
            {
                if (item.EndTime > now && item.IsType(type) && (next == null || item.StartTime < next.StartTime))
                {
                    next = item;
                }
            }
        }
        return next;
    }

    /// <summary>
    /// The event with the given ID; null if none.
    /// </summary>
    public EventDefinition GetEventByID(string id)
    {
        return Items == null ? null : Array.Find(Items, item => item.ID == id);
    }
}

/// <summary>
/// One scheduled event: which kind of event it is (EventConfigID) and when it runs.
/// </summary>
[Serializable]
[XmlType("EventDefinition")]
public class EventDefinition
{
    [XmlAttribute("ID")]
    public string ID { get; set; }

    [XmlAttribute("EventConfigID")]
    public string EventConfigID { get; set; }

    [XmlAttribute("StartTime")]
    public DateTime StartTime { get; set; }

    [XmlAttribute("EndTime")]
    public DateTime EndTime { get; set; }

    public string GetEventID()
    {
        return ID;
    }

    public bool IsActive(DateTime now)
    {
        return StartTime <= now && now < EndTime;
    }

    /// <summary>
    /// Whether the event's kind (its EventConfig) is of the given type.
    /// </summary>
    public bool IsType(EventConfig.EventType type)
    {
        EventConfig config = AppManager.Instance.Configuration.EventConfigs.GetEventConfigByID(EventConfigID);
        return config != null && config.Type == type;
    }
}
