using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service AddCollectibleItems
    /// </summary>
    [Serializable]
    [XmlType("AddCollectibleItemsResponse")]
    public partial class AddCollectibleItemsResponse : SerializableResponse<AddCollectibleItemsResponse>
    {
        /// <summary>
        /// Parameterless constructor for XmlSerializer. CollectibleItems stays null if the response
        /// carries no items element.
        /// </summary>
        public AddCollectibleItemsResponse()
        {
        }			
            
		/// <summary>
		/// The collectible items that was added
		/// </summary>
        public List<CollectibleItem> CollectibleItems {get; set;}
  }
}
