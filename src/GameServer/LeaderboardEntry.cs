using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Object LeaderboardEntry
    /// </summary>
    [Serializable]
    [XmlType("LeaderboardEntry")]
    public partial class LeaderboardEntry
    {
        /// <summary>
        /// Used by XmlSerializer. Position and Points are longs that read 0 when missing, which
        /// looks the same as a real zero.
        /// </summary>
        public LeaderboardEntry()
        {
        }			
            
		/// <summary>
		/// Id of the user
		/// </summary>
        public string UserId {get; set;}
		
        /// <summary>
		/// Nickname of the user
		/// </summary>
        public string Nickname {get; set;}
		
        /// <summary>
		/// Position of the user in the leaderboard
		/// </summary>
        public long Position {get; set;}
		
        /// <summary>
		/// The amount of points for this entry
		/// </summary>
        public long Points {get; set;}
  }
}
