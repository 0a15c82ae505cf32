/*
 * Fetches one leaderboard from Persistence and passes the whole response to a callback, using the
 * same retry action that refers to itself and the same RETRY_COUNT limit as GameActions.
 */
using GameServer;
using Model;
using Persistence;
using System;

namespace GameActions
{
    public class LeaderboardActions
    {
        /// <summary>
        /// Separate from GameActions.RETRY_COUNT, so changing one leaves the other as it is.
        /// </summary>
        static public int RETRY_COUNT = 3;

        static public void GetLeaderboardData(string leaderboardType, ELeaderboardScope leaderboardScope, ELeaderboardRecency recency, bool roundRobin, Action<GetLeaderboardDataResponse> callback)
        {
            // Shown once, outside the retry action, and hidden only on success; this code does not
            // hide it between retries.
            NetworkPopupsManager.ShowNetworkProgress();

            int retryCount = 0;
            Action doGetLeaderboard = null;
            doGetLeaderboard = () =>
            {
                Persistence.Leaderboard.GetLeaderboardData(leaderboardType.ToString(), leaderboardScope, recency, roundRobin,
                  (data) =>
                  {
                      if (data.ResponseStatus == ResponseStatus.NO_ERROR)
                      {
                          NetworkPopupsManager.HideNetworkProgress();

                          if (callback != null)
                          {
                              callback(data);
                          }
                      }
                      else
                      {
                          retryCount++;
                          if (retryCount <= RETRY_COUNT)
                          {
                              NetworkPopupsManager.ShowNetworkRetry(doGetLeaderboard);
                          }
                          else
                          {
                              NetworkPopupsManager.ShowNetworkRestart();
                          }
                      }
                  }
                );
            };

            doGetLeaderboard();
        }
    }
}
