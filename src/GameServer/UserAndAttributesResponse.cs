using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service GetUserAttributes, FindUserByNickname, FindUserByEmail
    /// </summary>
    [Serializable]
    [XmlType("UserAndAttributesResponse")]
    public partial class UserAndAttributesResponse : SerializableResponse<UserAndAttributesResponse>
    {
        /// <summary>
        /// The user that was read or found
        /// </summary>
        public User User {get; set;}

        /// <summary>
        /// The requested attributes the user has
        /// </summary>
        public List<UserAttribute> UserAttributes {get; set;}
    }
}
