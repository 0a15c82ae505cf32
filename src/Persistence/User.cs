using System;
using System.Collections.Generic;
using GameServer;

namespace Persistence
{
    /// <summary>
    /// The server's user service. The given user object is filled from, or written to, the server's
    /// record; the callback runs once the server has answered.
    /// </summary>
    public class User
    {
        /// <summary>
        /// Fills user with the named attributes of the user with that nickname; true when found.
        /// </summary>
        public static void FindByNickname(IUserData user, string nickname, List<string> attributeNames, Action<bool> callback)
        {
            FindUserByNicknameRequest request = new FindUserByNicknameRequest();
            request.SessionId = Session.GetSessionId();
            request.Nickname = nickname;
            request.AttributeNames = attributeNames;
            GameServerManager.Instance.SendRequest("FindUserByNickname", request, delegate(UserAndAttributesResponse response)
            {
                ResponseStatus status = FillUser(user, response);
                if (callback != null)
                {
                    callback(status == ResponseStatus.NO_ERROR);
                }
            });
        }

        /// <summary>
        /// Gives the session's user the nickname, which user then takes; DUPLICATE_NICKNAME when
        /// another user holds it.
        /// </summary>
        public static void SetNickname(IUserData user, string nickname, Action<ResponseStatus> callback)
        {
            SetNicknameRequest request = new SetNicknameRequest();
            request.SessionId = Session.GetSessionId();
            request.Nickname = nickname;
            GameServerManager.Instance.SendRequest("SetNickname", request, delegate(UserAndAttributesResponse response)
            {
                ResponseStatus status = FillUser(user, response);
                if (callback != null)
                {
                    callback(status);
                }
            });
        }

        /// <summary>
        /// Fills user with the named attributes of the user with that email; true when found.
        /// </summary>
        public static void FindByEmail(IUserData user, string email, List<string> attributeNames, Action<bool> callback)
        {
            FindUserByEmailRequest request = new FindUserByEmailRequest();
            request.SessionId = Session.GetSessionId();
            request.Email = email;
            request.AttributeNames = attributeNames;
            GameServerManager.Instance.SendRequest("FindUserByEmail", request, delegate(UserAndAttributesResponse response)
            {
                ResponseStatus status = FillUser(user, response);
                if (callback != null)
                {
                    callback(status == ResponseStatus.NO_ERROR);
                }
            });
        }

        /// <summary>
        /// Reads the named attributes of the user whose id user holds.
        /// </summary>
        public static void GetAttributes(IUserData user, List<string> attributeNames, Action<ResponseStatus> callback)
        {
            GetUserAttributesRequest request = new GetUserAttributesRequest();
            request.SessionId = Session.GetSessionId();
            request.UserId = user.ToServer().UserId;
            request.AttributeNames = attributeNames;
            GameServerManager.Instance.SendRequest("GetUserAttributes", request, delegate(UserAndAttributesResponse response)
            {
                ResponseStatus status = FillUser(user, response);
                if (callback != null)
                {
                    callback(status);
                }
            });
        }

        /// <summary>
        /// Writes the named attributes of user.
        /// </summary>
        public static void SetAttributes(IUserData user, List<string> attributeNames, Action<ResponseStatus> callback)
        {
            SetUserAttributesRequest request = new SetUserAttributesRequest();
            request.SessionId = Session.GetSessionId();
            request.UserAttributes = ToServerAttributes(user, attributeNames);
            GameServerManager.Instance.SendRequest("SetUserAttributes", request, delegate(SetUserAttributesResponse response)
            {
                if (callback != null)
                {
                    callback(response.ResponseStatus);
                }
            });
        }

        /// <summary>
        /// Flags the session's user as a cheater; on success user is flagged too.
        /// </summary>
        public static void MarkAsCheater(IUserData user, string reason, Action<ResponseStatus> callback)
        {
            MarkAsCheaterRequest request = new MarkAsCheaterRequest();
            request.SessionId = Session.GetSessionId();
            request.Reason = reason;
            GameServerManager.Instance.SendRequest("MarkAsCheater", request, delegate(MarkAsCheaterResponse response)
            {
                if (response.ResponseStatus == ResponseStatus.NO_ERROR)
                {
                    GameServer.User flagged = user.ToServer();
                    flagged.FlaggedAsCheater = true;
                    user.FromServer(flagged);
                }
                if (callback != null)
                {
                    callback(response.ResponseStatus);
                }
            });
        }

        /// <summary>
        /// Reads the session's user: fills user with the named attributes (all of them when the list
        /// is empty) and its currencies. INVALID_DATA when an attribute does not parse.
        /// </summary>
        public static void Authenticate(IUserData user, List<string> attributeNames, Action<ResponseStatus> callback)
        {
            AuthenticateRequest request = new AuthenticateRequest();
            request.SessionId = Session.GetSessionId();
            request.AttributeNames = attributeNames;
            GameServerManager.Instance.SendRequest("Authenticate", request, delegate(CurrencyAndAttributesResponse response)
            {
                ResponseStatus status = response.ResponseStatus;
                if (status == ResponseStatus.NO_ERROR)
                {
                    if (!user.FromAttributes(FromServerAttributes(response.UserAttributes)))
                    {
                        status = ResponseStatus.INVALID_DATA;
                    }
                    Persistence.Currency.GetCurrencies(user, response.Currencies);
                }
                if (callback != null)
                {
                    callback(status);
                }
            });
        }

        /// <summary>
        /// The named attributes of user as the server's attributes; none for a null list.
        /// </summary>
        internal static List<UserAttribute> ToServerAttributes(IUserData user, List<string> attributeNames)
        {
            List<UserAttribute> attributes = new List<UserAttribute>();
            if (attributeNames == null)
            {
                return attributes;
            }
            string userId = user.ToServer().UserId;
            foreach (KeyValuePair<string, string> attribute in user.ToAttributes(attributeNames))
            {
                UserAttribute serverAttribute = new UserAttribute();
                serverAttribute.UserId = userId;
                serverAttribute.AttributeName = attribute.Key;
                serverAttribute.AttributeValue = attribute.Value;
                attributes.Add(serverAttribute);
            }
            return attributes;
        }

        static Dictionary<string, string> FromServerAttributes(List<UserAttribute> attributes)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            if (attributes != null)
            {
                foreach (UserAttribute attribute in attributes)
                {
                    values[attribute.AttributeName] = attribute.AttributeValue;
                }
            }
            return values;
        }

        /// <summary>
        /// Fills user from a found user's answer; the answer's status, or INVALID_DATA when an
        /// attribute does not parse.
        /// </summary>
        internal static ResponseStatus FillUser(IUserData user, UserAndAttributesResponse response)
        {
            if (response.ResponseStatus != ResponseStatus.NO_ERROR)
            {
                return response.ResponseStatus;
            }
            UserAndAttributes found = new UserAndAttributes();
            found.User = response.User;
            found.UserAttributes = response.UserAttributes;
            return FillUser(user, found);
        }

        /// <summary>
        /// Fills user from a found user; INVALID_DATA when an attribute does not parse.
        /// </summary>
        internal static ResponseStatus FillUser(IUserData user, UserAndAttributes found)
        {
            if (found.User != null)
            {
                user.FromServer(found.User);
            }
            return user.FromAttributes(FromServerAttributes(found.UserAttributes)) ? ResponseStatus.NO_ERROR : ResponseStatus.INVALID_DATA;
        }
    }
}
