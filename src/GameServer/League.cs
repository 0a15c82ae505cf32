using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Object League
    /// </summary>
    [Serializable]
    [XmlType("League")]
    public partial class League
    {
        /// <summary>
        /// Needed by XmlSerializer. ExpirationDateTime stays null until the league has started, so
        /// check LeagueStarted or null before parsing it as an ISO 8601 UTC string.
        /// </summary>
        public League()
        {
        }			
            
        /// <summary>
		/// Id of the league
		/// </summary>
        public string LeagueId {get; set;}
		
        /// <summary>
		/// Type of the league
		/// </summary>
        public string LeagueTypeId {get; set;}
		
        /// <summary>
		/// Whether the league has started
		/// </summary>
        public bool LeagueStarted {get; set;}
		
        /// <summary>
		/// Expiration date/time of the league represented as a UTC ISO 8601 compliant string. Note that if the League has not yet started, this will be NULL. Also note that not all reporting tools handle NULL well, so you may want to default to something like '3000-01-01 00:00:00.000000'
		/// </summary>
        public string ExpirationDateTime {get; set;}
  }
}
