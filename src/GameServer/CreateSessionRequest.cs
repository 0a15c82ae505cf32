using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service CreateSession
    /// </summary>
    [Serializable]
    [XmlType("CreateSessionRequest")]
    public partial class CreateSessionRequest : SerializableRequest<CreateSessionRequest>
    {
        /// <summary>
        /// The id of the device the session is created from
        /// </summary>
        public string DeviceId {get; set;}

        /// <summary>
        /// The type of session to create
        /// </summary>
        public SessionType SessionType {get; set;}

        /// <summary>
        /// The nickname given to the user when this device has no user yet
        /// </summary>
        public string Nickname {get; set;}
    }
}
