using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service ClubGetLeaderboard
    /// </summary>
    [Serializable]
    [XmlType("ClubGetLeaderboardRequest")]
    public partial class ClubGetLeaderboardRequest : SerializableRequest<ClubGetLeaderboardRequest>
    {
        /// <summary>
        /// Needed by XmlSerializer. RoundRobin is a bool, so it goes out as false unless set, which
        /// asks for a single leaderboard rather than a new one per period. SubGroup, when set,
        /// names a group or period within that leaderboard.
        /// </summary>
        public ClubGetLeaderboardRequest()
        {
        }			
            
		/// <summary>
		/// The id of the session the authenticated user created
		/// </summary>
        public string SessionId {get; set;}
		
        /// <summary>
		/// The unique name of the leaderboard for the leaderboard request
		/// </summary>
        public string LeaderboardKey {get; set;}
		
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
