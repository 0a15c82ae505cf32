using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service GameResume
    /// </summary>
    [Serializable]
    [XmlType("GameAndAttributesAndCurrencyResponse")]
    public partial class GameAndAttributesAndCurrencyResponse : SerializableResponse<GameAndAttributesAndCurrencyResponse>
    {
        /// <summary>
        /// Needed by XmlSerializer. Game, GameAttributes and Currencies all start null, and any the
        /// response omits stay null.
        /// </summary>
        public GameAndAttributesAndCurrencyResponse()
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
		
        /// <summary>
		/// Currency list
		/// </summary>
        public List<Currency> Currencies {get; set;}
  }
}
