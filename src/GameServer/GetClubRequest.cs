using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service GetClub
    /// </summary>
    [Serializable]
    [XmlType("GetClubRequest")]
    public partial class GetClubRequest : SerializableRequest<GetClubRequest>
    {
        /// <summary>
        /// Required by XmlSerializer. AttributeNames chooses which club attributes come back: an
        /// empty list asks for all of them, while null leaves the element out of the request.
        /// </summary>
        public GetClubRequest()
        {
        }			
            
		/// <summary>
		/// The id of the session the authenticated user created
		/// </summary>
        public string SessionId {get; set;}
		
        /// <summary>
		/// The id of the club to fetch
		/// </summary>
        public string ClubId {get; set;}
		
        /// <summary>
		/// The names of the club attributes to be fetched with the club. This is an optional parameter and you should specify the names as a parameter to the getClub message body if you want to get specific club attributes. To retrieve all the club attributes, you can set this field as an empty JSON array
		/// </summary>
        public List<string> AttributeNames {get; set;}
  }
}
