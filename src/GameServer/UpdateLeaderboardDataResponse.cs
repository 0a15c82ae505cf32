using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service UpdateLeaderboardData
    /// </summary>
    [Serializable]
    [XmlType("UpdateLeaderboardDataResponse")]
    public partial class UpdateLeaderboardDataResponse : SerializableResponse<UpdateLeaderboardDataResponse>
    {
    }
}
