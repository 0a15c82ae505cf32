// Stand-in for the game's server: leagues, matchmaking, leaderboards and welcome packs, answered from the stored state.
using System;
using System.Collections.Generic;
using System.Globalization;
using GameServer;

namespace ServerStandIn
{
    sealed partial class Services
    {
        const string LeagueUserDataPrefix = "LeagueUserData_";
        const long DayMilliseconds = 24L * 60 * 60 * 1000;

        void AddCompetitions()
        {
            AddForUser<JoinLeagueRequest, LeagueAndAttributesAndCurrencyResponse>("JoinLeague", r => r.SessionId, JoinLeague);
            AddForUser<GetUserLeaguesRequest, LeaguesResponse>("GetUserLeagues", r => r.SessionId, GetUserLeagues);
            AddForUser<WithdrawFromLeagueRequest, LeagueResponse>("WithdrawFromLeague", r => r.SessionId, WithdrawFromLeague);
            AddForUser<UpdateLeagueAttributesRequest, LeagueResponse>("UpdateLeagueAttributes", r => r.SessionId, UpdateLeagueAttributes);
            AddForUser<AwardLeagueUserRequest, CurrencyResponse>("AwardLeagueUser", r => r.SessionId, AwardLeagueUser);
            AddForUser<UpdateBonusGameScoreRequest, UpdateBonusGameScoreResponse>("UpdateBonusGameScore", r => r.SessionId, UpdateBonusGameScore);
            AddForUser<GetBonusGameOpponentsRequest, UsersAndAttributesResponse>("GetBonusGameOpponents", r => r.SessionId, GetBonusGameOpponents);
            AddForUser<FindUserThatWantsToPlayRequest, UserAndAttributesResponse>("FindUserThatWantsToPlay", r => r.SessionId, FindUserThatWantsToPlay);
            AddForUser<UpdateLeaderboardDataRequest, UpdateLeaderboardDataResponse>("UpdateLeaderboardData", r => r.SessionId, UpdateLeaderboardData);
            AddForUser<GetLeaderboardDataRequest, GetLeaderboardDataResponse>("GetLeaderboardData", r => r.SessionId, GetLeaderboardData);
            AddForUser<WelcomePackRequest, WelcomePackResponse>("GetWelcomePack", r => r.SessionId, (user, r) => AnswerWelcomePack(user, r, false));
            AddForUser<WelcomePackRequest, WelcomePackResponse>("ClaimWelcomePack", r => r.SessionId, (user, r) => AnswerWelcomePack(user, r, true));
        }

        /// <summary>
        /// Pays the entry fee and joins the first open league of the type and bucket, or a new one.
        /// </summary>
        LeagueAndAttributesAndCurrencyResponse JoinLeague(ServerUser user, JoinLeagueRequest request)
        {
            long balance = user.Currencies.GetValueOrDefault(request.CurrencyType ?? string.Empty);
            if (balance < request.EntryFee)
            {
                return new LeagueAndAttributesAndCurrencyResponse { ResponseStatus = ResponseStatus.INSUFFICIENT_FUNDS, Currencies = Currencies(user) };
            }
            if (request.EntryFee > 0)
            {
                user.Currencies[request.CurrencyType] = balance - request.EntryFee;
            }
            ServerLeague league = null;
            foreach (ServerLeague open in state.Leagues.Values)
            {
                if (open.LeagueTypeId == request.LeagueTypeId && open.Bucket == request.Bucket && !open.Started
                    && open.MemberUserIds.Count < open.TotalUsers && !open.MemberUserIds.Contains(user.UserId))
                {
                    league = open;
                    break;
                }
            }
            if (league == null)
            {
                league = new ServerLeague
                {
                    LeagueId = state.NewId(),
                    LeagueTypeId = request.LeagueTypeId,
                    Bucket = request.Bucket,
                    TotalUsers = request.TotalUsers,
                    TimeLimitInHours = request.TimeLimitInHours
                };
                state.Leagues.Add(league.LeagueId, league);
            }
            league.MemberUserIds.Add(user.UserId);
            league.Attributes[LeagueUserDataPrefix + user.UserId] = request.LeagueUserData;
            if (league.MemberUserIds.Count >= league.TotalUsers)
            {
                league.Started = true;
                league.ExpirationDateTime = DateTime.UtcNow.AddHours(league.TimeLimitInHours).ToString("o", CultureInfo.InvariantCulture);
            }
            league.UpdatedAt = ServerState.Now();
            return new LeagueAndAttributesAndCurrencyResponse
            {
                ResponseStatus = ResponseStatus.NO_ERROR,
                League = ToLeague(league),
                LeagueAttributes = LeagueAttributes(league),
                Currencies = Currencies(user)
            };
        }

