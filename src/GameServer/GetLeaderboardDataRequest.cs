using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service GetLeaderboardData
    /// </summary>
    [Serializable]
    [XmlType("GetLeaderboardDataRequest")]
    public partial class GetLeaderboardDataRequest : SerializableRequest<GetLeaderboardDataRequest>
    {
        /// <summary>
        /// Required by XmlSerializer. Scope and Recency are enums and go out as their zero value
        /// unless set, so assign both. Tag selects the leaderboard; RoundRobin false asks for a
        /// single board rather than one per period, and SubGroup narrows to a group or period.
        /// </summary>
        public GetLeaderboardDataRequest()
        {
        }			
            
		/// <summary>
		/// The id of the session the authenticated user created
		/// </summary>
        public string SessionId {get; set;}
		
        /// <summary>
		/// The tag to use in retrieving the leaderboard
		/// </summary>
        public string Tag {get; set;}
		
        /// <summary>
		/// The scope type of the leaderboard to retrieve	
		/// </summary>
        public ELeaderboardScope Scope {get; set;}
		
        /// <summary>
		/// The recency type of the leaderboard to retrieve
		/// </summary>
        public ELeaderboardRecency Recency {get; set;}
		
        /// <summary>
		/// Group name for this leaderboard. Useful for if you have multiple different shaped leaderboards (which you can achieve in MasterCloud) or when RoundRobining per specific timeframe	(e.g. SubGroup of DAY_PlayerLeaderboard_2014-01-31_DAY would create a daily leaderboard for 2014-01-31)	
		/// </summary>
        public string SubGroup {get; set;}
		
        /// <summary>
		/// True if this leaderboard should maintain multiple leaderboards split by time period (e.g week, day, etc...) <b>Must</b> be true if you want to new leaderboards every subperiod (week, day, etc...)
		/// </summary>
        public bool RoundRobin {get; set;}
  }
}
