using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Object GameWithAttributes
    /// </summary>
    [Serializable]
    [XmlType("GameWithAttributes")]
    public partial class GameWithAttributes
    {
        /// <summary>
        /// Needed for deserialization. Game and GameAttributes both start null until the payload
        /// fills them in.
        /// </summary>
        public GameWithAttributes()
        {
        }			
            
		/// <summary>
		/// Game
		/// </summary>
        public Game Game {get; set;}
		
        /// <summary>
		/// List of custom game attributes
		/// </summary>
        public List<GameAttribute> GameAttributes {get; set;}
  }
}
