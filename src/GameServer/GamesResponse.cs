using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service GetUserGames
    /// </summary>
    [Serializable]
    [XmlType("GamesResponse")]
    public partial class GamesResponse : SerializableResponse<GamesResponse>
    {
        /// <summary>
        /// The games the user is a member of
        /// </summary>
        public List<Game> Games {get; set;}

        /// <summary>
        /// The number of unread messages per game
        /// </summary>
        public List<UnreadMessageCount> UnreadMessageCounts {get; set;}
    }
}
