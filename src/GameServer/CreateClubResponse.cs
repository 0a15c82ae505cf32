using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service CreateClub
    /// </summary>
    [Serializable]
    [XmlType("CreateClubResponse")]
    public partial class CreateClubResponse : SerializableResponse<CreateClubResponse>
    {
        /// <summary>
        /// Needed for deserialization. Club and User are filled only when creation succeeds, so a
        /// null Club means no club was created.
        /// </summary>
        public CreateClubResponse()
        {
        }			
            
		/// <summary>
		/// The newly created club that the user belongs to. This information will be returned only when the create club request is successful. The updated club information for a club can be found also in other responses
		/// </summary>
        public Club Club {get; set;}
		
        /// <summary>
		/// The user that created the club. This information will be returned only when the create club request is successful. The updated user information can be found also in other /authenticate responses
		/// </summary>
        public User User {get; set;}
  }
}
