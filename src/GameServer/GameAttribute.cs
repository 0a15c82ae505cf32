using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Object GameAttribute
    /// </summary>
    [Serializable]
    [XmlType("GameAttribute")]
    public partial class GameAttribute
    {
        /// <summary>
        /// Kept for XmlSerializer. One name/value pair per instance, linked to its game only
        /// through GameId.
        /// </summary>
        public GameAttribute()
        {
        }			
            
		/// <summary>
		/// Id of the game
		/// </summary>
        public string GameId {get; set;}
		
        /// <summary>
		/// The name of the attribute
		/// </summary>
        public string AttributeName {get; set;}
		
        /// <summary>
		/// The attribute value
		/// </summary>
        public string AttributeValue {get; set;}
  }
}
