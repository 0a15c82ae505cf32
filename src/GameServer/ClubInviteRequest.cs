using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service ClubInvite
    /// </summary>
    [Serializable]
    [XmlType("ClubInviteRequest")]
    public partial class ClubInviteRequest : SerializableRequest<ClubInviteRequest>
    {
        /// <summary>
        /// Required by XmlSerializer. MaxNumberOfRecipientInvites is a long, so a new request
        /// carries 0 unless it is set; assign it explicitly whenever the invite cap matters.
        /// </summary>
        public ClubInviteRequest()
        {
        }			
            
		/// <summary>
		/// The id of the session the authenticated user created
		/// </summary>
        public string SessionId {get; set;}
		
        /// <summary>
		/// The nickname for the other user that will be invited to the club
		/// </summary>
        public string Nickname {get; set;}
		
        /// <summary>
		/// This field is not required to invite someone to the club, the default value is 1. It can be customized to allow the admin to set the maximum number of invite recipients when inviting to the club. Using this mechanism, you can build a referral program to restrict the number of times a user can invite other users to the club
		/// </summary>
        public long MaxNumberOfRecipientInvites {get; set;}
  }
}
