using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service ClubGetLeaderboard
    /// </summary>
    [Serializable]
    [XmlType("ClubGetLeaderboardResponse")]
    public partial class ClubGetLeaderboardResponse : SerializableResponse<ClubGetLeaderboardResponse>
    {
        /// <summary>
        /// Required by XmlSerializer. The Club-prefixed fields and the unprefixed fields form two
        /// parallel sets, each with a name, a top list, an around-me list, a single Me entry and a
        /// total count. With RoundRobin the returned name can carry an appended period, so read the
        /// name from here rather than reusing the requested key.
        /// </summary>
        public ClubGetLeaderboardResponse()
        {
        }			
            
		/// <summary>
		/// The name of the leaderboard that was fetched, useful for RoundRobin where the leaderboard name may have dates appended to the spool name (e.g. YEAR_Leaderboard_2014 or MONTH_Leaderboard_2014-02)
		/// </summary>
        public string ClubLeaderboardName {get; set;}
		
        /// <summary>
		/// The body of the requested leaderboard top spool
		/// </summary>
        public List<LeaderboardEntry> ClubTop {get; set;}
		
        /// <summary>
		/// The body of the requested leaderboard around me spool
		/// </summary>
        public List<LeaderboardEntry> ClubAroundMe {get; set;}
		
        /// <summary>
		/// Requested player entry for the leaderboard (subset of the 3 lists, or a lookup if needed)
		/// </summary>
        public LeaderboardEntry ClubMe {get; set;}
		
        /// <summary>
		/// Total number of entries in this leaderboard spool
		/// </summary>
        public long ClubTotalEntries {get; set;}
		
        /// <summary>
		/// The name of the leaderboard that was fetched, useful for RoundRobin where the leaderboard name may have dates appended to the spool name (e.g. YEAR_Leaderboard_2014 or MONTH_Leaderboard_2014-02)
		/// </summary>
        public string LeaderboardName {get; set;}
		
        /// <summary>
		/// The body of the requested leaderboard top spool
		/// </summary>
        public List<LeaderboardEntry> Top {get; set;}
		
        /// <summary>
		/// Requested player entry for the leaderboard (subset of the 3 lists, or a lookup if needed)
		/// </summary>
        public LeaderboardEntry Me {get; set;}
		
        /// <summary>
		/// The body of the requested leaderboard around me spool
		/// </summary>
        public List<LeaderboardEntry> AroundMe {get; set;}
		
        /// <summary>
		/// Total number of entries in this leaderboard spool
		/// </summary>
        public long TotalEntries {get; set;}
  }
}
