using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service FindUserByEmail
    /// </summary>
    [Serializable]
    [XmlType("FindUserByEmailRequest")]
    public partial class FindUserByEmailRequest : SerializableRequest<FindUserByEmailRequest>
    {
        /// <summary>
        /// The id of the session the authenticated user created
        /// </summary>
        public string SessionId {get; set;}

        /// <summary>
        /// The email of the user to find
        /// </summary>
        public string Email {get; set;}

        /// <summary>
        /// The names of the user attributes to return
        /// </summary>
        public List<string> AttributeNames {get; set;}
    }
}
