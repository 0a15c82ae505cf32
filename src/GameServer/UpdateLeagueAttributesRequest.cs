using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service UpdateLeagueAttributes
    /// </summary>
    [Serializable]
    [XmlType("UpdateLeagueAttributesRequest")]
    public partial class UpdateLeagueAttributesRequest : SerializableRequest<UpdateLeagueAttributesRequest>
    {
        /// <summary>
        /// The id of the session the authenticated user created
        /// </summary>
        public string SessionId {get; set;}

        /// <summary>
        /// Id of the league
        /// </summary>
        public string LeagueId {get; set;}

        /// <summary>
        /// The league attributes to store
        /// </summary>
        public List<LeagueAttribute> LeagueAttributes {get; set;}
    }
}
