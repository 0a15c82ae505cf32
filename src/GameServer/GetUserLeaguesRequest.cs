using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service GetUserLeagues
    /// </summary>
    [Serializable]
    [XmlType("GetUserLeaguesRequest")]
    public partial class GetUserLeaguesRequest : SerializableRequest<GetUserLeaguesRequest>
    {
        /// <summary>
        /// The id of the session the authenticated user created
        /// </summary>
        public string SessionId {get; set;}

        /// <summary>
        /// NOT_MODIFIED is answered when no league changed after this time, 0 for all
        /// </summary>
        public long UpdatedSince {get; set;}
    }
}
