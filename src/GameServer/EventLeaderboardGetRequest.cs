using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service EventLeaderboardGet
    /// </summary>
    [Serializable]
    [XmlType("EventLeaderboardGetRequest")]
    public partial class EventLeaderboardGetRequest : SerializableRequest<EventLeaderboardGetRequest>
    {
        /// <summary>
        /// Required by XmlSerializer. LeaderboardName picks the board and may carry an inviter's
        /// user id for social boards, such as Leaderboard.Social.111. RoundRobin goes out as false
        /// unless set, asking for a single board rather than one per period; SubGroup narrows to a
        /// group or period.
        /// </summary>
        public EventLeaderboardGetRequest()
        {
        }			
            
		/// <summary>
		/// The id of the session the authenticated user created
		/// </summary>
        public string SessionId {get; set;}
		
        /// <summary>
		/// The unique name of the Leaderboard to return. Specifically useful if you have social leaderboards that are created when a user invites a friend by passing in the inviters userId(e.g. Leaderboard.Social.111, Leaderboard.Social.112, etc...)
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
