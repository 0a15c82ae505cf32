using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service JoinLeague
    /// </summary>
    [Serializable]
    [XmlType("LeagueAndAttributesAndCurrencyResponse")]
    public partial class LeagueAndAttributesAndCurrencyResponse : SerializableResponse<LeagueAndAttributesAndCurrencyResponse>
    {
        /// <summary>
        /// The league joined
        /// </summary>
        public League League {get; set;}

        /// <summary>
        /// List of custom league attributes
        /// </summary>
        public List<LeagueAttribute> LeagueAttributes {get; set;}

        /// <summary>
        /// The user's currencies after the entry fee
        /// </summary>
        public List<Currency> Currencies {get; set;}
    }
}