        LeaguesResponse GetUserLeagues(ServerUser user, GetUserLeaguesRequest request)
        {
            List<LeagueWithAttributes> leagues = new List<LeagueWithAttributes>();
            List<UnreadMessageCount> unreadMessageCounts = new List<UnreadMessageCount>();
            bool modified = request.UpdatedSince <= 0;
            foreach (ServerLeague league in state.Leagues.Values)
            {
                if (league.MemberUserIds.Contains(user.UserId))
                {
                    leagues.Add(new LeagueWithAttributes { League = ToLeague(league), LeagueAttributes = LeagueAttributes(league) });
                    unreadMessageCounts.Add(new UnreadMessageCount { Id = league.LeagueId, Value = 0 });
                    modified |= league.UpdatedAt > request.UpdatedSince;
                }
            }
            if (!modified)
            {
                return new LeaguesResponse { ResponseStatus = ResponseStatus.NOT_MODIFIED, UnreadMessageCounts = unreadMessageCounts };
            }
            return new LeaguesResponse { ResponseStatus = ResponseStatus.NO_ERROR, Leagues = leagues, UnreadMessageCounts = unreadMessageCounts };
        }

        LeagueResponse WithdrawFromLeague(ServerUser user, WithdrawFromLeagueRequest request)
        {
            ServerLeague league = MemberLeague(user, request.LeagueId);
            if (league == null)
            {
                return new LeagueResponse { ResponseStatus = ResponseStatus.NOT_FOUND };
            }
            league.MemberUserIds.Remove(user.UserId);
            league.Attributes.Remove(LeagueUserDataPrefix + user.UserId);
            if (request.RefundAmount > 0)
            {
                user.Currencies[request.CurrencyType] = user.Currencies.GetValueOrDefault(request.CurrencyType) + request.RefundAmount;
            }
            league.UpdatedAt = ServerState.Now();
            return new LeagueResponse { ResponseStatus = ResponseStatus.NO_ERROR, League = ToLeague(league) };
        }

        LeagueResponse UpdateLeagueAttributes(ServerUser user, UpdateLeagueAttributesRequest request)
        {
            ServerLeague league = MemberLeague(user, request.LeagueId);
            if (league == null)
            {
                return new LeagueResponse { ResponseStatus = ResponseStatus.NOT_FOUND };
            }
            if (request.LeagueAttributes != null)
            {
                foreach (LeagueAttribute attribute in request.LeagueAttributes)
                {
                    league.Attributes[attribute.AttributeName] = attribute.AttributeValue;
                }
            }
            league.UpdatedAt = ServerState.Now();
            return new LeagueResponse { ResponseStatus = ResponseStatus.NO_ERROR, League = ToLeague(league) };
        }

        CurrencyResponse AwardLeagueUser(ServerUser user, AwardLeagueUserRequest request)
        {
            ServerLeague league = MemberLeague(user, request.LeagueId);
            if (league == null)
            {
                return new CurrencyResponse { ResponseStatus = ResponseStatus.NOT_FOUND };
            }
            league.Attributes[LeagueUserDataPrefix + user.UserId] = request.LeagueUserData;
            if (request.Currencies != null)
            {
                foreach (Currency currency in request.Currencies)
                {
                    user.Currencies[currency.CurrencyType] = user.Currencies.GetValueOrDefault(currency.CurrencyType) + currency.Amount;
                }
            }
            Store(user, request.UserAttributes);
            league.UpdatedAt = ServerState.Now();
            return new CurrencyResponse { ResponseStatus = ResponseStatus.NO_ERROR, Currencies = Currencies(user) };
        }

