using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service ClubConsumeInventoryItem
    /// </summary>
    [Serializable]
    [XmlType("ClubConsumeInventoryItemResponse")]
    public partial class ClubConsumeInventoryItemResponse : SerializableResponse<ClubConsumeInventoryItemResponse>
    {
        /// <summary>
        /// Needed for deserialization. InventoryItems lists the items changed by the consume call,
        /// and starts null until the response fills it.
        /// </summary>
        public ClubConsumeInventoryItemResponse()
        {
        }			
            
		/// <summary>
		/// The list of inventory items that was changed
		/// </summary>
        public List<InventoryItem> InventoryItems {get; set;}
  }
}
