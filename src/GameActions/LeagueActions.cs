/*
 * Joins, lists, refreshes, withdraws from and updates leagues held in the local user's LeagueList,
 * and starts league games. Server results change that list in place, and RefreshLeaguesUI then
 * redraws the menus when the shell exists and is not loading. RefreshLeagues first syncs through
 * GetUserLeagues, then withdraws from completed leagues that expired more than three days ago.
 * League games go through GameActions.CreateGameForUsers, and UpdateLeagueUserData uses the same
 * retry pattern as GameActions.
 */
using System;
using System.Collections.Generic;
using GameServer;
using Model;
using Persistence;
using Persistence.Utils;
using UnityEngine;
using System.Linq;

namespace GameActions
{
	public class LeagueActions
	{
		static public int RETRY_COUNT = 3;

		/// <summary>
		/// The auto-expiry is the time left until the league expires; a league ending two hours
		/// from now gives 7200 seconds. If the attribute fetch fails, nothing further happens and
		/// the callback is not invoked.
		/// </summary>
		static public void CreateLeagueGameWithOpponentIDForGivenLeagueID(string strOpponentID, string strLeagueID, String strOpponentLeagueName, System.DateTime dateTimeLeagueExpires, Action<GameData> callback)
		{
			NetworkPopupsManager.ShowNetworkProgress();

			UserData Opponent = new UserData();
			Opponent.ID = strOpponentID;
			Opponent.Name = strOpponentLeagueName;

			double dAutoExpirationSeconds = (dateTimeLeagueExpires - AppManager.Instance.CurrentDateTime()).TotalSeconds;

			Persistence.User.GetAttributes(Opponent, Model.GameData.UserAttributesForGame,
			 (ResponseStatus response) =>
			 {
				 if (response == ResponseStatus.NO_ERROR)
				 {
					 Opponent.Name = strOpponentLeagueName;	// quick fix for the league. League and person we play will have difference nicknames, so we need to get league one
					 GameActions.CreateGameForUsers(
						 MatchType.LeagueSimulation,
						 AppManager.Instance.UserData,
						 Opponent,
						 strLeagueID,
						 dAutoExpirationSeconds,
						 callback);
				 }

			 }
		   );
		}

		/// <summary>
		/// Builds the local user's league entry and sends the join request with the config fee for
		/// the chosen currency. On a non-null result it adds the league locally and reports true; a
		/// null result or a missing config does not invoke the callback.
		/// </summary>
		static public void JoinLeague(string LeagueTypeId, ECurrencyType currencyType, string strBucket, long amount, Action<bool> callback)
		{
			NetworkPopupsManager.ShowNetworkProgress();
			LeagueConfig leagueConfig = AppManager.Instance.Configuration.LeagueConfigs.GetByID(LeagueTypeId);

			// Returns before any server call, and the callback is not invoked.
			if (leagueConfig == null)
			{
				Debug.LogError("LeaguesActions::JoinLeague - leagueConfigData Could not be found by ID");
				return;
			}

			LeagueUserData Lud = new LeagueUserData();

			Lud.ID = AppManager.Instance.UserData.ID;
			Lud.Name = AppManager.Instance.UserData.Name;
			Lud.RewardCollected = false;
			Lud.JoinedLeagueTime = AppManager.Instance.CurrentDateTime();
			Lud.LastUpdateTime = AppManager.Instance.CurrentDateTime();
			Lud.CurrencyTypeEntry = currencyType;
			// This stored amount is what WithdrawFromLeague later refunds, not the config fee sent
			// to the server below.
			Lud.EntryFeeAmount = (int)amount;

			Lud.PrimaryDarkColor = AppManager.Instance.UserData.ActiveUniform.HomeUniform.PrimaryDarkColor;
			Lud.PrimaryLightColor = AppManager.Instance.UserData.ActiveUniform.HomeUniform.PrimaryLightColor;

			long costToPlayLeague = 0;

			// Any currency other than HardCurrency pays the soft-currency fee.
			if (currencyType == ECurrencyType.HardCurrency)
				costToPlayLeague = leagueConfig.EntryFeeHardCurrency;
			else
				costToPlayLeague = leagueConfig.EntryFeeSoftCurrency;

			Persistence.League.JoinLeague<LeagueData>(
				AppManager.Instance.UserData,
				leagueConfig.ID,
				leagueConfig.TotalUsers,
				leagueConfig.TimeLimitInHours,
				currencyType.ToString(),
				costToPlayLeague,
				Lud.ToXML(),
				strBucket,
				(leagueData) =>
				{
					if (leagueData != null)
					{
						AppManager.Instance.UserData.LeagueList.Add(leagueData);

						RefreshLeaguesUI();

						if (callback != null)
							callback(true);
					}

					NetworkPopupsManager.HideNetworkProgress();
				}
			);
		}

