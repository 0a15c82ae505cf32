using System;
using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// Service WithdrawFromLeague
    /// </summary>
    [Serializable]
    [XmlType("WithdrawFromLeagueRequest")]
    public partial class WithdrawFromLeagueRequest : SerializableRequest<WithdrawFromLeagueRequest>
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
        /// The currency the refund is paid in
        /// </summary>
        public string CurrencyType {get; set;}

        /// <summary>
        /// The amount refunded
        /// </summary>
        public long RefundAmount {get; set;}
    }
}
