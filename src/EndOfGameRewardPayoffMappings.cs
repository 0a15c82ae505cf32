using System;
using System.Xml.Serialization;

/// <summary>
/// Payoff table mappings shared by all divisions.
/// </summary>
[Serializable]
[XmlType("EndOfGameRewardPayoffMappings")]
public class EndOfGameRewardPayoffMappings
{
    /// <summary>
    /// The table for a win in the top division against an opponent who is not playing for the
    /// championship.
    /// </summary>
    [XmlAttribute("Win0FromHigher")]
    public int Win0FromHigher { get; set; }
}
