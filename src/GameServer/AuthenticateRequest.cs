using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service Authenticate
    /// </summary>
    [Serializable]
    [XmlType("AuthenticateRequest")]
    public partial class AuthenticateRequest : SerializableRequest<AuthenticateRequest>
    {
        /// <summary>
        /// The id of the session the authenticated user created
        /// </summary>
        public string SessionId {get; set;}

        /// <summary>
        /// The names of the user attributes to return
        /// </summary>
        public List<string> AttributeNames {get; set;}
    }
}
