using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Object LeagueWithAttributes
    /// </summary>
    [Serializable]
    [XmlType("LeagueWithAttributes")]
    public partial class LeagueWithAttributes
    {
        /// <summary>
        /// Needed for deserialization. League and LeagueAttributes start null and remain so when
        /// the payload omits them.
        /// </summary>
        public LeagueWithAttributes()
        {
        }			
            
		/// <summary>
		/// League
		/// </summary>
        public League League {get; set;}
		
        /// <summary>
		/// League Attributes
		/// </summary>
        public List<LeagueAttribute> LeagueAttributes {get; set;}
  }
}
