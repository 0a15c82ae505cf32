using System;
using System.Collections.Generic;
using GameServer;

namespace GameActions
{
    /// <summary>
    /// Saves the local user's changed data sections (and currency totals) to the server.
    /// </summary>
    public class StoreActions
    {
        const int RETRY_COUNT = 3;

        /// <summary>
        /// Writes the named UserData sections; the callback (may be null) runs once saved.
        /// </summary>
        public static void SaveAttributes(List<string> attributeNames, Action callback)
        {
            SaveWithRetry(done => Persistence.User.SetAttributes(AppManager.Instance.UserData, attributeNames, done), callback);
        }

        /// <summary>
        /// Sets the currencies to the given totals and writes the named UserData sections in one request.
        /// </summary>
        public static void SaveCurrenciesAndAttributes(Dictionary<ECurrencyType, long> currencies, List<string> attributeNames, Action callback)
        {
            // Worked out once, so that a retry sends the same credits.
            List<GameServer.Currency> credits = Persistence.Currency.ToCredits(currencies);
            SaveWithRetry(done => Persistence.Currency.CreditCurrencies(AppManager.Instance.UserData, credits, attributeNames, done), callback);
        }

        /// <summary>
        /// Sends with the network progress shown; a failure offers a retry, RETRY_COUNT times, then a
        /// restart. The callback (may be null) runs once saved.
        /// </summary>
        static void SaveWithRetry(Action<Action<ResponseStatus>> send, Action callback)
        {
            NetworkPopupsManager.ShowNetworkProgress();

            int retryCount = 0;
            Action doSave = null;
            doSave = () =>
            {
                send((status) =>
                {
                    if (status == ResponseStatus.NO_ERROR)
                    {
                        NetworkPopupsManager.HideNetworkProgress();

                        if (callback != null)
                        {
                            callback();
                        }
                    }
                    else
                    {
                        retryCount++;
                        if (retryCount <= RETRY_COUNT)
                        {
                            NetworkPopupsManager.ShowNetworkRetry(doSave);
                        }
                        else
                        {
                            NetworkPopupsManager.ShowNetworkRestart();
                        }
                    }
                });
            };

            doSave();
        }
    }
}