        UpdateBonusGameScoreResponse UpdateBonusGameScore(ServerUser user, UpdateBonusGameScoreRequest request)
        {
            state.BonusGameScores[user.UserId] = (request.DivisionRank, ServerState.Now());
            return new UpdateBonusGameScoreResponse { ResponseStatus = ResponseStatus.NO_ERROR };
        }

        /// <summary>
        /// Up to Count other users, in random order, whose last bonus-game score was in the division range.
        /// </summary>
        UsersAndAttributesResponse GetBonusGameOpponents(ServerUser user, GetBonusGameOpponentsRequest request)
        {
            List<ServerUser> opponents = new List<ServerUser>();
            foreach (ServerUser other in state.Users.Values)
            {
                (int DivisionRank, long Time) score;
                if (IsOpponent(user, other) && state.BonusGameScores.TryGetValue(other.UserId, out score)
                    && score.DivisionRank >= request.MinDivisionRank && score.DivisionRank <= request.MaxDivisionRank)
                {
                    opponents.Add(other);
                }
            }
            List<UserAndAttributes> users = new List<UserAndAttributes>();
            while (opponents.Count > 0 && users.Count < request.Count)
            {
                int index = state.Random.Next(opponents.Count);
                users.Add(new UserAndAttributes { User = ToUser(opponents[index]), UserAttributes = Attributes(opponents[index], request.AttributeNames) });
                opponents.RemoveAt(index);
            }
            return new UsersAndAttributesResponse { ResponseStatus = ResponseStatus.NO_ERROR, Users = users };
        }

        /// <summary>
        /// The other user who asked for a game by scoring a bonus game: same division first, then the most recent.
        /// </summary>
        UserAndAttributesResponse FindUserThatWantsToPlay(ServerUser user, FindUserThatWantsToPlayRequest request)
        {
            ServerUser found = null;
            (int DivisionRank, long Time) foundScore = default;
            foreach (ServerUser other in state.Users.Values)
            {
                (int DivisionRank, long Time) score;
                if (!IsOpponent(user, other) || !state.BonusGameScores.TryGetValue(other.UserId, out score))
                {
                    continue;
                }
                bool sameDivision = score.DivisionRank == request.DivisionRank;
                bool foundSameDivision = found != null && foundScore.DivisionRank == request.DivisionRank;
                if (found == null || (sameDivision && !foundSameDivision) || (sameDivision == foundSameDivision && score.Time > foundScore.Time))
                {
                    found = other;
                    foundScore = score;
                }
            }
            return UserAndAttributes(found, request.AttributeNames);
        }

        UpdateLeaderboardDataResponse UpdateLeaderboardData(ServerUser user, UpdateLeaderboardDataRequest request)
        {
            state.LeaderboardAdditions.Add((request.Tag, user.UserId, request.Points, ServerState.Now()));
            return new UpdateLeaderboardDataResponse { ResponseStatus = ResponseStatus.NO_ERROR };
        }

