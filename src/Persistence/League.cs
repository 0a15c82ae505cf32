/*
 * Wraps the server's league requests and builds answers into a caller-chosen ILeagueData type
 * through ToLeague. Members live in league attributes whose names start with
 * MemberAttributePrefix. ToLeague strips that prefix to get each member's key and drops any other
 * attribute. Joining and awarding also refresh the user's currencies through
 * Currency.GetCurrencies. AwardLeagueUser turns currency totals into credits with
 * Currency.ToCredits, which records those totals as the server's known balances as soon as the
 * request is built.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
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
        /// Only attributes whose names start with this are read back as members:
        /// "LeagueUserData_42" yields member key "42". Attributes written through
        /// UpdateLeagueUserData without it are ignored by ToLeague.
        /// </summary>
        const string MemberAttributePrefix = "LeagueUserData_";

        /// <summary>
        /// Puts user in a league of that type (entry fee spent, member XML stored); the callback gets
        /// the league, or null when joining failed.
        /// </summary>
        public static void JoinLeague<T>(IUserData user, string leagueTypeId, int totalUsers, int timeLimitInHours, string currencyType, long entryFee, string leagueUserDataXml, string bucket, Action<T> callback) where T : ILeagueData, new()
        {
            JoinLeagueRequest request = new JoinLeagueRequest();
            request.SessionId = Session.GetSessionId();
            request.LeagueTypeId = leagueTypeId;
            request.TotalUsers = totalUsers;
            request.TimeLimitInHours = timeLimitInHours;
            request.CurrencyType = currencyType;
            request.EntryFee = entryFee;
            request.LeagueUserData = leagueUserDataXml;
            request.Bucket = bucket;
            GameServerManager.Instance.SendRequest("JoinLeague", request, delegate(LeagueAndAttributesAndCurrencyResponse response)
            {
                // On any status other than NO_ERROR, league stays default(T), which for a class
                // type is the null the callback receives on failure.
                T league = default(T);
                if (response.ResponseStatus == ResponseStatus.NO_ERROR)
                {
                    // Currencies are updated before the callback, so the callback already sees
                    // balances after the entry fee.
                    Currency.GetCurrencies(user, response.Currencies);
                    league = ToLeague<T>(response.League, response.LeagueAttributes);
                }
                if (callback != null)
                {
                    callback(league);
                }
            });
        }

        /// <summary>
        /// Reads the user's leagues changed since the Unix timestamp; the server answers NOT_MODIFIED
        /// with only the unread message counts when none changed.
        /// </summary>
        public static void GetUserLeagues<T>(long sinceTimestamp, Action<ResponseStatus, List<UnreadMessageCount>, List<T>> callback) where T : ILeagueData, new()
        {
            GetUserLeaguesRequest request = new GetUserLeaguesRequest();
            request.SessionId = Session.GetSessionId();
            // A negative timestamp is clamped to 0.
            request.UpdatedSince = Math.Max(0, sinceTimestamp);
            GameServerManager.Instance.SendRequest("GetUserLeagues", request, delegate(LeaguesResponse response)
            {
                // The list is built whatever the status, so on NOT_MODIFIED or failure with no
                // leagues the callback gets an empty list, not null. The unread counts are passed
                // as the server sent them and may be null.
                List<T> leagues = new List<T>();
                if (response.Leagues != null)
                {
                    foreach (LeagueWithAttributes league in response.Leagues)
                    {
                        leagues.Add(ToLeague<T>(league.League, league.LeagueAttributes));
                    }
                }
                if (callback != null)
                {
                    callback(response.ResponseStatus, response.UnreadMessageCounts, leagues);
                }
            });
        }

        /// <summary>
        /// Leaves the league, crediting refundAmount of the currency.
        /// </summary>
        public static void WithdrawFromLeague(string leagueId, string currencyType, long refundAmount, Action<ResponseStatus> callback)
        {
            WithdrawFromLeagueRequest request = new WithdrawFromLeagueRequest();
            request.SessionId = Session.GetSessionId();
            request.LeagueId = leagueId;
            request.CurrencyType = currencyType;
            request.RefundAmount = refundAmount;
            GameServerManager.Instance.SendRequest("WithdrawFromLeague", request, delegate(LeagueResponse response)
            {
                if (callback != null)
                {
                    callback(response.ResponseStatus);
                }
            });
        }

        /// <summary>
        /// Writes league attributes; true on success.
        /// </summary>
        public static void UpdateLeagueUserData(string leagueId, Dictionary<string, string> attributes, Action<bool> callback)
        {
            UpdateLeagueAttributesRequest request = new UpdateLeagueAttributesRequest();
            request.SessionId = Session.GetSessionId();
            request.LeagueId = leagueId;
            request.LeagueAttributes = new List<LeagueAttribute>();
            foreach (KeyValuePair<string, string> attribute in attributes)
            {
                LeagueAttribute serverAttribute = new LeagueAttribute();
                serverAttribute.LeagueId = leagueId;
                serverAttribute.AttributeName = attribute.Key;
                serverAttribute.AttributeValue = attribute.Value;
                request.LeagueAttributes.Add(serverAttribute);
            }
            GameServerManager.Instance.SendRequest("UpdateLeagueAttributes", request, delegate(LeagueResponse response)
            {
                if (callback != null)
                {
                    // Every status other than NO_ERROR, including NOT_MODIFIED, collapses to
                    // false.
                    callback(response.ResponseStatus == ResponseStatus.NO_ERROR);
                }
            });
        }

        /// <summary>
        /// Stores the member's XML in the league together with the user's new currency totals and
        /// named attributes.
        /// </summary>
        public static void AwardLeagueUser(IUserData user, ILeagueData league, string leagueUserDataXml, Dictionary<string, long> currencies, List<string> attributeNames, Action<ResponseStatus> callback)
        {
            Dictionary<ECurrencyType, long> totals = new Dictionary<ECurrencyType, long>();
            foreach (KeyValuePair<string, long> currency in currencies)
            {
                // Keys must be ECurrencyType names. Enum.Parse is case-sensitive here and throws
                // ArgumentException for any other name before a request is sent.
                totals[(ECurrencyType)Enum.Parse(typeof(ECurrencyType), currency.Key)] = currency.Value;
            }
            AwardLeagueUserRequest request = new AwardLeagueUserRequest();
            request.SessionId = Session.GetSessionId();
            request.LeagueId = league.LeagueId;
            request.LeagueUserData = leagueUserDataXml;
            // ToCredits sends each total minus the last known server balance and stores the total
            // as the new known balance at once. For example, a known balance of 100 and a total of
            // 150 sends a credit of 50.
            request.Currencies = Currency.ToCredits(totals);
            request.UserAttributes = User.ToServerAttributes(user, attributeNames);
            GameServerManager.Instance.SendRequest("AwardLeagueUser", request, delegate(CurrencyResponse response)
            {
                if (response.ResponseStatus == ResponseStatus.NO_ERROR)
                {
                    // On success the answered balances replace the user's currencies, and they
                    // become the known server balances when no CurrencyCredit request is pending.
                    Currency.GetCurrencies(user, response.Currencies);
                }
                if (callback != null)
                {
                    callback(response.ResponseStatus);
                }
            });
        }

        /// <summary>
        /// Builds a fresh T from the server league. ExpirationDateTime is parsed with the invariant
        /// culture and RoundtripKind, so a string ending in Z or an offset keeps that kind. An
        /// empty string leaves the field at T's default, and an unparsable one throws
        /// FormatException.
        /// </summary>
        static T ToLeague<T>(GameServer.League serverLeague, List<LeagueAttribute> attributes) where T : ILeagueData, new()
        {
            T league = new T();
            league.LeagueId = serverLeague.LeagueId;
            league.LeagueTypeId = serverLeague.LeagueTypeId;
            league.LeagueStarted = serverLeague.LeagueStarted;
            if (!string.IsNullOrEmpty(serverLeague.ExpirationDateTime))
            {
                league.ExpirationDateTime = DateTime.Parse(serverLeague.ExpirationDateTime, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            }
            if (attributes != null)
            {
                foreach (LeagueAttribute attribute in attributes)
                {
                    // The prefix match is ordinal, so case matters: "leagueuserdata_42" is not
                    // read as a member.
                    if (attribute.AttributeName.StartsWith(MemberAttributePrefix, StringComparison.Ordinal))
                    {
                        league.AddUserData(attribute.AttributeName.Substring(MemberAttributePrefix.Length), attribute.AttributeValue);
                    }
                }
            }
            return league;
        }
    }
}
