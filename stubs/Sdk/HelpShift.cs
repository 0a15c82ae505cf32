// Stand-in for the Helpshift help-desk SDK: it keeps its keys, the user and the unread message count.
namespace Zenmetor
{
    /// <summary>
    /// The Helpshift help desk.
    /// </summary>
    public static class HelpShift
    {
        public static string ApiKey { get; private set; }

        public static string Domain { get; private set; }

        public static string AppId { get; private set; }

        public static string UserIdentifier { get; private set; }

        /// <summary>
        /// Support messages the user has not read; the stand-in's help desk sends none.
        /// </summary>
        public static int NotificationCount { get; private set; }

        public static void Init(string apiKey, string domain, string appId)
        {
            ApiKey = apiKey;
            Domain = domain;
            AppId = appId;
        }

        public static void SetUserIdentifier(string userId)
        {
            UserIdentifier = userId;
        }
    }
}
