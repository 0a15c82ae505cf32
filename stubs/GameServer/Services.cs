// Stand-in for the game's server: the services the client posts to, answered from the stored state.
using System;
using System.Collections.Generic;
using GameServer;

namespace ServerStandIn
{
    /// <summary>
    /// The service table: service name → handler from request XML to response XML. The caller holds
    /// the lock on the state while a handler runs.
    /// </summary>
    sealed partial class Services
    {
        readonly ServerState state;
        readonly Dictionary<string, Func<string, string>> handlers = new Dictionary<string, Func<string, string>>();

        public Services(ServerState state)
        {
            this.state = state;
            Add<CreateSessionRequest, SessionResponse>("CreateSession", CreateSession);
            AddForUser<AuthenticateRequest, CurrencyAndAttributesResponse>("Authenticate", r => r.SessionId, Authenticate);
            AddForUser<GetUserAttributesRequest, UserAndAttributesResponse>("GetUserAttributes", r => r.SessionId,
                (user, r) => UserAndAttributes(state.Users.GetValueOrDefault(r.UserId ?? string.Empty), r.AttributeNames));
            AddForUser<FindUserByNicknameRequest, UserAndAttributesResponse>("FindUserByNickname", r => r.SessionId,
                (user, r) => UserAndAttributes(state.FindByNickname(r.Nickname), r.AttributeNames));
            AddForUser<FindUserByEmailRequest, UserAndAttributesResponse>("FindUserByEmail", r => r.SessionId,
                (user, r) => UserAndAttributes(state.FindByEmail(r.Email), r.AttributeNames));
            AddForUser<SetUserAttributesRequest, SetUserAttributesResponse>("SetUserAttributes", r => r.SessionId, SetUserAttributes);
            AddForUser<SetNicknameRequest, UserAndAttributesResponse>("SetNickname", r => r.SessionId, SetNickname);
            AddForUser<MarkAsCheaterRequest, MarkAsCheaterResponse>("MarkAsCheater", r => r.SessionId, MarkAsCheater);
            AddForUser<CurrencyGetRequest, CurrencyResponse>("CurrencyGet", r => r.SessionId,
                (user, r) => new CurrencyResponse { ResponseStatus = ResponseStatus.NO_ERROR, Currencies = Currencies(user) });
            AddForUser<CurrencyCreditRequest, CurrencyResponse>("CurrencyCredit", r => r.SessionId, CurrencyCredit);
            AddForUser<CurrencySpendRequest, CurrencyResponse>("CurrencySpend", r => r.SessionId, CurrencySpend);
            AddForUser<GetUserGamesRequest, GamesResponse>("GetUserGames", r => r.SessionId, GetUserGames);
            AddGames();
            AddCompetitions();
        }

        /// <summary>
        /// The handler for a service name, or null when there is no such service.
        /// </summary>
        public Func<string, string> Find(string service)
        {
            return handlers.GetValueOrDefault(service);
        }

        void Add<TRequest, TResponse>(string service, Func<TRequest, TResponse> handle)
            where TRequest : SerializableRequest<TRequest>
            where TResponse : SerializableResponse<TResponse>
        {
            handlers[service] = xml => handle(SerializableRequest<TRequest>.FromXml(xml)).ToXml();
        }

        /// <summary>
        /// Adds a service that runs for the session's user and answers UNAUTHORIZED for an unknown session.
        /// </summary>
        void AddForUser<TRequest, TResponse>(string service, Func<TRequest, string> sessionId, Func<ServerUser, TRequest, TResponse> handle)
            where TRequest : SerializableRequest<TRequest>
            where TResponse : SerializableResponse<TResponse>, new()
        {
            Add<TRequest, TResponse>(service, request =>
            {
                ServerUser user = state.SessionUser(sessionId(request));
                if (user == null)
                {
                    return new TResponse { ResponseStatus = ResponseStatus.UNAUTHORIZED };
                }
                return handle(user, request);
            });
        }

        SessionResponse CreateSession(CreateSessionRequest request)
        {
            ServerUser user = string.IsNullOrEmpty(request.DeviceId) ? null : state.FindUser(u => u.DeviceId == request.DeviceId);
            if (user == null)
            {
                string nickname = request.Nickname;
                if (!string.IsNullOrEmpty(nickname) && state.FindByNickname(nickname) != null)
                {
                    int number = 2;
                    while (state.FindByNickname(nickname + number) != null)
                    {
                        number++;
                    }
                    nickname += number;
                }
                user = new ServerUser { UserId = state.NewId(), Nickname = nickname, DeviceId = request.DeviceId, CreatedAt = ServerState.Now() };
                user.Currencies["SOFT"] = 0;
                user.Currencies["HARD"] = 0;
                state.Users.Add(user.UserId, user);
            }
            ServerSession session = new ServerSession { SessionId = Guid.NewGuid().ToString("N"), UserId = user.UserId, SessionType = request.SessionType };
            state.Sessions.Add(session.SessionId, session);
            return new SessionResponse
            {
                ResponseStatus = ResponseStatus.NO_ERROR,
                Session = new Session { SessionId = session.SessionId, UserId = session.UserId, SessionType = session.SessionType },
                User = ToUser(user)
            };
        }

