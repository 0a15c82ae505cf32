using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service JoinLeague
    /// </summary>
    [Serializable]
    [XmlType("JoinLeagueRequest")]
    public partial class JoinLeagueRequest : SerializableRequest<JoinLeagueRequest>
    {
        /// <summary>
        /// The id of the session the authenticated user created
        /// </summary>
        public string SessionId {get; set;}

        /// <summary>
        /// The kind of league to join
        /// </summary>
        public string LeagueTypeId {get; set;}

        /// <summary>
        /// How many users a league of this kind holds
        /// </summary>
        public int TotalUsers {get; set;}

        /// <summary>
        /// How long a league of this kind runs once it is full
        /// </summary>
        public int TimeLimitInHours {get; set;}

        /// <summary>
        /// The currency the entry fee is paid in
        /// </summary>
        public string CurrencyType {get; set;}

        /// <summary>
        /// The entry fee
        /// </summary>
        public long EntryFee {get; set;}

        /// <summary>
        /// The joining member's data
        /// </summary>
        public string LeagueUserData {get; set;}

        /// <summary>
        /// The group of leagues to join one of
        /// </summary>
        public string Bucket {get; set;}
    }
}
