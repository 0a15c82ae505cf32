using System;
using GameServer;

namespace Persistence
{
    /// <summary>
    /// The server's leaderboard service.
    /// </summary>
    public static class Leaderboard
    {
        public static void GetLeaderboardData(string leaderboardName, ELeaderboardScope scope, ELeaderboardRecency recency, bool roundRobin, Action<GetLeaderboardDataResponse> callback)
        {
            throw new NotImplementedException();
        }
    }
}
