using System;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Every player of the game, read from the players' data file.
/// </summary>
[Serializable]
[XmlType("PlayerDataList")]
public class PlayerDataList : Serializable<PlayerDataList>
{
    private Dictionary<string, PlayerData> byID;

    [XmlElement("PlayerData")]
    public PlayerData[] Players { get; set; }

    /// <summary>
    /// Null for a null or unknown ID.
    /// </summary>
    public PlayerData getByID(string id)
    {
        if (id == null || Players == null)
        {
            return null;
        }

        // The index is built on first use, after the XML has filled Players.
        if (byID == null)
        {
            byID = new Dictionary<string, PlayerData>();
            foreach (PlayerData player in Players)
            {
                byID[player.ID] = player;
            }
        }

        PlayerData found;
        byID.TryGetValue(id, out found);
        return found;
    }
}
