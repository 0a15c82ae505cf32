using System;
using GameServer;

namespace Persistence
{
    /// <summary>
    /// The server's welcome-pack codes. The data string of a pack reads "createdOn:daysSinceRegistration".
    /// </summary>
    public static class WelcomePacks
    {
        /// <summary>
        /// Looks the code up; the callback gets the pack's data.
        /// </summary>
        public static void GetWelcomePack(string code, Action<ResponseStatus, string> callback)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Claims the code for this user; the callback gets whether it was claimed and the pack's data.
        /// </summary>
        public static void ClaimWelcomePack(string code, Action<ResponseStatus, bool, string> callback)
        {
            throw new NotImplementedException();
        }
    }
}
