using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service SetNickname
    /// </summary>
    [Serializable]
    [XmlType("SetNicknameRequest")]
    public partial class SetNicknameRequest : SerializableRequest<SetNicknameRequest>
    {
        /// <summary>
        /// The id of the session the authenticated user created
        /// </summary>
        public string SessionId {get; set;}

        /// <summary>
        /// The nickname the authenticated user takes, unless another user holds it
        /// </summary>
        public string Nickname {get; set;}
    }
}
