using System;

namespace Persistence
{
    /// <summary>
    /// AddToGameList takes nudge, creation and update times as long values, while
    /// lastRefreshDateTime is a DateTime. UpdateMessageCountInGameList needs only the game ID, so a
    /// listed game's count can change without resending its meta data XML.
    /// </summary>
    public interface IGameList
    {
        /// <summary>
        /// Last refresh date for the game list
        /// </summary>
        /// <value>The last refresh date time.</value>
        DateTime lastRefreshDateTime { get; set; }

        /// <summary>
        /// Clears all data.
        /// </summary>
        void Clear();

        /// <summary>
        /// Add games to the list
        /// </summary>
        /// <param name="metaDataXML"> A XML containing the meta data for each game.</param>
        /// <param name="gameId">Game unique ID from the server</param>
        /// <param name="lastNudgeTime">The amount of time since the client has been nudged</param>
        /// <param name="createdAt">The date and time this game was created on the server</param>
        /// <param name="updatedAt">The date and time this game was updated on the server</param>
        /// <param name="messageCount">The number of messages this game has</param>
        void AddToGameList(string metaDataXML, string gameId, long lastNudgeTime, long createdAt, long updatedAt, long messageCount);

        /// <summary>
        /// Updates message count for a particular game in the game list
        /// </summary>
        /// <param name="gameId">Game unique ID from the server</param>
        /// <param name="messageCount">The number of messages this game has</param>
        void UpdateMessageCountInGameList(string gameId, long messageCount);
    }
}
