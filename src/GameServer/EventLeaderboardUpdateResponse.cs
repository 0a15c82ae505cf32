/*
 * EventLeaderboardUpdate result type declaring no fields beyond what SerializableResponse
 * provides.
 */
using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service EventLeaderboardUpdate
    /// </summary>
    [Serializable]
    [XmlType("EventLeaderboardUpdateResponse")]
    public partial class EventLeaderboardUpdateResponse : SerializableResponse<EventLeaderboardUpdateResponse>
    {
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create instances.
        /// </summary>
        public EventLeaderboardUpdateResponse()
        {
        }			
  }
}
