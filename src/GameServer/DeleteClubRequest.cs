using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service DeleteClub
    /// </summary>
    [Serializable]
    [XmlType("DeleteClubRequest")]
    public partial class DeleteClubRequest : SerializableRequest<DeleteClubRequest>
    {
        /// <summary>
        /// Required by XmlSerializer. Only the session is sent; no club id appears in the request.
        /// </summary>
        public DeleteClubRequest()
        {
        }			
            
		/// <summary>
		/// The id of the session the authenticated user created
		/// </summary>
        public string SessionId {get; set;}
  }
}
