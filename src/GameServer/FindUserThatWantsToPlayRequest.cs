using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service FindUserThatWantsToPlay
    /// </summary>
    [Serializable]
    [XmlType("FindUserThatWantsToPlayRequest")]
    public partial class FindUserThatWantsToPlayRequest : SerializableRequest<FindUserThatWantsToPlayRequest>
    {
        /// <summary>
        /// The id of the session the authenticated user created
        /// </summary>
        public string SessionId {get; set;}

        /// <summary>
        /// The division of the user looking for a game
        /// </summary>
        public int DivisionRank {get; set;}

        /// <summary>
        /// The names of the user attributes to return
        /// </summary>
        public List<string> AttributeNames {get; set;}
    }
}
