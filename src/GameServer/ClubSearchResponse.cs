using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service ClubSearch
    /// </summary>
    [Serializable]
    [XmlType("ClubSearchResponse")]
    public partial class ClubSearchResponse : SerializableResponse<ClubSearchResponse>
    {
        /// <summary>
        /// Required by XmlSerializer. A null FoundClubsCursor marks the last page; when it is set,
        /// pass it back as ClubSearchRequest.Cursor to fetch the next one. SuggestedClubs, like the
        /// cursor, appears only when results span several pages, so it may be null.
        /// </summary>
        public ClubSearchResponse()
        {
        }			
            
		/// <summary>
		/// List of found clubs. When the club search result is limited to only one page, or when this response is for the last page of a search request that returned multiple pages, this will be the only field of the club search response. 
		/// </summary>
        public List<ClubWithAttributes> FoundClubs {get; set;}
		
        /// <summary>
		/// When the search response from the server cannot fit into one page, this is an optional parameter returned by the server with the list of suggested clubs, in that case this field will be returned and you can use it to fetch the next page of your club search request.
		/// </summary>
        public string FoundClubsCursor {get; set;}
		
        /// <summary>
		/// When the club search response from the server cannot fit into one page, this is an optional parameter returned by the server with the list of suggested clubs, in that case this field will be returned and you can use it to fetch the next page of your club search request.
		/// </summary>
        public List<ClubWithAttributes> SuggestedClubs {get; set;}
  }
}
