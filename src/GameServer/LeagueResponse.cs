using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service LoadLeagueData
    /// </summary>
    [Serializable]
    [XmlType("LeagueResponse")]
    public partial class LeagueResponse : SerializableResponse<LeagueResponse>
    {
        /// <summary>
        /// Needed by XmlSerializer. League is null until the response fills it.
        /// </summary>
        public LeagueResponse()
        {
        }			
            
		/// <summary>
		/// The league data returned
		/// </summary>
        public League League {get; set;}
  }
}
