// Stand-in for the game's server: the users, sessions and games it keeps in memory.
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

        public long CreatedAt { get; set; }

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

        int lastId;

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
