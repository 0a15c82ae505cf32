using System;
using System.Collections.Generic;
using GameServer;

namespace Persistence
{
    /// <summary>
    /// The server's match making: bonus-game scores per division and the opponents found from them.
    /// </summary>
    public static class MatchMaking
    {
        /// <summary>
        /// Records that this user plays bonus games in the division.
        /// </summary>
        public static void UpdateBonusGameScore(int divisionRank, Action<ResponseStatus> callback)
        {
            UpdateBonusGameScoreRequest request = new UpdateBonusGameScoreRequest();
            request.SessionId = Session.GetSessionId();
            request.DivisionRank = divisionRank;
            GameServerManager.Instance.SendRequest("UpdateBonusGameScore", request, delegate(UpdateBonusGameScoreResponse response)
            {
                if (callback != null)
                {
                    callback(response.ResponseStatus);
                }
            });
        }

        /// <summary>
        /// Fills opponent with the named attributes of a bonus-game player ranked in the range; true when found.
        /// </summary>
        public static void GetBonusGameOpponent(IUserData opponent, int minDivisionRank, int maxDivisionRank, List<string> attributeNames, Action<bool> callback)
        {
            GetBonusGameOpponents(minDivisionRank, maxDivisionRank, attributeNames, 1, delegate(List<UserAndAttributes> found)
            {
                bool filled = found.Count > 0 && User.FillUser(opponent, found[0]) == ResponseStatus.NO_ERROR;
                if (callback != null)
                {
                    callback(filled);
                }
            });
        }

        /// <summary>
        /// Up to count bonus-game players ranked in the range, with the named attributes.
        /// </summary>
        public static void GetBonusGameOpponents<T>(int minDivisionRank, int maxDivisionRank, List<string> attributeNames, int count, Action<List<T>> callback) where T : IUserData, new()
        {
            GetBonusGameOpponents(minDivisionRank, maxDivisionRank, attributeNames, count, delegate(List<UserAndAttributes> found)
            {
                List<T> opponents = new List<T>();
                foreach (UserAndAttributes user in found)
                {
                    T opponent = new T();
                    if (User.FillUser(opponent, user) == ResponseStatus.NO_ERROR)
                    {
                        opponents.Add(opponent);
                    }
                }
                if (callback != null)
                {
                    callback(opponents);
                }
            });
        }

        /// <summary>
        /// Fills opponent with the named attributes of a user of the division waiting for a game; true when found.
        /// </summary>
        public static void FindUserThatWantsToPlay(IUserData opponent, int divisionRank, List<string> attributeNames, Action<bool> callback)
        {
            FindUserThatWantsToPlayRequest request = new FindUserThatWantsToPlayRequest();
            request.SessionId = Session.GetSessionId();
            request.DivisionRank = divisionRank;
            request.AttributeNames = attributeNames;
            GameServerManager.Instance.SendRequest("FindUserThatWantsToPlay", request, delegate(UserAndAttributesResponse response)
            {
                if (callback != null)
                {
                    callback(User.FillUser(opponent, response) == ResponseStatus.NO_ERROR);
                }
            });
        }

        /// <summary>
        /// The players found; none when the request failed.
        /// </summary>
        static void GetBonusGameOpponents(int minDivisionRank, int maxDivisionRank, List<string> attributeNames, int count, Action<List<UserAndAttributes>> callback)
        {
            GetBonusGameOpponentsRequest request = new GetBonusGameOpponentsRequest();
            request.SessionId = Session.GetSessionId();
            request.MinDivisionRank = minDivisionRank;
            request.MaxDivisionRank = maxDivisionRank;
            request.Count = count;
            request.AttributeNames = attributeNames;
            GameServerManager.Instance.SendRequest("GetBonusGameOpponents", request, delegate(UsersAndAttributesResponse response)
            {
                List<UserAndAttributes> found = (response.ResponseStatus == ResponseStatus.NO_ERROR && response.Users != null) ? response.Users : new List<UserAndAttributes>();
                callback(found);
            });
        }
    }
}
