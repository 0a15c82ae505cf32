using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service Authenticate
    /// </summary>
    [Serializable]
    [XmlType("CurrencyAndAttributesResponse")]
    public partial class CurrencyAndAttributesResponse : SerializableResponse<CurrencyAndAttributesResponse>
    {
        /// <summary>
        /// Required by XmlSerializer. Currencies and UserAttributes each start null and stay null
        /// when the response omits them.
        /// </summary>
        public CurrencyAndAttributesResponse()
        {
        }			
            
		/// <summary>
		/// Currency list
		/// </summary>
        public List<Currency> Currencies {get; set;}
		
        /// <summary>
		/// List of custom user attributes
		/// </summary>
        public List<UserAttribute> UserAttributes {get; set;}
  }
}
