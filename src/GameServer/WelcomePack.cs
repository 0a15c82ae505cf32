using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Object WelcomePack
    /// </summary>
    [Serializable]
    [XmlType("WelcomePack")]
    public partial class WelcomePack
    {
        /// <summary>
        /// Needed by XmlSerializer. UserId is the creator of the code and ClaimUserId the one who
        /// claimed it; ClaimUserId starts null and Claimed false. CreatedAt is a UTC timestamp held
        /// as a long.
        /// </summary>
        public WelcomePack()
        {
        }			
            
		/// <summary>
		/// The id of the user that generated this welcome pack code
		/// </summary>
        public string UserId {get; set;}
		
        /// <summary>
		/// The welcome pack code
		/// </summary>
        public string Code {get; set;}
		
        /// <summary>
		/// Whether the welcome pack code has been claimed or not
		/// </summary>
        public bool Claimed {get; set;}
		
        /// <summary>
		/// Customized welcome pack information
		/// </summary>
        public string Data {get; set;}
		
        /// <summary>
		/// The time at which the item was created at in UTC
		/// </summary>
        public long CreatedAt {get; set;}
		
        /// <summary>
		/// The id of the user that claimed this welcome pack code
		/// </summary>
        public string ClaimUserId {get; set;}
  }
}
