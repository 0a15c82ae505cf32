using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service CurrencySpend
    /// </summary>
    [Serializable]
    [XmlType("CurrencySpendRequest")]
    public partial class CurrencySpendRequest : SerializableRequest<CurrencySpendRequest>
    {
        /// <summary>
        /// The id of the session the authenticated user created
        /// </summary>
        public string SessionId {get; set;}

        /// <summary>
        /// The currency to spend
        /// </summary>
        public string CurrencyType {get; set;}

        /// <summary>
        /// The amount to spend
        /// </summary>
        public long Amount {get; set;}

        /// <summary>
        /// The attributes to store with the spend
        /// </summary>
        public List<UserAttribute> UserAttributes {get; set;}
    }
}
