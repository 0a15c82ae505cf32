using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service CurrencyCredit
    /// </summary>
    [Serializable]
    [XmlType("CurrencyCreditRequest")]
    public partial class CurrencyCreditRequest : SerializableRequest<CurrencyCreditRequest>
    {
        /// <summary>
        /// The id of the session the authenticated user created
        /// </summary>
        public string SessionId {get; set;}

        /// <summary>
        /// The amounts to add to the user's currencies
        /// </summary>
        public List<Currency> Currencies {get; set;}

        /// <summary>
        /// The attributes to store with the credit
        /// </summary>
        public List<UserAttribute> UserAttributes {get; set;}
    }
}
