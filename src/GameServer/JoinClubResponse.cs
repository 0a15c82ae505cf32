using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service JoinClub
    /// </summary>
    [Serializable]
    [XmlType("JoinClubResponse")]
    public partial class JoinClubResponse : SerializableResponse<JoinClubResponse>
    {
        /// <summary>
        /// Needed by XmlSerializer. ClubAttributes, ClubMembers and InventoryItems come back only
        /// when the club has at least one entry of each kind, so treat null as empty. User holds
        /// the authenticated user after joining.
        /// </summary>
        public JoinClubResponse()
        {
        }			
            
		/// <summary>
		/// The club data for the club that user joined
		/// </summary>
        public Club Club {get; set;}
		
        /// <summary>
		/// The attributes for the club that user joined. This field will be returned only when there is at least 1 attribute defined for the club
		/// </summary>
        public List<ClubAttribute> ClubAttributes {get; set;}
		
        /// <summary>
		/// The user data for the authenticated user
		/// </summary>
        public User User {get; set;}
		
        /// <summary>
		/// List of all the members for the club that user joined. This field will be returned only when there is at least 1 member data associated with the club
		/// </summary>
        public List<ClubMember> ClubMembers {get; set;}
		
        /// <summary>
		/// List of inventory items that the club that user joined owns. This response will be returned only when there is at least 1 inventory item that the club owns
		/// </summary>
        public List<InventoryItem> InventoryItems {get; set;}
  }
}
