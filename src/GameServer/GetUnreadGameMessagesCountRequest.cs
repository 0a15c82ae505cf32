using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service GetUnreadMessagesCount
    /// </summary>
    [Serializable]
    [XmlType("GetUnreadGameMessagesCountRequest")]
    public partial class GetUnreadGameMessagesCountRequest : SerializableRequest<GetUnreadGameMessagesCountRequest>
    {
        /// <summary>
        /// Required by XmlSerializer. MessageType tells whether Id names a club or a game, so set
        /// it to match the id being counted.
        /// </summary>
        public GetUnreadGameMessagesCountRequest()
        {
        }			
            
		/// <summary>
		/// The id of the session the authenticated user created
		/// </summary>
        public string SessionId {get; set;}
		
        /// <summary>
		/// The id of the club or game to fetch messages for
		/// </summary>
        public string Id {get; set;}
		
        /// <summary>
		/// Whether this id is from a club or game
		/// </summary>
        public MessageType MessageType {get; set;}
  }
}
