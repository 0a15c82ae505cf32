using System;

namespace GameServer
{
    /// <summary>
    /// The session the user is logged in with.
    /// </summary>
    public partial class Session
    {
        /// <summary>
        /// Set by the login; null before it.
        /// </summary>
        static Session current;

        /// <summary>
        /// The id of the current session; null before the login.
        /// </summary>
        public static string GetSessionId()
        {
            return (current != null) ? current.SessionId : null;
        }

        /// <summary>
        /// The kind of the current session; a device session before the login.
        /// </summary>
        public static GameServer.SessionType GetSessionType()
        {
            return (current != null) ? current.SessionType : GameServer.SessionType.DEVICE;
        }

        /// <summary>
        /// Logs in with the device's user (created with the nickname when the device has none); on
        /// success the new session becomes the current one and the callback gets its user.
        /// </summary>
        public static void CreateDeviceSession(string deviceId, string nickname, Action<ResponseStatus, User> callback)
        {
            CreateSessionRequest request = new CreateSessionRequest();
            request.DeviceId = deviceId;
            request.SessionType = GameServer.SessionType.DEVICE;
            request.Nickname = nickname;
            GameServerManager.Instance.SendRequest("CreateSession", request, delegate(SessionResponse response)
            {
                if (response.ResponseStatus == ResponseStatus.NO_ERROR)
                {
                    current = response.Session;
                }
                if (callback != null)
                {
                    callback(response.ResponseStatus, response.User);
                }
            });
        }
    }
}
