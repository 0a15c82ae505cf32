using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service AddCollectibleItems
    /// </summary>
    [Serializable]
    [XmlType("AddCollectibleItemsRequest")]
    public partial class AddCollectibleItemsRequest : SerializableRequest<AddCollectibleItemsRequest>
    {
        /// <summary>
        /// Required by XmlSerializer. Id names a single recipient and UserIds several, and both
        /// travel in the same message. ActiveTime and ExpireInSeconds are longs, so they go out as
        /// 0 unless set; ExpireInSeconds is measured in seconds.
        /// </summary>
        public AddCollectibleItemsRequest()
        {
        }			
            
		/// <summary>
		/// The id of the session the authenticated user created
		/// </summary>
        public string SessionId {get; set;}
		
        /// <summary>
		/// The id of the user that will receive the item
		/// </summary>
        public string Id {get; set;}
		
        /// <summary>
		/// The actual key of the item
		/// </summary>
        public string Key {get; set;}
		
        /// <summary>
		/// The user-defined model data of the user or club
		/// </summary>
        public string Data {get; set;}
		
        /// <summary>
		/// The ids of the user that will receive the item
		/// </summary>
        public List<string> UserIds {get; set;}
		
        /// <summary>
		/// The time of the player spent with this item
		/// </summary>
        public long ActiveTime {get; set;}
		
        /// <summary>
		/// How long the item exists in seconds
		/// </summary>
        public long ExpireInSeconds {get; set;}
  }
}
