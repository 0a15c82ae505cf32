using System;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// A welcome pack of the configuration: the rewards a welcome-pack code gives.
/// </summary>
[Serializable]
[XmlType("WelcomePackInfo")]
public class WelcomePackInfo
{
    [XmlElement("Item")]
    public List<RewardData> Items { get; set; }
}
