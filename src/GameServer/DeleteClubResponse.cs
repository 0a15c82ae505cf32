using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service DeleteClub
    /// </summary>
    [Serializable]
    [XmlType("DeleteClubResponse")]
    public partial class DeleteClubResponse : SerializableResponse<DeleteClubResponse>
    {
        /// <summary>
        /// Needed for deserialization. User is filled only after a successful delete, so null means
        /// the delete did not go through.
        /// </summary>
        public DeleteClubResponse()
        {
        }			
            
		/// <summary>
		/// The user that belonged to the deleted club. This information will be returned only when the club is successfully deleted
		/// </summary>
        public User User {get; set;}
  }
}
