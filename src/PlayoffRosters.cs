using System;
using System.Xml.Serialization;

/// <summary>
/// The computer teams played when no real opponent is found: Items[rank] is the one of division
/// rank `rank`.
/// </summary>
[Serializable]
[XmlType("PlayoffRosters")]
public class PlayoffRosters
{
    [XmlElement("UserData")]
    public UserData[] Items { get; set; }

    /// <summary>
    /// The team of the given division rank; the nearest one for a rank out of range, null if there are none.
    /// </summary>
    public UserData getByRank(int rank)
    {
        if (Items == null || Items.Length == 0)
        {
            return null;
        }
        return Items[Math.Max(0, Math.Min(rank, Items.Length - 1))];
    }
}
