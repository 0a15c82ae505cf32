using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Object UnreadMessageCount
    /// </summary>
    [Serializable]
    [XmlType("UnreadMessageCount")]
    public partial class UnreadMessageCount
    {
        /// <summary>
        /// Used by XmlSerializer. Id refers to either a game or a club; Value counts unread
        /// messages since the last fetch.
        /// </summary>
        public UnreadMessageCount()
        {
        }			
            
		/// <summary>
		/// The unique identifier of the game or club
		/// </summary>
        public string Id {get; set;}
		
        /// <summary>
		/// The number of unread messages since the last fetch 
		/// </summary>
        public long Value {get; set;}
  }
}
