// Stand-in for the game's server: the game services, answered from the stored games.
using System.Collections.Generic;
using GameServer;

namespace ServerStandIn
{
    sealed partial class Services
    {
        void AddGames()
        {
            AddForUser<CreateGameRequest, GameResponse>("CreateGame", r => r.SessionId, CreateGame);
            AddForUser<GetGameAndAttributesRequest, GameAndAttributesResponse>("GetGameAndAttributes", r => r.SessionId, GetGameAndAttributes);
            AddForUser<SaveGameAttributesRequest, GameResponse>("SaveGameAttributes", r => r.SessionId, SaveGameAttributes);
            AddForUser<NudgeRequest, GameResponse>("Nudge", r => r.SessionId, Nudge);
        }

        GameResponse CreateGame(ServerUser user, CreateGameRequest request)
        {
            List<string> memberIds = request.MemberIds ?? new List<string>();
            foreach (string memberId in memberIds)
            {
                if (memberId == null || !state.Users.ContainsKey(memberId))
                {
                    return new GameResponse { ResponseStatus = ResponseStatus.NOT_FOUND };
                }
            }
            ServerGame game = state.AddGame(request.MetaData, memberIds.ToArray());
            if (request.NextTurnUserId != null)
            {
                game.TurnUserId = request.NextTurnUserId;
            }
            Store(game, request.GameAttributes);
            return new GameResponse { ResponseStatus = ResponseStatus.NO_ERROR, Game = ToGame(game) };
        }

        GameAndAttributesResponse GetGameAndAttributes(ServerUser user, GetGameAndAttributesRequest request)
        {
            ServerGame game = MemberGame(user, request.GameId);
            if (game == null)
            {
                return new GameAndAttributesResponse { ResponseStatus = ResponseStatus.NOT_FOUND };
            }
            List<GameAttribute> attributes = new List<GameAttribute>();
            foreach (KeyValuePair<string, string> attribute in game.Attributes)
            {
                if (request.AttributeNames == null || request.AttributeNames.Count == 0 || request.AttributeNames.Contains(attribute.Key))
                {
                    attributes.Add(new GameAttribute { GameId = game.GameId, AttributeName = attribute.Key, AttributeValue = attribute.Value });
                }
            }
            return new GameAndAttributesResponse { ResponseStatus = ResponseStatus.NO_ERROR, Game = ToGame(game), GameAttributes = attributes };
        }

        GameResponse SaveGameAttributes(ServerUser user, SaveGameAttributesRequest request)
        {
            ServerGame game = MemberGame(user, request.GameId);
            if (game == null)
            {
                return new GameResponse { ResponseStatus = ResponseStatus.NOT_FOUND };
            }
            Store(game, request.GameAttributes);
            if (request.MetaData != null)
            {
                game.MetaData = request.MetaData;
            }
            if (request.NextTurnUserId != null)
            {
                game.TurnUserId = request.NextTurnUserId;
            }
            game.UpdatedAt = ServerState.Now();
            return new GameResponse { ResponseStatus = ResponseStatus.NO_ERROR, Game = ToGame(game) };
        }

        GameResponse Nudge(ServerUser user, NudgeRequest request)
        {
            ServerGame game = MemberGame(user, request.GameId);
            if (game == null)
            {
                return new GameResponse { ResponseStatus = ResponseStatus.NOT_FOUND };
            }
            game.LastNudgeTime = ServerState.Now();
            game.UpdatedAt = game.LastNudgeTime;
            game.NudgeMessage = request.Message;
            return new GameResponse { ResponseStatus = ResponseStatus.NO_ERROR, Game = ToGame(game) };
        }

        /// <summary>
        /// The game with this id when the user is one of its members, else null.
        /// </summary>
        ServerGame MemberGame(ServerUser user, string gameId)
        {
            ServerGame game = state.Games.GetValueOrDefault(gameId ?? string.Empty);
            return game != null && game.MemberUserIds.Contains(user.UserId) ? game : null;
        }

        static void Store(ServerGame game, List<GameAttribute> attributes)
        {
            if (attributes != null)
            {
                foreach (GameAttribute attribute in attributes)
                {
                    game.Attributes[attribute.AttributeName] = attribute.AttributeValue;
                }
            }
        }

        static Game ToGame(ServerGame game)
        {
            return new Game { GameId = game.GameId, MetaData = game.MetaData, LastNudgeTime = game.LastNudgeTime, CreatedAt = game.CreatedAt, UpdatedAt = game.UpdatedAt };
        }
    }
}
