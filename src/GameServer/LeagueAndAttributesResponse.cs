using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service GetLeagueData
    /// </summary>
    [Serializable]
    [XmlType("LeagueAndAttributesResponse")]
    public partial class LeagueAndAttributesResponse : SerializableResponse<LeagueAndAttributesResponse>
    {
        /// <summary>
        /// Required by XmlSerializer. League and LeagueAttributes start null and stay null if the
        /// response omits them.
        /// </summary>
        public LeagueAndAttributesResponse()
        {
        }			
            
		/// <summary>
		/// The league data returned
		/// </summary>
        public League League {get; set;}
		
        /// <summary>
		/// The list of league attributes
		/// </summary>
        public List<LeagueAttribute> LeagueAttributes {get; set;}
  }
}
