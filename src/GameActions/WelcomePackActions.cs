/*
 * Looks up and claims welcome pack codes. GetWelcomePackRewards asks the server about a code and
 * reads an optional colon-separated creation value and day count. It picks the configured pack for
 * those values and reports either the pack or a message. ClaimWelcomePackRewards awards the pack's
 * items and saves the user's flags first, then tells the server the code is claimed and reports
 * analytics from the reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using Persistence.Utils;

namespace GameActions
{
	public class WelcomePackActions
	{
		public WelcomePackActions()
		{
		}
		
		public static void GetWelcomePackRewards(string code, Action<bool, string, WelcomePackInfo> callback)
		{
			NetworkPopupsManager.ShowNetworkProgress();
			Persistence.WelcomePacks.GetWelcomePack(code, delegate(ResponseStatus response, string data) 
			{
	            NetworkPopupsManager.HideNetworkProgress();
				
				if (response == ResponseStatus.NO_ERROR)
				{					
					// An empty reply is treated as a failure even though the status was NO_ERROR.
					if(string.IsNullOrEmpty(data) == false)
					{
						var userCreatedOn = 0L;
						var daysSinceRegistration = 0;
						// Without a colon both values stay 0 and the pack is chosen for those
						// defaults; "1700:12" gives 1700 and 12, and a non-numeric part makes
						// Parse throw.
						if (data.Contains(':'))
						{
							string[] split = data.Split(':');
							userCreatedOn = long.Parse(split[0]);
							daysSinceRegistration = int.Parse(split[1]);
						}

						var welcomePack = AppManager.Instance.Configuration.WelcomePackages.GetWelcomePackForGivenUserData(userCreatedOn, daysSinceRegistration);
						if (welcomePack != null)
						{
							if (callback != null)
							{
								callback(true, string.Empty, welcomePack);
							}
						}
						else
						{
							if (callback != null)
							{
								callback(false, "Unable to Claim Reward", null);
							}
						}
					}
					else
					{
						if (callback != null)
						{
							callback(false, "Unable to Claim Reward", null);
						}
					}
				}
				else if(response == ResponseStatus.WELCOME_PACK_ALREADY_CLAIMED)
				{
					if (callback != null)
					{
						callback(false, "Welcome pack code already Claimed", null);
					}
				}
                else if (response == ResponseStatus.NOT_FOUND)
                {
                    if (callback != null)
                    {
                        callback(false, "Code not found", null);
                    }
                }
                else
                {
                    if (callback != null)
                    {
                        callback(false, "Network Error", null);
                    }
                }
			}); 
		}
		
		public static void ClaimWelcomePackRewards(string code, WelcomePackInfo welcomePack, Action<bool> callback)
		{
			var rewards = new List<RewardData>(welcomePack.Items);
			NetworkPopupsManager.ShowNetworkProgress();
				
			// Checked before HasTriedTutorial is set below, so the skip is reported only for users
			// who never tried the tutorial.
			if (AppManager.Instance.UserData.UserStatData.HasTriedTutorial == false)
			{
				GameAnalytics.ReportTutorialSkipped();
			}

			// Set before the award so they are included in the "MiscUserData" and "UserStatData"
			// attributes saved with the rewards.
			AppManager.Instance.UserData.MiscUserData.WelcomeRewardCollected = true;
			AppManager.Instance.UserData.UserStatData.HasTriedTutorial = true;	

	        AwardActions.AwardRewardsWithSave(rewards, delegate()
	        {
				// The server claim is sent only after the award-and-save callback, so the items
				// are granted before the code is marked claimed.
				Persistence.WelcomePacks.ClaimWelcomePack(code, delegate(ResponseStatus response, bool success, string data) 
				{
	            	NetworkPopupsManager.HideNetworkProgress();
					
					// The result passed on reflects only the claim status; the rewards have
					// already been awarded either way.
					if (response == ResponseStatus.NO_ERROR)
					{
                        if (string.IsNullOrEmpty(data) == false)
                        {
                            long userCreatedOn = 0L;
                            int daysSinceRegistration = 0;
                            if (data.Contains(':'))
                            {
                                string[] split = data.Split(':');
                                userCreatedOn = long.Parse(split[0]);
                                daysSinceRegistration = int.Parse(split[1]);
                            }

                            GameAnalytics.ReportWelcomePackCollected(welcomePack, code, userCreatedOn, daysSinceRegistration);
                        }
					
						if (callback != null)
						{
							callback(true);
						}
					}
					else
					{
						if (callback != null)
						{
							callback(false);
						}
					}
				});
			}, new List<string>() { "MiscUserData", "UserStatData" });
		}
	}
}
