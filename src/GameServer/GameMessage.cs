using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Object GameMessage
    /// </summary>
    [Serializable]
    [XmlType("GameMessage")]
    public partial class GameMessage
    {
        /// <summary>
        /// Required by XmlSerializer. Sort by Position, not CurrentTimeInMilliseconds: messages
        /// sent within one millisecond share a time, e.g. two sent at 1000.2 and 1000.7 ms both
        /// read 1000, while their Position values still differ.
        /// </summary>
        public GameMessage()
        {
        }			
            
		/// <summary>
		/// The id of the user who sent the message (on request, this will always be the authenticating user)
		/// </summary>
        public string FromUserId {get; set;}
		
        /// <summary>
		/// The message itself
		/// </summary>
        public string Message {get; set;}
		
        /// <summary>
		/// The time the message was sent represented in epoch milliseconds. Keep in mind the SQL timestamp(3) 'cuts off' at 3 so arrays of messages may be returned sorted but this time will trail off at 3 and return a greater sort order than expected
		/// </summary>
        public long CurrentTimeInMilliseconds {get; set;}
		
        /// <summary>
		/// This is a position of this game message in psuedo-sorted order, which is useful for identifying messages at the 3 decimal point that would otherwise not sort properly
		/// </summary>
        public long Position {get; set;}
		
        /// <summary>
		/// Arbitrary key/value data to store against the message
		/// </summary>
        public string Data {get; set;}
  }
}
