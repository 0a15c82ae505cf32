using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service EventLeaderboardGet
    /// </summary>
    [Serializable]
    [XmlType("EventLeaderboardGetResponse")]
    public partial class EventLeaderboardGetResponse : SerializableResponse<EventLeaderboardGetResponse>
    {
        /// <summary>
        /// Needed by XmlSerializer. With RoundRobin the returned LeaderboardName may include an
        /// appended period, so use it instead of the requested name. Me is one entry that may also
        /// appear in Top or AroundMe.
        /// </summary>
        public EventLeaderboardGetResponse()
        {
        }			
            
		/// <summary>
		/// Total number of entries in this leaderboard spool
		/// </summary>
        public long TotalEntries {get; set;}
		
        /// <summary>
		/// The name of the leaderboard that was fetched, useful for RoundRobin where the leaderboard name may have dates appended to the spool name (e.g. YEAR_Leaderboard_2014 or MONTH_Leaderboard_2014-02)
		/// </summary>
        public string LeaderboardName {get; set;}
		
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
