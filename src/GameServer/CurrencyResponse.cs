using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service CurrencyCredit
    /// </summary>
    [Serializable]
    [XmlType("CurrencyResponse")]
    public partial class CurrencyResponse : SerializableResponse<CurrencyResponse>
    {
        /// <summary>
        /// Needed by XmlSerializer. Currencies starts null until the response sets it; each entry
        /// pairs a currency type with an amount.
        /// </summary>
        public CurrencyResponse()
        {
        }			
            
		/// <summary>
		/// The new amount of currency that was just credited
		/// </summary>
        public List<Currency> Currencies {get; set;}
  }
}
