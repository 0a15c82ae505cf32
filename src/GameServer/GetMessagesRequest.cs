using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service GetMessages
    /// </summary>
    [Serializable]
    [XmlType("GetMessagesRequest")]
    public partial class GetMessagesRequest : SerializableRequest<GetMessagesRequest>
    {
        /// <summary>
        /// Required by XmlSerializer. MessageType says whether Id is a club or a game. Position
        /// sets where fetching starts and Limit caps the number of records; both go out as 0 unless
        /// set.
        /// </summary>
        public GetMessagesRequest()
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
		
        /// <summary>
		/// The position to start fetching messages from
		/// </summary>
        public long Position {get; set;}
		
        /// <summary>
		/// The number of records to get back
		/// </summary>
        public long Limit {get; set;}
  }
}
