/*
 * ClubUpdateLeaderboard result type declaring no fields beyond what SerializableResponse provides.
 */
using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service ClubUpdateLeaderboard
    /// </summary>
    [Serializable]
    [XmlType("ClubUpdateLeaderboardResponse")]
    public partial class ClubUpdateLeaderboardResponse : SerializableResponse<ClubUpdateLeaderboardResponse>
    {
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create instances.
        /// </summary>
        public ClubUpdateLeaderboardResponse()
        {
        }			
  }
}
