/*
 * Wraps the server's game requests. Each public method builds a request stamped with the current
 * session id and sends it through GameServerManager.Instance. The answer handler copies server
 * results into the caller's IGameData or IGameList before passing the status to the callback, so
 * the callback sees the updated object. Create, GetGameAndAttributes and SaveGameAttributes share
 * the ToServerAttributes conversion or the SetTimes step. The reads and saves send game.ID, so
 * they need a game that already holds its id, for example one filled by a successful Create.
 */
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
            CreateGameRequest request = new CreateGameRequest();
            request.SessionId = Session.GetSessionId();
            request.MemberIds = memberIds;
            request.MetaData = game.ToMetaDataXML();
            request.NextTurnUserId = game.GetValidNextTurnID();
            // ToServerAttributes tags each attribute with the game's ID as it stands now, which at
            // creation is still the id held before the answer, since the server's id is only
            // assigned in the handler below.
            request.GameAttributes = ToServerAttributes(game, attributeNames);
            GameServerManager.Instance.SendRequest("CreateGame", request, delegate(GameResponse response)
            {
                if (response.ResponseStatus == ResponseStatus.NO_ERROR)
                {
                    // The id is set before the callback runs, so the callback can go straight on
                    // to GetGameAndAttributes or SaveGameAttributes, both of which send game.ID.
                    game.ID = response.Game.GameId;
                    SetTimes(game, response.Game);
                }
                if (callback != null)
                {
                    callback(response.ResponseStatus);
                }
            });
        }

        /// <summary>
        /// Fills the game whose id game holds with its meta data and the named attributes.
        /// </summary>
        public static void GetGameAndAttributes(IGameData game, List<string> attributeNames, Action<ResponseStatus> callback)
        {
            GetGameAndAttributesRequest request = new GetGameAndAttributesRequest();
            request.SessionId = Session.GetSessionId();
            request.GameId = game.ID;
            request.AttributeNames = attributeNames;
            GameServerManager.Instance.SendRequest("GetGameAndAttributes", request, delegate(GameAndAttributesResponse response)
            {
                if (response.ResponseStatus == ResponseStatus.NO_ERROR)
                {
                    // Answered attributes are folded into a dictionary, so a name repeated in the
                    // answer keeps its last value. A null attribute list still reaches
                    // FromAttributes, as an empty dictionary.
                    Dictionary<string, string> attributes = new Dictionary<string, string>();
                    if (response.GameAttributes != null)
                    {
                        foreach (GameAttribute attribute in response.GameAttributes)
                        {
                            attributes[attribute.AttributeName] = attribute.AttributeValue;
                        }
                    }
                    game.FromAttributes(attributes);
                    // Times are applied after FromAttributes, so the server's CreatedAt and
                    // UpdatedAt win over any values the attributes set.
                    SetTimes(game, response.Game);
                }
                if (callback != null)
                {
                    callback(response.ResponseStatus);
                }
            });
        }

        /// <summary>
        /// Writes the named attributes, the meta data and whose turn it is.
        /// </summary>
        public static void SaveGameAttributes(IGameData game, List<string> attributeNames, Action<ResponseStatus> callback)
        {
            SaveGameAttributesRequest request = new SaveGameAttributesRequest();
            request.SessionId = Session.GetSessionId();
            request.GameId = game.ID;
            request.MetaData = game.ToMetaDataXML();
            request.NextTurnUserId = game.GetValidNextTurnID();
            request.GameAttributes = ToServerAttributes(game, attributeNames);
            GameServerManager.Instance.SendRequest("SaveGameAttributes", request, delegate(GameResponse response)
            {
                if (response.ResponseStatus == ResponseStatus.NO_ERROR)
                {
                    // A save changes no game data locally; only the server's created and updated
                    // times are copied back.
                    SetTimes(game, response.Game);
                }
                if (callback != null)
                {
                    callback(response.ResponseStatus);
                }
            });
        }

        /// <summary>
        /// Adds the session user's games updated since the list's last refresh to the list, each with
        /// its unread message count; on success the list's last refresh becomes the server's time.
        /// </summary>
        public static void GetUserGames(IGameList gameList, Action<ResponseStatus> callback)
        {
            GetUserGamesRequest request = new GetUserGamesRequest();
            request.SessionId = Session.GetSessionId();
            // DateTime.MinValue marks a list that was never refreshed; it is sent as 0 instead of
            // being converted to a Unix timestamp.
            request.UpdatedSince = (gameList.lastRefreshDateTime == DateTime.MinValue) ? 0 : Utils.DateUtils.ToUnixTimestamp(gameList.lastRefreshDateTime);
            GameServerManager.Instance.SendRequest("GetUserGames", request, delegate(GamesResponse response)
            {
                if (response.ResponseStatus == ResponseStatus.NO_ERROR)
                {
                    if (response.Games != null)
                    {
                        foreach (GameServer.Game game in response.Games)
                        {
                            long messageCount = 0;
                            if (response.UnreadMessageCounts != null)
                            {
                                // Unread counts are matched to games by id with a linear search
                                // per game. A game with no entry, or a null count list, gets 0.
                                UnreadMessageCount unread = response.UnreadMessageCounts.Find(count => count.Id == game.GameId);
                                messageCount = (unread != null) ? unread.Value : 0;
                            }
                            // Games are only added, never removed, so the list relies on
                            // AddToGameList to handle a game that is already in it.
                            gameList.AddToGameList(game.MetaData, game.GameId, game.LastNudgeTime, game.CreatedAt, game.UpdatedAt, messageCount);
                        }
                    }
                    // The next window starts at the server time when the answer is handled, not
                    // when the request was sent. It moves only on NO_ERROR, so after a failure the
                    // same window is asked for again.
                    gameList.lastRefreshDateTime = GameServerManager.Instance.getServerTime();
                }
                if (callback != null)
                {
                    callback(response.ResponseStatus);
                }
            });
        }

        /// <summary>
        /// Sends the message to the player whose turn it is.
        /// </summary>
        public static void Nudge(string gameId, string message, Action<ResponseStatus> callback)
        {
            NudgeRequest request = new NudgeRequest();
            request.SessionId = Session.GetSessionId();
            request.GameId = gameId;
            request.Message = message;
            // A nudge leaves all local state alone; only the status reaches the callback.
            GameServerManager.Instance.SendRequest("Nudge", request, delegate(GameResponse response)
            {
                if (callback != null)
                {
                    callback(response.ResponseStatus);
                }
            });
        }

        /// <summary>
        /// Turns the name and value pairs that game.ToAttributes gives for the requested names into
        /// GameAttribute records, each tagged with the game's current ID, in the order ToAttributes
        /// yields them.
        /// </summary>
        static List<GameAttribute> ToServerAttributes(IGameData game, List<string> attributeNames)
        {
            List<GameAttribute> attributes = new List<GameAttribute>();
            foreach (KeyValuePair<string, string> attribute in game.ToAttributes(attributeNames))
            {
                GameAttribute serverAttribute = new GameAttribute();
                serverAttribute.GameId = game.ID;
                serverAttribute.AttributeName = attribute.Key;
                serverAttribute.AttributeValue = attribute.Value;
                attributes.Add(serverAttribute);
            }
            return attributes;
        }

        /// <summary>
        /// The server sends Unix timestamps. Both times are overwritten on every successful create,
        /// read or save.
        /// </summary>
        static void SetTimes(IGameData game, GameServer.Game serverGame)
        {
            game.CreatedAt = Utils.DateUtils.FromUnixTimestamp(serverGame.CreatedAt);
            game.UpdatedAt = Utils.DateUtils.FromUnixTimestamp(serverGame.UpdatedAt);
        }
    }
}
