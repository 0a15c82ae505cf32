using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service CreateClub
    /// </summary>
    [Serializable]
    [XmlType("CreateClubRequest")]
    public partial class CreateClubRequest : SerializableRequest<CreateClubRequest>
    {
        /// <summary>
        /// Required by XmlSerializer. MinStarRatingJoinRestriction is a string here though Club
        /// holds it as a float, and it may be left null. OwnerRole should be set, usually to
        /// "MEMBER"; OwnerAttribute holds the club attributes as a JSON string.
        /// </summary>
        public CreateClubRequest()
        {
        }			
            
		/// <summary>
		/// The id of the session the authenticated user created
		/// </summary>
        public string SessionId {get; set;}
		
        /// <summary>
		/// The display name of the club
		/// </summary>
        public string DisplayName {get; set;}
		
        /// <summary>
		/// The description of the club
		/// </summary>
        public string Description {get; set;}
		
        /// <summary>
		/// The visibility of the club	
		/// </summary>
        public string Visibility {get; set;}
		
        /// <summary>
		/// The minimum star rating which is needed to join the club. This is an optional field.
		/// </summary>
        public string MinStarRatingJoinRestriction {get; set;}
		
        /// <summary>
		/// The json string of attributes for the club
		/// </summary>
        public string OwnerAttribute {get; set;}
		
        /// <summary>
		/// Role of the authoratative user creating the club. Please default to "MEMBER"
		/// </summary>
        public string OwnerRole {get; set;}
  }
}
