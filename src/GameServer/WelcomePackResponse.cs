using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service GetWelcomePack, ClaimWelcomePack
    /// </summary>
    [Serializable]
    [XmlType("WelcomePackResponse")]
    public partial class WelcomePackResponse : SerializableResponse<WelcomePackResponse>
    {
        /// <summary>
        /// The welcome pack of the code
        /// </summary>
        public WelcomePack WelcomePack {get; set;}
    }
}
