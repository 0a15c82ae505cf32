using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service GetSimpleLeaderboardData
    /// </summary>
    [Serializable]
    [XmlType("GetSimpleLeaderboardDataRequest")]
    public partial class GetSimpleLeaderboardDataRequest : SerializableRequest<GetSimpleLeaderboardDataRequest>
    {
        /// <summary>
        /// Required by XmlSerializer. LeaderboardName picks the board directly, unlike
        /// GetLeaderboardDataRequest, which uses Tag, Scope and Recency. RoundRobin false asks for
        /// a single board rather than one per period; SubGroup narrows to a group or period.
        /// </summary>
        public GetSimpleLeaderboardDataRequest()
        {
        }			
            
		/// <summary>
		/// The id of the session the authenticated user created
		/// </summary>
        public string SessionId {get; set;}
		
        /// <summary>
		/// The unique name of the leaderboard for the leaderboard request
		/// </summary>
        public string LeaderboardName {get; set;}
		
        /// <summary>
		/// True if this leaderboard should maintain multiple leaderboards split by time period (e.g week, day, etc...) <b>Must</b> be true if you want to new leaderboards every subperiod (week, day, etc...)
		/// </summary>
        public bool RoundRobin {get; set;}
		
        /// <summary>
		/// Group name for this leaderboard. Useful for if you have multiple different shaped leaderboards (which you can achieve in MasterCloud) or when RoundRobining per specific timeframe (e.g. SubGroup of DAY_PlayerLeaderboard_2014-01-31_DAY would create a daily leaderboard for 2014-01-31)
		/// </summary>
        public string SubGroup {get; set;}
  }
}
