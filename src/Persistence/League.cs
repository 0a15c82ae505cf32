using System;
using System.Collections.Generic;
using GameServer;

namespace Persistence
{
    /// <summary>
    /// The server's league service. Each member of a league is kept as a league attribute holding
    /// that member's XML.
    /// </summary>
    public static class League
    {
        /// <summary>
        /// Puts user in a league of that type (entry fee spent, member XML stored); the callback gets
        /// the league, or null when joining failed.
        /// </summary>
        public static void JoinLeague<T>(IUserData user, string leagueTypeId, int totalUsers, int timeLimitInHours, string currencyType, long entryFee, string leagueUserDataXml, string bucket, Action<T> callback) where T : ILeagueData, new()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Reads the user's leagues changed since the Unix timestamp; the server answers NOT_MODIFIED
        /// with only the unread message counts when none changed.
        /// </summary>
        public static void GetUserLeagues<T>(long sinceTimestamp, Action<ResponseStatus, List<UnreadMessageCount>, List<T>> callback) where T : ILeagueData, new()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Leaves the league, crediting refundAmount of the currency.
        /// </summary>
        public static void WithdrawFromLeague(string leagueId, string currencyType, long refundAmount, Action<ResponseStatus> callback)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Writes league attributes; true on success.
        /// </summary>
        public static void UpdateLeagueUserData(string leagueId, Dictionary<string, string> attributes, Action<bool> callback)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Stores the member's XML in the league together with the user's new currency totals and
        /// named attributes.
        /// </summary>
        public static void AwardLeagueUser(IUserData user, ILeagueData league, string leagueUserDataXml, Dictionary<string, long> currencies, List<string> attributeNames, Action<ResponseStatus> callback)
        {
            throw new NotImplementedException();
        }
    }
}
