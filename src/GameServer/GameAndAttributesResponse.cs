using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service GameResume
    /// </summary>
    [Serializable]
    [XmlType("GameAndAttributesResponse")]
    public partial class GameAndAttributesResponse : SerializableResponse<GameAndAttributesResponse>
    {
        /// <summary>
        /// Required by XmlSerializer. Game holds the updated game; GameAttributes stays null when
        /// the response omits the list.
        /// </summary>
        public GameAndAttributesResponse()
        {
        }			
            
		/// <summary>
		/// The updated game resource
		/// </summary>
        public Game Game {get; set;}
		
        /// <summary>
		/// List of custom game attributes
		/// </summary>
        public List<GameAttribute> GameAttributes {get; set;}
  }
}
