using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service GetClubInvites
    /// </summary>
    [Serializable]
    [XmlType("GetClubInvitesRequest")]
    public partial class GetClubInvitesRequest : SerializableRequest<GetClubInvitesRequest>
    {
        /// <summary>
        /// Required by XmlSerializer. The session alone identifies whose invites are fetched.
        /// </summary>
        public GetClubInvitesRequest()
        {
        }			
            
		/// <summary>
		/// The id of the session the authenticated user created
		/// </summary>
        public string SessionId {get; set;}
  }
}
