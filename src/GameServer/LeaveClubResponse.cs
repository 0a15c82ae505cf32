using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service LeaveClub
    /// </summary>
    [Serializable]
    [XmlType("LeaveClubResponse")]
    public partial class LeaveClubResponse : SerializableResponse<LeaveClubResponse>
    {
        /// <summary>
        /// Needed by XmlSerializer. User holds the user's data after leaving the club.
        /// </summary>
        public LeaveClubResponse()
        {
        }			
            
		/// <summary>
		/// The response of userData after the club deletion
		/// </summary>
        public User User {get; set;}
  }
}
