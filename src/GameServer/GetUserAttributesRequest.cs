using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service GetUserAttributes
    /// </summary>
    [Serializable]
    [XmlType("GetUserAttributesRequest")]
    public partial class GetUserAttributesRequest : SerializableRequest<GetUserAttributesRequest>
    {
        /// <summary>
        /// The id of the session the authenticated user created
        /// </summary>
        public string SessionId {get; set;}

        /// <summary>
        /// The id of the user whose attributes are read
        /// </summary>
        public string UserId {get; set;}

        /// <summary>
        /// The names of the user attributes to return
        /// </summary>
        public List<string> AttributeNames {get; set;}
    }
}
