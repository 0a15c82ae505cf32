using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service GameMessageCreate
    /// </summary>
    [Serializable]
    [XmlType("GameMessageResponse")]
    public partial class GameMessageResponse : SerializableResponse<GameMessageResponse>
    {
        /// <summary>
        /// Required by XmlSerializer. GetMessagesResponse uses the same XML type name,
        /// GameMessageResponse, and the same field.
        /// </summary>
        public GameMessageResponse()
        {
        }			
            
		/// <summary>
		/// The most recent games messages
		/// </summary>
        public List<GameMessage> GameMessages {get; set;}
  }
}
