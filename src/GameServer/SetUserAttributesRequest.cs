using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service SetUserAttributes
    /// </summary>
    [Serializable]
    [XmlType("SetUserAttributesRequest")]
    public partial class SetUserAttributesRequest : SerializableRequest<SetUserAttributesRequest>
    {
        /// <summary>
        /// The id of the session the authenticated user created
        /// </summary>
        public string SessionId {get; set;}

        /// <summary>
        /// The attributes to store for the authenticated user
        /// </summary>
        public List<UserAttribute> UserAttributes {get; set;}
    }
}
