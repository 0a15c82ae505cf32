using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service GetGameAndAttributes
    /// </summary>
    [Serializable]
    [XmlType("GetGameAndAttributesRequest")]
    public partial class GetGameAndAttributesRequest : SerializableRequest<GetGameAndAttributesRequest>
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
        /// The names of the game attributes to return
        /// </summary>
        public List<string> AttributeNames {get; set;}
    }
}
