using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service FindUserByNickname
    /// </summary>
    [Serializable]
    [XmlType("FindUserByNicknameRequest")]
    public partial class FindUserByNicknameRequest : SerializableRequest<FindUserByNicknameRequest>
    {
        /// <summary>
        /// The id of the session the authenticated user created
        /// </summary>
        public string SessionId {get; set;}

        /// <summary>
        /// The nickname of the user to find
        /// </summary>
        public string Nickname {get; set;}

        /// <summary>
        /// The names of the user attributes to return
        /// </summary>
        public List<string> AttributeNames {get; set;}
    }
}
