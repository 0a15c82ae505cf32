using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Object CollectibleItem
    /// </summary>
    [Serializable]
    [XmlType("CollectibleItem")]
    public partial class CollectibleItem
    {
        /// <summary>
        /// Parameterless constructor for XmlSerializer. Id holds the owning user's id, not an id of
        /// the item itself.
        /// </summary>
        public CollectibleItem()
        {
        }			
            
		/// <summary>
		/// The id of the user that owns this item
		/// </summary>
        public string Id {get; set;}
		
        /// <summary>
		/// The actual key of the item
		/// </summary>
        public string Key {get; set;}
		
        /// <summary>
		/// The user-defined model data of the user or club
		/// </summary>
        public string Data {get; set;}
  }
}
