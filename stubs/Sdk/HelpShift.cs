// Stand-in for the Helpshift help-desk SDK: it keeps its keys, the user and the unread message count.
namespace Zenmetor
{
    /// <summary>
    /// The Helpshift help desk.
    /// </summary>
    public static class HelpShift
    {
        static string apiKey;
        static string domain;
        static string appId;
        static string userIdentifier;

        /// <summary>
        /// Support messages the user has not read; the stand-in's help desk sends none.
        /// </summary>
        public static int NotificationCount { get; private set; }

        public static void Init(string apiKey, string domain, string appId)
        {
            HelpShift.apiKey = apiKey;
            HelpShift.domain = domain;
            HelpShift.appId = appId;
        }

        public static void SetUserIdentifier(string userId)
        {
            userIdentifier = userId;
        }
    }
}