        CurrencyAndAttributesResponse Authenticate(ServerUser user, AuthenticateRequest request)
        {
            return new CurrencyAndAttributesResponse
            {
                ResponseStatus = ResponseStatus.NO_ERROR,
                Currencies = Currencies(user),
                UserAttributes = Attributes(user, request.AttributeNames)
            };
        }

        UserAndAttributesResponse UserAndAttributes(ServerUser user, List<string> names)
        {
            if (user == null)
            {
                return new UserAndAttributesResponse { ResponseStatus = ResponseStatus.NOT_FOUND };
            }
            return new UserAndAttributesResponse { ResponseStatus = ResponseStatus.NO_ERROR, User = ToUser(user), UserAttributes = Attributes(user, names) };
        }

        SetUserAttributesResponse SetUserAttributes(ServerUser user, SetUserAttributesRequest request)
        {
            Store(user, request.UserAttributes);
            return new SetUserAttributesResponse { ResponseStatus = ResponseStatus.NO_ERROR };
        }

        /// <summary>
        /// The user takes the nickname unless another user holds it.
        /// </summary>
        UserAndAttributesResponse SetNickname(ServerUser user, SetNicknameRequest request)
        {
            ServerUser holder = state.FindByNickname(request.Nickname);
            if (holder != null && holder != user)
            {
                return new UserAndAttributesResponse { ResponseStatus = ResponseStatus.DUPLICATE_NICKNAME };
            }
            user.Nickname = request.Nickname;
            return new UserAndAttributesResponse { ResponseStatus = ResponseStatus.NO_ERROR, User = ToUser(user) };
        }

        MarkAsCheaterResponse MarkAsCheater(ServerUser user, MarkAsCheaterRequest request)
        {
            user.FlaggedAsCheater = true;
            user.CheaterReason = request.Reason;
            return new MarkAsCheaterResponse { ResponseStatus = ResponseStatus.NO_ERROR };
        }

        CurrencyResponse CurrencyCredit(ServerUser user, CurrencyCreditRequest request)
        {
            if (request.Currencies != null)
            {
                foreach (Currency currency in request.Currencies)
                {
                    user.Currencies[currency.CurrencyType] = user.Currencies.GetValueOrDefault(currency.CurrencyType) + currency.Amount;
                }
            }
            Store(user, request.UserAttributes);
            return new CurrencyResponse { ResponseStatus = ResponseStatus.NO_ERROR, Currencies = Currencies(user) };
        }

        CurrencyResponse CurrencySpend(ServerUser user, CurrencySpendRequest request)
        {
            long balance = user.Currencies.GetValueOrDefault(request.CurrencyType ?? string.Empty);
            if (balance < request.Amount)
            {
                return new CurrencyResponse { ResponseStatus = ResponseStatus.INSUFFICIENT_FUNDS, Currencies = Currencies(user) };
            }
            user.Currencies[request.CurrencyType] = balance - request.Amount;
            Store(user, request.UserAttributes);
            return new CurrencyResponse { ResponseStatus = ResponseStatus.NO_ERROR, Currencies = Currencies(user) };
        }

        GamesResponse GetUserGames(ServerUser user, GetUserGamesRequest request)
        {
            GamesResponse response = new GamesResponse { ResponseStatus = ResponseStatus.NO_ERROR, Games = new List<Game>(), UnreadMessageCounts = new List<UnreadMessageCount>() };
            foreach (ServerGame game in state.Games.Values)
            {
                if (game.MemberUserIds.Contains(user.UserId) && (request.UpdatedSince == 0 || game.UpdatedAt > request.UpdatedSince))
                {
                    response.Games.Add(ToGame(game));
                    response.UnreadMessageCounts.Add(new UnreadMessageCount { Id = game.GameId, Value = 0 });
                }
            }
            return response;
        }

        static void Store(ServerUser user, List<UserAttribute> attributes)
        {
            if (attributes != null)
            {
                foreach (UserAttribute attribute in attributes)
                {
                    user.Attributes[attribute.AttributeName] = attribute.AttributeValue;
                }
            }
        }

        static User ToUser(ServerUser user)
        {
            return new User { UserId = user.UserId, Nickname = user.Nickname, Email = user.Email, FlaggedAsCheater = user.FlaggedAsCheater };
        }

        static List<Currency> Currencies(ServerUser user)
        {
            List<Currency> currencies = new List<Currency>();
            foreach (KeyValuePair<string, long> balance in user.Currencies)
            {
                currencies.Add(new Currency { CurrencyType = balance.Key, Amount = balance.Value });
            }
            return currencies;
        }

        /// <summary>
        /// The user's attributes with the given names that it has; all of them when no names are given.
        /// </summary>
        static List<UserAttribute> Attributes(ServerUser user, List<string> names)
        {
            List<UserAttribute> attributes = new List<UserAttribute>();
            foreach (KeyValuePair<string, string> attribute in user.Attributes)
            {
                if (names == null || names.Count == 0 || names.Contains(attribute.Key))
                {
                    attributes.Add(new UserAttribute { UserId = user.UserId, AttributeName = attribute.Key, AttributeValue = attribute.Value });
                }
            }
            return attributes;
        }
    }
}
