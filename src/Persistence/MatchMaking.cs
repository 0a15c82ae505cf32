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
            throw new NotImplementedException();
        }

        /// <summary>
        /// Fills opponent with the named attributes of a bonus-game player ranked in the range; true when found.
        /// </summary>
        public static void GetBonusGameOpponent(IUserData opponent, int minDivisionRank, int maxDivisionRank, List<string> attributeNames, Action<bool> callback)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Up to count bonus-game players ranked in the range, with the named attributes.
        /// </summary>
        public static void GetBonusGameOpponents<T>(int minDivisionRank, int maxDivisionRank, List<string> attributeNames, int count, Action<List<T>> callback) where T : IUserData, new()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Fills opponent with the named attributes of a user of the division waiting for a game; true when found.
        /// </summary>
        public static void FindUserThatWantsToPlay(IUserData opponent, int divisionRank, List<string> attributeNames, Action<bool> callback)
        {
            throw new NotImplementedException();
        }
    }
}
