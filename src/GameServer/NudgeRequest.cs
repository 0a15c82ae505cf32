using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service Nudge
    /// </summary>
    [Serializable]
    [XmlType("NudgeRequest")]
    public partial class NudgeRequest : SerializableRequest<NudgeRequest>
    {
        /// <summary>
        /// The id of the session the authenticated user created
        /// </summary>
        public string SessionId {get; set;}

        /// <summary>
        /// Id of the game
        /// </summary>
        public string GameId {get; set;}

        /// <summary>
        /// The message sent to the player whose turn it is
        /// </summary>
        public string Message {get; set;}
    }
}
