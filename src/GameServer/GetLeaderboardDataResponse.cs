using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service GetLeaderboardData
    /// </summary>
    [Serializable]
    [XmlType("LeaderboardDataResponse")]
    public partial class GetLeaderboardDataResponse : SerializableResponse<GetLeaderboardDataResponse>
    {
        /// <summary>
        /// Needed by XmlSerializer. Its XML type name, LeaderboardDataResponse, is shared with
        /// GetSimpleLeaderboardDataResponse, which declares the same fields. Tag, Scope and Recency
        /// describe the board returned; Me is a single entry that may also appear in Top or
        /// AroundMe.
        /// </summary>
        public GetLeaderboardDataResponse()
        {
        }			
            
		/// <summary>
		/// Total number of entries in this leaderboard spool
		/// </summary>
        public long TotalEntries {get; set;}
		
        /// <summary>
		/// The name of the leaderboard that was fetched
		/// </summary>
        public string LeaderboardName {get; set;}
		
        /// <summary>
		/// The leaderboard tag 
		/// </summary>
        public string Tag {get; set;}
		
        /// <summary>
		/// The leaderboard scope
		/// </summary>
        public ELeaderboardScope Scope {get; set;}
		
        /// <summary>
		/// The leaderboard recency
		/// </summary>
        public ELeaderboardRecency Recency {get; set;}
		
        /// <summary>
		/// Requested player entry for the leaderboard (subset of the 3 lists, or a lookup if needed)
		/// </summary>
        public LeaderboardEntry Me {get; set;}
		
        /// <summary>
		/// The body of the requested leaderboard top spool
		/// </summary>
        public List<LeaderboardEntry> Top {get; set;}
		
        /// <summary>
		/// The body of the requested leaderboard around me spool
		/// </summary>
        public List<LeaderboardEntry> AroundMe {get; set;}
  }
}
