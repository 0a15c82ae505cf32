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

        static bool started;

        /// <summary>
        /// The stand-in's offerwall shows nothing, so it needs neither the keys nor the user.
        /// </summary>
        public static void Init(string appId, string userId, string securityToken, bool enableLogging)
        {
            started = true;
        }

        /// <summary>
        /// Opens the offerwall; the user closes it at once.
        /// </summary>
        internal static void ShowOfferwall()
        {
            if (!started)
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
