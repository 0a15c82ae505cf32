using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service GetBonusGameOpponents
    /// </summary>
    [Serializable]
    [XmlType("UsersAndAttributesResponse")]
    public partial class UsersAndAttributesResponse : SerializableResponse<UsersAndAttributesResponse>
    {
        /// <summary>
        /// The users found, with the requested attributes
        /// </summary>
        public List<UserAndAttributes> Users {get; set;}
    }
}
