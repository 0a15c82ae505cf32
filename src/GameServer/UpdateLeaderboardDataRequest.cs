using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service UpdateLeaderboardData
    /// </summary>
    [Serializable]
    [XmlType("UpdateLeaderboardDataRequest")]
    public partial class UpdateLeaderboardDataRequest : SerializableRequest<UpdateLeaderboardDataRequest>
    {
        /// <summary>
        /// The id of the session the authenticated user created
        /// </summary>
        public string SessionId {get; set;}

        /// <summary>
        /// The leaderboard
        /// </summary>
        public string Tag {get; set;}

        /// <summary>
        /// The points added to the user's entry
        /// </summary>
        public long Points {get; set;}
    }
}
