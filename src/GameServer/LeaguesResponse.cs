using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service GetUserLeagues
    /// </summary>
    [Serializable]
    [XmlType("LeaguesResponse")]
    public partial class LeaguesResponse : SerializableResponse<LeaguesResponse>
    {
        /// <summary>
        /// The leagues the user is a member of
        /// </summary>
        public List<LeagueWithAttributes> Leagues {get; set;}

        /// <summary>
        /// The number of unread messages per league
        /// </summary>
        public List<UnreadMessageCount> UnreadMessageCounts {get; set;}
    }
}
