using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Object ClubWithAttributes
    /// </summary>
    [Serializable]
    [XmlType("ClubWithAttributes")]
    public partial class ClubWithAttributes
    {
        /// <summary>
        /// Needed for deserialization. Club and ClubAttributes start null and stay null when the
        /// payload omits them.
        /// </summary>
        public ClubWithAttributes()
        {
        }			
            
		/// <summary>
		/// Club
		/// </summary>
        public Club Club {get; set;}
		
        /// <summary>
		/// List of club attributes
		/// </summary>
        public List<ClubAttribute> ClubAttributes {get; set;}
  }
}
