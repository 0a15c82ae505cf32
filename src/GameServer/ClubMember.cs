using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Object ClubMember
    /// </summary>
    [Serializable]
    [XmlType("ClubMember")]
    public partial class ClubMember
    {
        /// <summary>
        /// Required by XmlSerializer. Role is a free string, so any text is accepted here; the
        /// roles in use are uppercase words such as OWNER or MEMBER. All fields start null.
        /// </summary>
        public ClubMember()
        {
        }			
            
		/// <summary>
		/// The ID of the club to which this member belongs
		/// </summary>
        public string ClubId {get; set;}
		
        /// <summary>
		/// The ID of the user who is a member in the club
		/// </summary>
        public string UserId {get; set;}
		
        /// <summary>
		/// The nickname of the user in the club
		/// </summary>
        public string NickName {get; set;}
		
        /// <summary>
		/// The role of the member in the club (e.g OWNER, CO-OWNER, MEMBER)
		/// </summary>
        public string Role {get; set;}
		
        /// <summary>
		/// The customized model data of the user in the club
		/// </summary>
        public string ClubMemberData {get; set;}
  }
}
