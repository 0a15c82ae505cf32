using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service SaveGameAttributes
    /// </summary>
    [Serializable]
    [XmlType("SaveGameAttributesRequest")]
    public partial class SaveGameAttributesRequest : SerializableRequest<SaveGameAttributesRequest>
    {
        /// <summary>
        /// The id of the session the authenticated user created
        /// </summary>
        public string SessionId {get; set;}

        /// <summary>
        /// Id of the game
        /// </summary>
        public string GameId {get; set;}

        /// <summary>
        /// Meta data for the game
        /// </summary>
        public string MetaData {get; set;}

        /// <summary>
        /// The id of the user whose turn it is
        /// </summary>
        public string NextTurnUserId {get; set;}

        /// <summary>
        /// The game attributes to store
        /// </summary>
        public List<GameAttribute> GameAttributes {get; set;}
    }
}
