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
        internal static Session Current { get; set; }

        /// <summary>
        /// The id of the current session; null before the login.
        /// </summary>
        public static string GetSessionId()
        {
            return (Current != null) ? Current.SessionId : null;
        }

        /// <summary>
        /// The kind of the current session; a device session before the login.
        /// </summary>
        public static GameServer.SessionType GetSessionType()
        {
            return (Current != null) ? Current.SessionType : GameServer.SessionType.DEVICE;
        }
    }
}
