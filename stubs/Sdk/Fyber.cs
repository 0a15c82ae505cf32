// Stand-in for the Fyber offerwall SDK: the offerwall shows nothing and closes as a finished view.
using System;
using UnityEngine;

namespace Zenmetor
{
    /// <summary>
    /// The Fyber offerwall, started with the app's keys and the user.
    /// </summary>
    public static class Fyber
    {
        public static event Action onOfferwallClosed;

        public static string AppId { get; private set; }

        public static string UserId { get; private set; }

        public static string SecurityToken { get; private set; }

        public static bool LoggingEnabled { get; private set; }

        public static bool IsStarted { get; private set; }

        public static void Init(string appId, string userId, string securityToken, bool enableLogging)
        {
            AppId = appId;
            UserId = userId;
            SecurityToken = securityToken;
            LoggingEnabled = enableLogging;
            IsStarted = true;
        }

        /// <summary>
        /// Opens the offerwall; the user closes it at once.
        /// </summary>
        internal static void ShowOfferwall()
        {
            if (!IsStarted)
            {
                Debug.LogError("Fyber: the offerwall was asked for before Init");
                return;
            }
            Action closed = onOfferwallClosed;
            if (closed != null)
            {
                closed();
            }
        }
    }
}

namespace Zenmetor.Plugins.AAds.Fyber
{
}
