using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service GameAttributes
    /// </summary>
    [Serializable]
    [XmlType("GameAttributesResponse")]
    public partial class GameAttributesResponse : SerializableResponse<GameAttributesResponse>
    {
        /// <summary>
        /// Needed for deserialization. GameAttributes starts null and stays null when no list is
        /// returned.
        /// </summary>
        public GameAttributesResponse()
        {
        }			
            
		/// <summary>
		/// List of custom game attributes
		/// </summary>
        public List<GameAttribute> GameAttributes {get; set;}
  }
}
