using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service UpdateBonusGameScore
    /// </summary>
    [Serializable]
    [XmlType("UpdateBonusGameScoreRequest")]
    public partial class UpdateBonusGameScoreRequest : SerializableRequest<UpdateBonusGameScoreRequest>
    {
        /// <summary>
        /// The id of the session the authenticated user created
        /// </summary>
        public string SessionId {get; set;}

        /// <summary>
        /// The division the user plays bonus games in
        /// </summary>
        public int DivisionRank {get; set;}
    }
}
