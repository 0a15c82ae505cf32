using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Object Session
    /// </summary>
    [Serializable]
    [XmlType("Session")]
    public partial class Session
    {
        /// <summary>
        /// Required by XmlSerializer. SessionType holds the enum's zero value until set, and
        /// SessionId and UserId start null.
        /// </summary>
        public Session()
        {
        }			
            
		/// <summary>
		/// Id of the session that was just created
		/// </summary>
        public string SessionId {get; set;}
		
        /// <summary>
		/// Id of the user the session was created for
		/// </summary>
        public string UserId {get; set;}
		
        /// <summary>
		/// The type of session that was created
		/// </summary>
        public SessionType SessionType {get; set;}
  }
}
