using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service GetWelcomePack, ClaimWelcomePack
    /// </summary>
    [Serializable]
    [XmlType("WelcomePackRequest")]
    public partial class WelcomePackRequest : SerializableRequest<WelcomePackRequest>
    {
        /// <summary>
        /// The id of the session the authenticated user created
        /// </summary>
        public string SessionId {get; set;}

        /// <summary>
        /// The welcome pack code
        /// </summary>
        public string Code {get; set;}
    }
}
