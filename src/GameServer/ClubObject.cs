using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Object Club
    /// </summary>
    [Serializable]
    [XmlType("Club")]
    public partial class Club
    {
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to rebuild a Club, so keep it
        /// if another constructor is added. Strings left unset stay null, while
        /// MinStarRatingJoinRestriction, NumberOfUsers, CreatedAt and UpdatedAt read 0 until the
        /// payload sets them.
        /// </summary>
        public Club()
        {
        }			
            
		/// <summary>
		/// Id of the club
		/// </summary>
        public string ClubId {get; set;}
		
        /// <summary>
		/// Display Name for the club which can be changeable by the owner of the club
		/// </summary>
        public string DisplayName {get; set;}
		
        /// <summary>
		/// Description of the club
		/// </summary>
        public string Description {get; set;}
		
        /// <summary>
		/// Visibility value, should be one of the following: "Public", "Private", "Invite Only"
		/// </summary>
        public string Visibility {get; set;}
		
        /// <summary>
		/// Minimum star rating requirement to join the club
		/// </summary>
        public float MinStarRatingJoinRestriction {get; set;}
		
        /// <summary>
		/// The total number of users belonging to this club
		/// </summary>
        public int NumberOfUsers {get; set;}
		
        /// <summary>
		/// The time at which the club was created at in UTC
		/// </summary>
        public long CreatedAt {get; set;}
		
        /// <summary>
		/// The time at which the club was last updated at in UTC
		/// </summary>
        public long UpdatedAt {get; set;}
  }
}
