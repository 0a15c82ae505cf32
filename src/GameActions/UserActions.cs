/*
 * Handles server-backed user updates. RefreshCurrencies fetches balances into the local user data,
 * retrying a failed request up to RETRY_COUNT more times before showing the restart popup.
 * UpdateDailyChallenges saves the daily challenge attribute and passes the server status straight
 * to its caller.
 */
using System;
using System.Collections.Generic;
using GameServer;
using Persistence.Utils;

namespace GameActions
{
	public class UserActions
	{
	    public const int RETRY_COUNT = 3;

	    public static void RefreshCurrencies(System.Action callback)
	    {
            // Captured by the closure, so the count survives across retries; with RETRY_COUNT 3 at
            // most four requests are made.
            int retryCount = 0;
            // Declared as null first so the delegate can call itself to retry.
            Action doRefresh = null;

            doRefresh = delegate()
            {
                NetworkPopupsManager.ShowNetworkProgress();

                GameServerManager.Instance.GetUserCurrencies(Session.GetSessionId(), delegate(CurrencyResponse response)
                {
                    NetworkPopupsManager.HideNetworkProgress(); 

                    if (response.ResponseStatus == GameServer.ResponseStatus.NO_ERROR)
                {
                    Persistence.Currency.GetCurrencies(AppManager.Instance.UserData, response.Currencies);
                    if (callback != null) callback();
                }
                else
                {
                    retryCount++;

                    if (retryCount <= RETRY_COUNT)
                    {
                        doRefresh();
                    }
                    else
                    {
                        NetworkPopupsManager.ShowNetworkRestart(); 
                    }
                }
            });
            };

	        doRefresh();
	    }
		
		public static void UpdateDailyChallenges(System.Action<ResponseStatus> callback)
		{
			var attribs = new List<string>() { "UserDailyChallengeData" };
			Persistence.User.SetAttributes(AppManager.Instance.UserData, attribs, callback);
		}
	}
}
