using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service GetUnreadMessagesCount
    /// </summary>
    [Serializable]
    [XmlType("UnreadGameMessagesCountResponse")]
    public partial class GetUnreadGameMessagesCountResponse : SerializableResponse<GetUnreadGameMessagesCountResponse>
    {
        /// <summary>
        /// Needed by XmlSerializer. Count is a long and reads 0 when the response omits it.
        /// </summary>
        public GetUnreadGameMessagesCountResponse()
        {
        }			
            
		/// <summary>
		/// The number of unread messages
		/// </summary>
        public long Count {get; set;}
  }
}
