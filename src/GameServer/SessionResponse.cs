using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service CreateSession
    /// </summary>
    [Serializable]
    [XmlType("SessionResponse")]
    public partial class SessionResponse : SerializableResponse<SessionResponse>
    {
        /// <summary>
        /// The session that was just created
        /// </summary>
        public Session Session {get; set;}

        /// <summary>
        /// The user the session belongs to
        /// </summary>
        public User User {get; set;}
    }
}
