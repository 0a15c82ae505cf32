using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Object Currency
    /// </summary>
    [Serializable]
    [XmlType("Currency")]
    public partial class Currency
    {
        /// <summary>
        /// Used by XmlSerializer. Amount is a long and reads 0 when the element is absent.
        /// </summary>
        public Currency()
        {
        }			
            
		/// <summary>
		/// Currency type of this entry
		/// </summary>
        public string CurrencyType {get; set;}
		
        /// <summary>
		/// The amount of points for this entry
		/// </summary>
        public long Amount {get; set;}
  }
}
