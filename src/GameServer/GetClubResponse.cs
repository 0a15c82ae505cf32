using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service GetClub
    /// </summary>
    [Serializable]
    [XmlType("GetClubResponse")]
    public partial class GetClubResponse : SerializableResponse<GetClubResponse>
    {
        /// <summary>
        /// Needed by XmlSerializer. ClubAttributes, CollectibleItems and InventoryItems come back
        /// only when the club has at least one of each, so treat null as an empty list.
        /// ClubAttributes is further limited by AttributeNames in the request.
        /// </summary>
        public GetClubResponse()
        {
        }			
            
		/// <summary>
		/// The club information
		/// </summary>
        public Club Club {get; set;}
		
        /// <summary>
		/// List of the club members
		/// </summary>
        public List<ClubMember> ClubMembers {get; set;}
		
        /// <summary>
		/// List of club attributes. This information will be returned only when there is at least one attribute defined for the club. The client can pass AttributeNames parameter in the message body to specify attributes to return with the request
		/// </summary>
        public List<ClubAttribute> ClubAttributes {get; set;}
		
        /// <summary>
		/// List of collectible items that the club owns. This response field will be returned only when there is at least one collectible item that belongs to the club
		/// </summary>
        public List<CollectibleItem> CollectibleItems {get; set;}
		
        /// <summary>
		/// List of inventory items that the club owns. This response will be returned only when there is at least 1 inventory item that the club owns
		/// </summary>
        public List<InventoryItem> InventoryItems {get; set;}
  }
}
