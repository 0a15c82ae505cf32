using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service GetMessages
    /// </summary>
    [Serializable]
    [XmlType("GameMessageResponse")]
    public partial class GetMessagesResponse : SerializableResponse<GetMessagesResponse>
    {
        /// <summary>
        /// Needed by XmlSerializer. Its XML type name is GameMessageResponse, the same one
        /// GameMessageResponse uses.
        /// </summary>
        public GetMessagesResponse()
        {
        }			
            
		/// <summary>
		/// The most recent games messages
		/// </summary>
        public List<GameMessage> GameMessages {get; set;}
  }
}
