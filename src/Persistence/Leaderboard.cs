/*
 * Sends leaderboard reads and point updates through GameServerManager, each request stamped with
 * the current session id and naming its leaderboard by Tag.
 */
using System;
using GameServer;

namespace Persistence
{
    /// <summary>
    /// The server's leaderboard service.
    /// </summary>
    public static class Leaderboard
    {
        /// <summary>
        /// Reads a leaderboard for the scope and recency. The caller's callback goes straight to
        /// SendRequest, so it gets the whole response rather than only the status that
        /// UpdateLeaderboardData passes on.
        /// </summary>
        public static void GetLeaderboardData(string leaderboardName, ELeaderboardScope scope, ELeaderboardRecency recency, bool roundRobin, Action<GetLeaderboardDataResponse> callback)
        {
            GetLeaderboardDataRequest request = new GetLeaderboardDataRequest();
            request.SessionId = Session.GetSessionId();
            request.Tag = leaderboardName;
            request.Scope = scope;
            request.Recency = recency;
            request.RoundRobin = roundRobin;
            GameServerManager.Instance.SendRequest("GetLeaderboardData", request, callback);
        }

        /// <summary>
        /// Adds the points to the session user's entry of the leaderboard.
        /// </summary>
        public static void UpdateLeaderboardData(string leaderboardName, long points, Action<ResponseStatus> callback)
        {
            UpdateLeaderboardDataRequest request = new UpdateLeaderboardDataRequest();
            request.SessionId = Session.GetSessionId();
            request.Tag = leaderboardName;
            request.Points = points;
            GameServerManager.Instance.SendRequest("UpdateLeaderboardData", request, delegate(UpdateLeaderboardDataResponse response)
            {
                if (callback != null)
                {
                    callback(response.ResponseStatus);
                }
            });
        }
    }
}
