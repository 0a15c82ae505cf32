using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service GetClubInvites
    /// </summary>
    [Serializable]
    [XmlType("GetClubInvitesResponse")]
    public partial class GetClubInvitesResponse : SerializableResponse<GetClubInvitesResponse>
    {
        /// <summary>
        /// Needed by XmlSerializer. Clubs lists clubs the user was invited to and starts null.
        /// </summary>
        public GetClubInvitesResponse()
        {
        }			
            
		/// <summary>
		/// List of clubs that the user has been invited to
		/// </summary>
        public List<Club> Clubs {get; set;}
  }
}
