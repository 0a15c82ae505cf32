using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Object LeagueAttribute
    /// </summary>
    [Serializable]
    [XmlType("LeagueAttribute")]
    public partial class LeagueAttribute
    {
        /// <summary>
        /// Kept for XmlSerializer. Each instance carries a single attribute name and value for the
        /// league named by LeagueId.
        /// </summary>
        public LeagueAttribute()
        {
        }			
            
		/// <summary>
		/// Id of the league
		/// </summary>
        public string LeagueId {get; set;}
		
        /// <summary>
		/// The name of the attribute
		/// </summary>
        public string AttributeName {get; set;}
		
        /// <summary>
		/// The attribute value
		/// </summary>
        public string AttributeValue {get; set;}
  }
}
