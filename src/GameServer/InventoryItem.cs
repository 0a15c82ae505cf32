using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Object InventoryItem
    /// </summary>
    [Serializable]
    [XmlType("InventoryItem")]
    public partial class InventoryItem
    {
        /// <summary>
        /// Required by XmlSerializer. OwnerId names either a user or a club and OwnerType tells
        /// which, so read the two together. ItemQuantity is an int and reads 0 when absent, same as
        /// an owned count of zero.
        /// </summary>
        public InventoryItem()
        {
        }			
            
		/// <summary>
		/// The id of the user or club which owns the inventory item
		/// </summary>
        public string OwnerId {get; set;}
		
        /// <summary>
		/// The type of owner of the inventory item
		/// </summary>
        public string OwnerType {get; set;}
		
        /// <summary>
		/// The name of the inventory item
		/// </summary>
        public string Item {get; set;}
		
        /// <summary>
		/// The number of that inventory item owned by the owner
		/// </summary>
        public int ItemQuantity {get; set;}
		
        /// <summary>
		/// The time at which the inventory item was created in UTC
		/// </summary>
        public long CreatedAt {get; set;}
		
        /// <summary>
		/// The time at which the inventory item was last updated in UTC
		/// </summary>
        public long UpdatedAt {get; set;}
  }
}