		static public void RefreshLeaguesUI()
		{
			if (ShellManager.Instance != null && !ShellManager.Instance.IsLoading())
			{
				ShellManager.Instance.UpdateMenusAfterLeaguesListChange();
			}
		}

		/// <summary>
		/// Syncs the list, then withdraws without a refund from each league that is complete and
		/// expired more than three days ago. The callback gets the sync result either way.
		/// </summary>
		static public void RefreshLeagues(Action<bool> callback)
		{
			GetUserLeagues(AppManager.Instance.UserData.LeagueList,
			  (ok) =>
			  {
				  if (ok)
				  {
					  // Works on a copy, because each successful withdrawal deletes its league
					  // from LeagueList.
					  var LeagueListLocalCopy = AppManager.Instance.UserData.LeagueList.ToList();
					  for (int i = LeagueListLocalCopy.Count - 1; i >= 0; i--)
					  {
						  LeagueData Ld = LeagueListLocalCopy[i];

						  // Example: a complete league that expired four days ago is withdrawn;
						  // one that expired two days ago is kept.
						  if (Ld.IsLeagueComplete() && ((AppManager.Instance.CurrentDateTime() - Ld.ExpirationDateTime) > TimeSpan.FromDays(3)))
						  {
							  WithdrawFromLeague(Ld, AppManager.Instance.UserData, false, null);
						  }
					  }

					  RefreshLeaguesUI();
					  NetworkPopupsManager.HideNetworkProgress();
				  }

				  if (callback != null)
				  {
					  callback(ok);
				  }
			  }
			);
		}

		/// <summary>
		/// Withdraws on the server, then removes the league locally. It then credits the user the
		/// refund it asked the server for: the entry fee when one was requested, else nothing.
		/// </summary>
		static public void WithdrawFromLeague(LeagueData leagueData, UserData userData, bool bRefundEntryFee, System.Action<GameServer.ResponseStatus, LeagueData> callback)
		{
			NetworkPopupsManager.ShowNetworkProgress();

			LeagueUserData lud = leagueData.GetLeagueUserDataForID(null);

			long nAmountToRefund = 0;
			if (bRefundEntryFee)
				nAmountToRefund = lud.EntryFeeAmount;

			Persistence.League.WithdrawFromLeague(leagueData.LeagueId, lud.CurrencyTypeEntry.ToString(), nAmountToRefund, (Response) =>
			{
				NetworkPopupsManager.HideNetworkProgress();

				if (Response == ResponseStatus.NO_ERROR)
				{
					// Local removal and the refund credit happen only on a successful response;
					// the callback still receives any status.
					userData.LeagueList.Delete(leagueData.LeagueId);

					// With no refund requested this adds 0. Math.Abs keeps the credit from being
					// negative even if the stored fee is negative.
					userData.AddCurrency(lud.CurrencyTypeEntry.ToString(), Math.Abs(nAmountToRefund));

					RefreshLeaguesUI();
				}

				if (callback != null)
				{
					callback(Response, leagueData);
				}
			});
		}

