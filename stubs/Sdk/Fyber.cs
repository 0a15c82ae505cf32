// Stand-in for the Fyber SDK: it is started; its own offerwall, which nothing in the game opens, never shows.
using System;

namespace Zenmetor
{
    /// <summary>
    /// The Fyber offerwall, started with the app's keys and the user.
    /// </summary>
    public static class Fyber
    {
        public static event Action onOfferwallClosed;

        /// <summary>
        /// Set by Init: the ads plugin's offerwall, which is Fyber's, opens only then.
        /// </summary>
        internal static bool Started { get; private set; }

        /// <summary>
        /// The stand-in shows nothing, so it needs neither the keys nor the user.
        /// </summary>
        public static void Init(string appId, string userId, string securityToken, bool enableLogging)
        {
            Started = true;
        }
    }
}

namespace Zenmetor.Plugins.AAds.Fyber
{
}
