// Stand-in for the game's server: the users, sessions, games, leagues, scores and welcome packs it keeps in memory.
using System;
using System.Collections.Generic;
using GameServer;

namespace ServerStandIn
{
    /// <summary>
    /// A user as the server stores it. Currencies map a type ("SOFT", "HARD") to its balance.
    /// </summary>
    public sealed class ServerUser
    {
        public string UserId { get; set; }

        public string Nickname { get; set; }

        public string Email { get; set; }

        public string DeviceId { get; set; }

        public Dictionary<string, string> Attributes { get; } = new Dictionary<string, string>();

        public Dictionary<string, long> Currencies { get; } = new Dictionary<string, long>();

        public bool FlaggedAsCheater { get; set; }

        public string CheaterReason { get; set; }

        /// <summary>
        /// When the user was made, in Unix milliseconds.
        /// </summary>
        public long CreatedAt { get; set; }
    }

    public sealed class ServerSession
    {
        public string SessionId { get; set; }

        public string UserId { get; set; }

        public SessionType SessionType { get; set; }
    }

    /// <summary>
    /// A game as the server stores it; times are Unix milliseconds, as on the wire.
    /// </summary>
    public sealed class ServerGame
    {
        public string GameId { get; set; }

        public List<string> MemberUserIds { get; } = new List<string>();

        public Dictionary<string, string> Attributes { get; } = new Dictionary<string, string>();

        public string MetaData { get; set; }

        public string TurnUserId { get; set; }

        public long LastNudgeTime { get; set; }

        public string NudgeMessage { get; set; }

        public long CreatedAt { get; set; }

        public long UpdatedAt { get; set; }
    }

    /// <summary>
    /// A league as the server stores it. Each member's data is the attribute "LeagueUserData_" + its user id;
    /// ExpirationDateTime is an ISO 8601 UTC string, empty until the league has started.
    /// </summary>
    public sealed class ServerLeague
    {
        public string LeagueId { get; set; }

        public string LeagueTypeId { get; set; }

        public string Bucket { get; set; }

        public int TotalUsers { get; set; }

        public int TimeLimitInHours { get; set; }

        public bool Started { get; set; }

        public string ExpirationDateTime { get; set; } = string.Empty;

        public Dictionary<string, string> Attributes { get; } = new Dictionary<string, string>();

        public List<string> MemberUserIds { get; } = new List<string>();

        public long UpdatedAt { get; set; }
    }

    /// <summary>
    /// Everything the server knows; callers hold the lock on it while they read or change it.
    /// </summary>
    sealed class ServerState
    {
        public readonly Dictionary<string, ServerUser> Users = new Dictionary<string, ServerUser>();
        public readonly Dictionary<string, ServerSession> Sessions = new Dictionary<string, ServerSession>();
        public readonly Dictionary<string, ServerGame> Games = new Dictionary<string, ServerGame>();
        public readonly Dictionary<string, ServerLeague> Leagues = new Dictionary<string, ServerLeague>();

        /// <summary>
        /// Per user id: the division rank and time of the user's last bonus-game score.
        /// </summary>
        public readonly Dictionary<string, (int DivisionRank, long Time)> BonusGameScores = new Dictionary<string, (int DivisionRank, long Time)>();

        /// <summary>
        /// Every addition of points to a leaderboard, in the order they came.
        /// </summary>
        public readonly List<(string Tag, string UserId, long Points, long Time)> LeaderboardAdditions = new List<(string Tag, string UserId, long Points, long Time)>();

        /// <summary>
        /// Welcome packs by code.
        /// </summary>
        public readonly Dictionary<string, WelcomePack> WelcomePacks = new Dictionary<string, WelcomePack>();

        public readonly Random Random = new Random();

        static readonly string[] WelcomePackCodes = { "WELCOME", "ROOKIE", "OPENINGDAY" };

        int lastId;

        public ServerState()
        {
            foreach (string code in WelcomePackCodes)
            {
                WelcomePacks.Add(code, new WelcomePack { Code = code, CreatedAt = Now() });
            }
        }

        public static long Now()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        }

        public string NewId()
        {
            lastId++;
            return lastId.ToString();
        }

        public ServerUser FindUser(Func<ServerUser, bool> match)
        {
            foreach (ServerUser user in Users.Values)
            {
                if (match(user))
                {
                    return user;
                }
            }
            return null;
        }

        public ServerUser FindByNickname(string nickname)
        {
            return FindUser(user => string.Equals(user.Nickname, nickname, StringComparison.OrdinalIgnoreCase));
        }

        public ServerUser FindByEmail(string email)
        {
            return FindUser(user => string.Equals(user.Email, email, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The user the session belongs to, or null when the session is unknown.
        /// </summary>
        public ServerUser SessionUser(string sessionId)
        {
            ServerSession session;
            if (sessionId == null || !Sessions.TryGetValue(sessionId, out session))
            {
                return null;
            }
            return Users[session.UserId];
        }

        public ServerGame AddGame(string metaData, string[] memberUserIds)
        {
            ServerGame game = new ServerGame { GameId = NewId(), MetaData = metaData, CreatedAt = Now() };
            game.UpdatedAt = game.CreatedAt;
            game.MemberUserIds.AddRange(memberUserIds);
            game.TurnUserId = memberUserIds.Length > 0 ? memberUserIds[0] : null;
            Games.Add(game.GameId, game);
            return game;
        }
    }
}
