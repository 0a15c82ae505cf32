using System;
using System.Collections.Generic;

using Persistence;

/// <summary>
/// The user's games, as the meta data the server keeps beside each game, with the server time of
/// the last refresh.
/// </summary>
public class GameList : IGameList
{
    public List<GameMetaData> Items { get; private set; } = new List<GameMetaData>();

    public DateTime lastRefreshDateTime { get; set; }

    public void Clear()
    {
        Items.Clear();
    }

    /// <summary>
    /// Adds the game, or replaces the one of the same ID.
    /// </summary>
    public void AddToGameList(string metaDataXML, string gameId, long lastNudgeTime, long createdAt, long updatedAt, long messageCount)
    {
        GameMetaData metaData = GameMetaData.FromXML(metaDataXML);
        metaData.ID = gameId;
        metaData.LastNudgeTime = lastNudgeTime;
        metaData.CreatedAt = createdAt;
        metaData.UpdatedAt = updatedAt;
        metaData.MessageCount = messageCount;
        Items.RemoveAll(item => item.ID == gameId);
        Items.Add(metaData);
    }

    public void UpdateMessageCountInGameList(string gameId, long messageCount)
    {
        GameMetaData metaData = Get(gameId);
        if (metaData != null)
        {
            metaData.MessageCount = messageCount;
        }
    }

    /// <summary>
    /// Null if the game is not in the list.
    /// </summary>
    public GameMetaData Get(string gameId)
    {
        return Items.Find(item => item.ID == gameId);
    }

    public int GetYourTurnGamesCount()
    {
        return Items.FindAll(item => item.IsYourTurn()).Count;
    }
}
