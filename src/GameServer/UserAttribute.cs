using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Object UserAttribute
    /// </summary>
    [Serializable]
    [XmlType("UserAttribute")]
    public partial class UserAttribute
    {
        /// <summary>
        /// Kept for XmlSerializer. One attribute name/value pair per instance, linked to its user
        /// only by UserId.
        /// </summary>
        public UserAttribute()
        {
        }			
            
		/// <summary>
		/// Id of the user
		/// </summary>
        public string UserId {get; set;}
		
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
