using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service GameResume
    /// </summary>
    [Serializable]
    [XmlType("GameResponse")]
    public partial class GameResponse : SerializableResponse<GameResponse>
    {
        /// <summary>
        /// Needed by XmlSerializer. Game is null until the response fills it.
        /// </summary>
        public GameResponse()
        {
        }			
            
		/// <summary>
		/// The updated game resource
		/// </summary>
        public Game Game {get; set;}
  }
}
