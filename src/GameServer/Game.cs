using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Object Game
    /// </summary>
    [Serializable]
    [XmlType("Game")]
    public partial class Game
    {
        /// <summary>
        /// Needed by XmlSerializer. LastNudgeTime is 0 for a game that was never nudged, so test it
        /// against 0 rather than null; CreatedAt and UpdatedAt are UTC timestamps held as longs.
        /// </summary>
        public Game()
        {
        }			
            
		/// <summary>
		/// Id of the game
		/// </summary>
        public string GameId {get; set;}
		
        /// <summary>
		/// Meta data for the game
		/// </summary>
        public string MetaData {get; set;}
		
        /// <summary>
		/// Time when someone last nudged a turn based game (returns 0 if turn based game hasn't been nudged)
		/// </summary>
        public long LastNudgeTime {get; set;}
		
        /// <summary>
		/// The time at which the game was created at in UTC
		/// </summary>
        public long CreatedAt {get; set;}
		
        /// <summary>
		/// The time at which the game was last updated in UTC
		/// </summary>
        public long UpdatedAt {get; set;}
  }
}
