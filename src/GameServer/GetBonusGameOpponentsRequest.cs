using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service GetBonusGameOpponents
    /// </summary>
    [Serializable]
    [XmlType("GetBonusGameOpponentsRequest")]
    public partial class GetBonusGameOpponentsRequest : SerializableRequest<GetBonusGameOpponentsRequest>
    {
        /// <summary>
        /// The id of the session the authenticated user created
        /// </summary>
        public string SessionId {get; set;}

        /// <summary>
        /// The lowest division rank of an opponent
        /// </summary>
        public int MinDivisionRank {get; set;}

        /// <summary>
        /// The highest division rank of an opponent
        /// </summary>
        public int MaxDivisionRank {get; set;}

        /// <summary>
        /// How many opponents at most
        /// </summary>
        public int Count {get; set;}

        /// <summary>
        /// The names of the user attributes to return
        /// </summary>
        public List<string> AttributeNames {get; set;}
    }
}
