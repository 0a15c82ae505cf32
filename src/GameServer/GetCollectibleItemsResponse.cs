using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service GetCollectibleItems
    /// </summary>
    [Serializable]
    [XmlType("GetCollectibleItemsResponse")]
    public partial class GetCollectibleItemsResponse : SerializableResponse<GetCollectibleItemsResponse>
    {
        /// <summary>
        /// Needed for deserialization. CollectibleItems stays null when the response contains no
        /// items element.
        /// </summary>
        public GetCollectibleItemsResponse()
        {
        }			
            
		/// <summary>
		/// The collectible items owned by the user
		/// </summary>
        public List<CollectibleItem> CollectibleItems {get; set;}
  }
}