		/// <summary>
		/// The last refresh time is sent with the request. A NOT_MODIFIED answer only updates
		/// unread counts of leagues already in the list. On NO_ERROR the list is replaced with the
		/// returned leagues, and the refresh time moves to server time. Any other status leaves the
		/// list as it was and reports false.
		/// </summary>
		static public void GetUserLeagues(LeagueList userLeagues, Action<bool> callback)
		{
			Persistence.League.GetUserLeagues<LeagueData>(DateUtils.ToUnixTimestamp(userLeagues.lastRefreshDateTime),
				(response, unreadMessageCountResponse, leagues) =>
				{
					if ((response == ResponseStatus.NOT_MODIFIED) && (unreadMessageCountResponse != null))
					{
                        foreach (UnreadMessageCount ur in unreadMessageCountResponse)
						{
							LeagueData leagueData = userLeagues.Get(ur.Id);
							if (leagueData != null)
							{
								leagueData.UnreadMessageCount = ur.Value;
							}
							else
							{
								if (Debug.isDebugBuild)
								{
									Debug.Log("League not found for this UnreadMessage ID = " + ur.Id);
								}
							}
						}
					}

					if (response == ResponseStatus.NO_ERROR)
					{
						// Indexed by league ID so each returned league finds its count in one
						// lookup; a repeated ID keeps the last value.
						Dictionary<string, long> unreadMessagesById = new Dictionary<string, long>();

                        if (unreadMessageCountResponse != null)
						{
							foreach (UnreadMessageCount ur in unreadMessageCountResponse)
							{
								unreadMessagesById[ur.Id] = ur.Value;
							}
						}

						// Cleared before refilling, so leagues the server no longer returns are
						// dropped locally.
						userLeagues.Clear();

						foreach (LeagueData leagueData in leagues)
						{
							if (unreadMessagesById.ContainsKey(leagueData.LeagueId))
							{
								leagueData.UnreadMessageCount = unreadMessagesById[leagueData.LeagueId];
							}

							userLeagues.Add(leagueData);
						}

						userLeagues.lastRefreshDateTime = GameServer.GameServerManager.Instance.getServerTime();
					}

					if (callback != null)
					{
						callback((response == ResponseStatus.NO_ERROR) || (response == ResponseStatus.NOT_MODIFIED));
					}
				}
			);
		}

		/// <summary>
		/// Writes the local user's entry for this league to the server under a field name made per
		/// user. The entry is looked up and serialized on each attempt, so a retry sends its
		/// current state. Popups and retries happen only when a callback is given; if the user has
		/// no entry, an error is logged and the callback is not invoked.
		/// </summary>
		static public void UpdateLeagueUserData(LeagueData leagueData, Action callback)
		{
			int retryCount = 0;
			Action doUpdate = null;

			doUpdate = () =>
			{
				string strLeagueID = leagueData.LeagueId;

				LeagueUserData leagueUserData;
				bool bKeyFound = leagueData.LeagueUserDataDictionary.TryGetValue(AppManager.Instance.UserData.ID, out leagueUserData);

				if (bKeyFound)
				{
					if (callback != null)
					{
						NetworkPopupsManager.ShowNetworkProgress();
					}

					// Example: a user ID of u1 gives the field name LeagueUserData_u1.
					string fieldname = "LeagueUserData_" + AppManager.Instance.UserData.ID;
					Dictionary<string, string> dUpdateAttributes = new Dictionary<string, string>();
					dUpdateAttributes.Add(fieldname, leagueUserData.ToXML());

					Persistence.League.UpdateLeagueUserData(strLeagueID, dUpdateAttributes,
						(success) =>
						{
							if (callback != null)
							{
								if (success)
								{
									NetworkPopupsManager.HideNetworkProgress();
									callback();
								}
								else
								{
									retryCount++;
									if (retryCount <= RETRY_COUNT)
									{
										NetworkPopupsManager.ShowNetworkRetry(doUpdate);
									}
									else
									{
										NetworkPopupsManager.ShowNetworkRestart();
									}
								}
							}
						}
					);
				}
				else
				{
					Debug.LogError("UpdateLeagueUserData: user is not found!");
				}
			};

			doUpdate();
		}
	}
}
