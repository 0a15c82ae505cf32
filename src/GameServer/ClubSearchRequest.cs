using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service ClubSearch
    /// </summary>
    [Serializable]
    [XmlType("ClubSearchRequest")]
    public partial class ClubSearchRequest : SerializableRequest<ClubSearchRequest>
    {
        /// <summary>
        /// Required by XmlSerializer. At least one filter must be set for a search, with filters
        /// prefixed C:ClubName, C:StarRating or C:AttributeName. For the next page, copy
        /// FoundClubsCursor from the previous response into Cursor; leave Cursor null for the first
        /// page. Limit is a long and goes out as 0 unless set.
        /// </summary>
        public ClubSearchRequest()
        {
        }			
            
		/// <summary>
		/// The id of the session the authenticated user created
		/// </summary>
        public string SessionId {get; set;}
		
        /// <summary>
		/// This is used to apply filters on the clubs, clubs with this name will be returned. It is an optional parameter, but one of the filters must be specified for the search. The filters should start with either one of the followings; C:ClubName, C:StarRating, C:AttributeName
		/// </summary>
        public string ClubName {get; set;}
		
        /// <summary>
		/// This is used to apply filters on the clubs, participating clubs that meet the star requirement will be searched. It is an optional parameter, but one of the filters must be specified for the search. The filters should start with either one of the followings; C:ClubName, C:StarRating, C:AttributeName
		/// </summary>
        public string StarRequirement {get; set;}
		
        /// <summary>
		/// The number of clubs will be returned per page
		/// </summary>
        public long Limit {get; set;}
		
        /// <summary>
		/// This is used for pagination, so when the response for a search from the server cannot fit into one page, the response will have another optional parameter in its message body, which you can specify here to return the next page of the results for the search
		/// </summary>
        public string Cursor {get; set;}
		
        /// <summary>
		/// The names of the club attributes to be included in the search result. Only club attributes with this name will be returned. This is an optional parameter and if this field is not specified, all club attributes will be retrieved with club search result
		/// </summary>
        public List<string> AttributeNames {get; set;}
  }
}
