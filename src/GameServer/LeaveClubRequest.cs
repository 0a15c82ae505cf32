using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service LeaveClub
    /// </summary>
    [Serializable]
    [XmlType("LeaveClubRequest")]
    public partial class LeaveClubRequest : SerializableRequest<LeaveClubRequest>
    {
        /// <summary>
        /// Required by XmlSerializer. Only the session is sent; no club id is named in the request.
        /// </summary>
        public LeaveClubRequest()
        {
        }			
            
		/// <summary>
		/// The id of the session the authenticated user created
		/// </summary>
        public string SessionId {get; set;}
  }
}
