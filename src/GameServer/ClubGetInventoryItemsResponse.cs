/*
 * Holds the ClubGetInventoryItems result for XML serialization, a single list of inventory items
 * on top of SerializableResponse.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service ClubGetInventoryItems
    /// </summary>
    [Serializable]
    [XmlType("ClubGetInventoryItemsResponse")]
    public partial class ClubGetInventoryItemsResponse : SerializableResponse<ClubGetInventoryItemsResponse>
    {
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor; InventoryItems stays null
        /// until assigned.
        /// </summary>
        public ClubGetInventoryItemsResponse()
        {
        }			
            
		/// <summary>
		/// List of inventory items
		/// </summary>
        public List<InventoryItem> InventoryItems {get; set;}
  }
}
