using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service JoinClub
    /// </summary>
    [Serializable]
    [XmlType("JoinClubRequest")]
    public partial class JoinClubRequest : SerializableRequest<JoinClubRequest>
    {
        /// <summary>
        /// Required by XmlSerializer. MemberRole should be set, usually to "MEMBER"; MemberData is
        /// the member's own model data stored for this club.
        /// </summary>
        public JoinClubRequest()
        {
        }			
            
		/// <summary>
		/// The id of the session the authenticated user created
		/// </summary>
        public string SessionId {get; set;}
		
        /// <summary>
		/// The club id for the club that the authenticated user wants to join
		/// </summary>
        public string ClubId {get; set;}
		
        /// <summary>
		/// The customized user model data for the member to be used in the club
		/// </summary>
        public string MemberData {get; set;}
		
        /// <summary>
		/// The role of the user in the club. Please default to "MEMBER"
		/// </summary>
        public string MemberRole {get; set;}
  }
}
