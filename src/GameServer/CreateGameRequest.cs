using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service CreateGame
    /// </summary>
    [Serializable]
    [XmlType("CreateGameRequest")]
    public partial class CreateGameRequest : SerializableRequest<CreateGameRequest>
    {
        /// <summary>
        /// The id of the session the authenticated user created
        /// </summary>
        public string SessionId {get; set;}

        /// <summary>
        /// The ids of the users that are members of the game
        /// </summary>
        public List<string> MemberIds {get; set;}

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
