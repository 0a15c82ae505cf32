using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service GetUserGames
    /// </summary>
    [Serializable]
    [XmlType("GetUserGamesRequest")]
    public partial class GetUserGamesRequest : SerializableRequest<GetUserGamesRequest>
    {
        /// <summary>
        /// The id of the session the authenticated user created
        /// </summary>
        public string SessionId {get; set;}

        /// <summary>
        /// Only games updated after this time are returned; 0 for all
        /// </summary>
        public long UpdatedSince {get; set;}
    }
}
