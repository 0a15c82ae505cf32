using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service CurrencyGet
    /// </summary>
    [Serializable]
    [XmlType("CurrencyGetRequest")]
    public partial class CurrencyGetRequest : SerializableRequest<CurrencyGetRequest>
    {
        /// <summary>
        /// The id of the session the authenticated user created
        /// </summary>
        public string SessionId {get; set;}
    }
}
