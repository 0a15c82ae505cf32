using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service AwardLeagueUser
    /// </summary>
    [Serializable]
    [XmlType("AwardLeagueUserRequest")]
    public partial class AwardLeagueUserRequest : SerializableRequest<AwardLeagueUserRequest>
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
        /// The member's data
        /// </summary>
        public string LeagueUserData {get; set;}

        /// <summary>
        /// The amounts credited
        /// </summary>
        public List<Currency> Currencies {get; set;}

        /// <summary>
        /// The user attributes to store
        /// </summary>
        public List<UserAttribute> UserAttributes {get; set;}
    }
}
