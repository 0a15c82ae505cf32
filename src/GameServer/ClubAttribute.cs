using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Object ClubAttribute
    /// </summary>
    [Serializable]
    [XmlType("ClubAttribute")]
    public partial class ClubAttribute
    {
        /// <summary>
        /// Kept for XmlSerializer. Each instance is one name/value pair, tied to its club only
        /// through ClubId, and all three strings start null.
        /// </summary>
        public ClubAttribute()
        {
        }			
            
		/// <summary>
		/// The ID of the club to which this attribute belongs
		/// </summary>
        public string ClubId {get; set;}
		
        /// <summary>
		/// The name of the attribute
		/// </summary>
        public string AttributeName {get; set;}
		
        /// <summary>
		/// The value of the attribute
		/// </summary>
        public string AttributeValue {get; set;}
  }
}
