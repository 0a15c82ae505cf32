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
            Send("GetWelcomePack", code, (status, pack) => callback(status, pack == null ? null : pack.Data));
        }

        /// <summary>
        /// Claims the code for this user; the callback gets whether it was claimed and the pack's data.
        /// </summary>
        public static void ClaimWelcomePack(string code, Action<ResponseStatus, bool, string> callback)
        {
            Send("ClaimWelcomePack", code, (status, pack) => callback(status, pack != null && pack.Claimed, pack == null ? null : pack.Data));
        }

        static void Send(string service, string code, Action<ResponseStatus, WelcomePack> callback)
        {
            WelcomePackRequest request = new WelcomePackRequest();
            request.SessionId = Session.GetSessionId();
            request.Code = code;
            GameServerManager.Instance.SendRequest(service, request, delegate(WelcomePackResponse response)
            {
                if (callback != null)
                {
                    callback(response.ResponseStatus, response.WelcomePack);
                }
            });
        }
    }
}
