using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service UpdateBonusGameScore
    /// </summary>
    [Serializable]
    [XmlType("UpdateBonusGameScoreResponse")]
    public partial class UpdateBonusGameScoreResponse : SerializableResponse<UpdateBonusGameScoreResponse>
    {
    }
}
