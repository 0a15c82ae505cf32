using System;
using System.Collections.Generic;
using GameServer;

namespace Persistence
{
    /// <summary>
    /// The server's game service. A game is sent and read as its named attributes plus its meta data.
    /// </summary>
    public static class Game
    {
        /// <summary>
        /// Creates the game for the members; on success the game holds the id the server gave it.
        /// </summary>
        public static void Create(IGameData game, List<string> memberIds, List<string> attributeNames, Action<ResponseStatus> callback)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Fills the game whose id game holds with its meta data and the named attributes.
        /// </summary>
        public static void GetGameAndAttributes(IGameData game, List<string> attributeNames, Action<ResponseStatus> callback)
        {
            throw new NotImplementedException();
        }

        public static void SaveGameAttributes(IGameData game, List<string> attributeNames, Action<ResponseStatus> callback)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Sends the message to the player whose turn it is.
        /// </summary>
        public static void Nudge(string gameId, string message, Action<ResponseStatus> callback)
        {
            throw new NotImplementedException();
        }
    }
}
