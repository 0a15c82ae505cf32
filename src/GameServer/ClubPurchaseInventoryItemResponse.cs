using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service ClubPurchaseInventoryItem
    /// </summary>
    [Serializable]
    [XmlType("ClubPurchaseInventoryItemResponse")]
    public partial class ClubPurchaseInventoryItemResponse : SerializableResponse<ClubPurchaseInventoryItemResponse>
    {
        /// <summary>
        /// Needed by XmlSerializer. Currencies is filled only for currency-based purchases, so
        /// expect it null otherwise; InventoryItems lists the club's items.
        /// </summary>
        public ClubPurchaseInventoryItemResponse()
        {
        }			
            
		/// <summary>
		/// Response Currencies if currency based inventory item was purchased
		/// </summary>
        public List<Currency> Currencies {get; set;}
		
        /// <summary>
		/// List of inventory items retrieved for the club
		/// </summary>
        public List<InventoryItem> InventoryItems {get; set;}
  }
}
