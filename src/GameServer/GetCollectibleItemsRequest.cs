using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service GetCollectibleItems
    /// </summary>
    [Serializable]
    [XmlType("GetCollectibleItemsRequest")]
    public partial class GetCollectibleItemsRequest : SerializableRequest<GetCollectibleItemsRequest>
    {
        /// <summary>
        /// Required by XmlSerializer. Id names the user whose items are fetched; it is not an item
        /// id.
        /// </summary>
        public GetCollectibleItemsRequest()
        {
        }			
            
		/// <summary>
		/// The id of the session the authenticated user created
		/// </summary>
        public string SessionId {get; set;}
		
        /// <summary>
		/// The id of the user that owns the items
		/// </summary>
        public string Id {get; set;}
  }
}
