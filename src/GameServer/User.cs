using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Object User
    /// </summary>
    [Serializable]
    [XmlType("User")]
    public partial class User
    {
        /// <summary>
        /// Needed by XmlSerializer. ClubId reads null when the payload omits it, and
        /// FlaggedAsCheater reads false. Password carries the value as stored after one-way
        /// encryption, and is null unless the payload includes it.
        /// </summary>
        public User()
        {
        }			
            
		/// <summary>
		/// Id of the user
		/// </summary>
        public string UserId {get; set;}
		
        /// <summary>
		/// Name of the user
		/// </summary>
        public string Nickname {get; set;}
		
        /// <summary>
		/// Email of the user
		/// </summary>
        public string Email {get; set;}
		
        /// <summary>
		/// Password of the user stored with one-way encryption
		/// </summary>
        public string Password {get; set;}
		
        /// <summary>
		/// The Id of the facebook account linked the user
		/// </summary>
        public string FacebookId {get; set;}
		
        /// <summary>
		/// Whether the user has been flagged as a cheater
		/// </summary>
        public bool FlaggedAsCheater {get; set;}
		
        /// <summary>
		/// The Id of the club the user belongs to
		/// </summary>
        public string ClubId {get; set;}
  }
}
