using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service MarkAsCheater
    /// </summary>
    [Serializable]
    [XmlType("MarkAsCheaterRequest")]
    public partial class MarkAsCheaterRequest : SerializableRequest<MarkAsCheaterRequest>
    {
        /// <summary>
        /// The id of the session the authenticated user created
        /// </summary>
        public string SessionId {get; set;}

        /// <summary>
        /// Why the authenticated user is marked as a cheater
        /// </summary>
        public string Reason {get; set;}
    }
}
