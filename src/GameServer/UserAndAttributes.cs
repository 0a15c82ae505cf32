using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Object UserAndAttributes
    /// </summary>
    [Serializable]
    [XmlType("UserAndAttributes")]
    public partial class UserAndAttributes
    {
        /// <summary>
        /// Required for deserialization. User and UserAttributes start null until the payload fills
        /// them in.
        /// </summary>
        public UserAndAttributes()
        {
        }			
            
		/// <summary>
		/// User
		/// </summary>
        public User User {get; set;}
		
        /// <summary>
		/// List of custom user attributes
		/// </summary>
        public List<UserAttribute> UserAttributes {get; set;}
  }
}
