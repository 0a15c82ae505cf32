using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service ClubUpdateLeaderboard
    /// </summary>
    [Serializable]
    [XmlType("ClubUpdateLeaderboardRequest")]
    public partial class ClubUpdateLeaderboardRequest : SerializableRequest<ClubUpdateLeaderboardRequest>
    {
        /// <summary>
        /// Needed by XmlSerializer. Keep the last score sent and return it as OriginalValue along
        /// with the new Value, e.g. OriginalValue 120 and Value 150 after a run that raised the
        /// score by 30. Both longs go out as 0 if unset, and RoundRobin as false.
        /// </summary>
        public ClubUpdateLeaderboardRequest()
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
		/// The old point value of this entry. client stores the value of previous score, sends it to the server to update the leaderboard
		/// </summary>
        public long OriginalValue {get; set;}
		
        /// <summary>
		/// The amount of points for this entry
		/// </summary>
        public long Value {get; set;}
		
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
