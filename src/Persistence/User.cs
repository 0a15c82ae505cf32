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
            throw new NotImplementedException();
        }

        /// <summary>
        /// Fills user with the named attributes of the user with that email; true when found.
        /// </summary>
        public static void FindByEmail(IUserData user, string email, List<string> attributeNames, Action<bool> callback)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Reads the named attributes of the user whose id user holds.
        /// </summary>
        public static void GetAttributes(IUserData user, List<string> attributeNames, Action<ResponseStatus> callback)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Writes the named attributes of user.
        /// </summary>
        public static void SetAttributes(IUserData user, List<string> attributeNames, Action<ResponseStatus> callback)
        {
            throw new NotImplementedException();
        }

        public static void MarkAsCheater(IUserData user, string reason, Action<ResponseStatus> callback)
        {
            throw new NotImplementedException();
        }
    }
}