        /// <summary>
        /// The points added to the tag within the recency, summed per user and ranked.
        /// </summary>
        GetLeaderboardDataResponse GetLeaderboardData(ServerUser user, GetLeaderboardDataRequest request)
        {
            long since = long.MinValue;
            if (request.Recency == ELeaderboardRecency.Daily)
            {
                since = new DateTimeOffset(DateTime.UtcNow.Date, TimeSpan.Zero).ToUnixTimeMilliseconds();
            }
            else if (request.Recency == ELeaderboardRecency.Weekly)
            {
                since = ServerState.Now() - 7 * DayMilliseconds;
            }
            Dictionary<string, long> points = new Dictionary<string, long>();
            foreach ((string Tag, string UserId, long Points, long Time) addition in state.LeaderboardAdditions)
            {
                if (addition.Tag == request.Tag && addition.Time >= since
                    && (request.Scope != ELeaderboardScope.Friends || addition.UserId == user.UserId))
                {
                    points[addition.UserId] = points.GetValueOrDefault(addition.UserId) + addition.Points;
                }
            }
            List<LeaderboardEntry> entries = new List<LeaderboardEntry>();
            foreach (KeyValuePair<string, long> total in points)
            {
                entries.Add(new LeaderboardEntry { UserId = total.Key, Nickname = state.Users[total.Key].Nickname, Points = total.Value });
            }
            entries.Sort((a, b) => a.Points != b.Points ? b.Points.CompareTo(a.Points) : string.CompareOrdinal(a.UserId, b.UserId));
            LeaderboardEntry me = null;
            for (int i = 0; i < entries.Count; i++)
            {
                entries[i].Position = i + 1;
                if (entries[i].UserId == user.UserId)
                {
                    me = entries[i];
                }
            }
            List<LeaderboardEntry> aroundMe = new List<LeaderboardEntry>();
            if (me != null)
            {
                for (int i = Math.Max(0, (int)me.Position - 3); i < Math.Min(entries.Count, (int)me.Position + 2); i++)
                {
                    aroundMe.Add(entries[i]);
                }
            }
            return new GetLeaderboardDataResponse
            {
                ResponseStatus = ResponseStatus.NO_ERROR,
                TotalEntries = entries.Count,
                LeaderboardName = request.Tag,
                Tag = request.Tag,
                Scope = request.Scope,
                Recency = request.Recency,
                Me = me,
                Top = entries.GetRange(0, Math.Min(10, entries.Count)),
                AroundMe = aroundMe
            };
        }

        /// <summary>
        /// Answers the code's welcome pack for the user; claims it first when claim is set.
        /// </summary>
        WelcomePackResponse AnswerWelcomePack(ServerUser user, WelcomePackRequest request, bool claim)
        {
            WelcomePack pack = state.WelcomePacks.GetValueOrDefault(request.Code ?? string.Empty);
            if (pack == null)
            {
                return new WelcomePackResponse { ResponseStatus = ResponseStatus.NOT_FOUND };
            }
            if (pack.Claimed)
            {
                return new WelcomePackResponse { ResponseStatus = ResponseStatus.WELCOME_PACK_ALREADY_CLAIMED };
            }
            if (claim)
            {
                pack.Claimed = true;
                pack.ClaimUserId = user.UserId;
            }
            long days = (ServerState.Now() - user.CreatedAt) / DayMilliseconds;
            WelcomePack answer = new WelcomePack
            {
                UserId = pack.UserId,
                Code = pack.Code,
                Claimed = pack.Claimed,
                Data = user.CreatedAt + ":" + days,
                CreatedAt = pack.CreatedAt,
                ClaimUserId = pack.ClaimUserId
            };
            return new WelcomePackResponse { ResponseStatus = ResponseStatus.NO_ERROR, WelcomePack = answer };
        }

        /// <summary>
        /// The league with this id when the user is one of its members, else null.
        /// </summary>
        ServerLeague MemberLeague(ServerUser user, string leagueId)
        {
            ServerLeague league = state.Leagues.GetValueOrDefault(leagueId ?? string.Empty);
            return league != null && league.MemberUserIds.Contains(user.UserId) ? league : null;
        }

        /// <summary>
        /// Whether another user may be matched with the user: not the user and no cheater.
        /// </summary>
        static bool IsOpponent(ServerUser user, ServerUser other)
        {
            return other != user && !other.FlaggedAsCheater;
        }

        static League ToLeague(ServerLeague league)
        {
            return new League { LeagueId = league.LeagueId, LeagueTypeId = league.LeagueTypeId, LeagueStarted = league.Started, ExpirationDateTime = league.ExpirationDateTime };
        }

        static List<LeagueAttribute> LeagueAttributes(ServerLeague league)
        {
            List<LeagueAttribute> attributes = new List<LeagueAttribute>();
            foreach (KeyValuePair<string, string> attribute in league.Attributes)
            {
                attributes.Add(new LeagueAttribute { LeagueId = league.LeagueId, AttributeName = attribute.Key, AttributeValue = attribute.Value });
            }
            return attributes;
        }
    }
}
