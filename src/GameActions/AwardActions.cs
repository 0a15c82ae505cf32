/*
 * Applies game rewards to the local user's data and then, depending on the entry point, saves the
 * changes to the server or hands them back to the caller. Each public entry point first runs
 * ProvisionRewards. It changes the in-memory UserData for each reward and collects the names of
 * the changed data attributes plus the user's new currency totals. AwardRewardsWithSave saves
 * these through StoreActions, AwardLeagueUser sends them with the league record and retries on
 * failure, and AwardRewardsWithoutSave returns them through its callback. Local state is changed
 * before any save is attempted.
 */
namespace GameActions {
    using Persistence;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    
    public class AwardActions {        
        /// <summary>
        /// Number of retry prompts offered after failed league saves; once failures exceed it, the
        /// restart popup is shown instead.
        /// </summary>
        public const int RETRY_COUNT = 3;
        /// <summary>
        /// Wraps the single reward in a one-item list so it goes through the same provisioning and
        /// save path as a batch.
        /// </summary>
        public static void AwardRewardWithSave(RewardData reward, System.Action callback, List<string> optionalAttributes = null)
        {
            var rewards = new List<RewardData>();
            rewards.Add(reward);
            AwardRewardsWithSave(rewards, callback, optionalAttributes);
        }

        /// <summary>
        /// Provisions the rewards and marks the league reward collected. It then sends the user's
        /// league entry, currency totals and attribute names to the server. The save lambda refers
        /// to itself, so a retry popup can rerun the same request with the same captured data.
        /// </summary>
        public static void AwardLeagueUser(LeagueData leagueData, List<RewardData> rewards, System.Action callback, List<string> optionalAttributes = null)
        {
            List<string> attributes;            
            Dictionary<ECurrencyType, long> currencies;
            ProvisionRewards(rewards, out attributes, out currencies);            
            // ProvisionRewards always creates the list, so the extra names are appended whenever
            // optionalAttributes is given; names already present are not checked for duplicates.
            if (optionalAttributes != null && attributes != null)
            {
                attributes.AddRange(optionalAttributes);
            }

            // Marked before the lookup and the save, so the league record that is sent already
            // includes the collected flag.
            leagueData.MarkRewardCollected();
            LeagueUserData leagueUserData;
            // Looks up the local user's entry in the league by user ID; its XML form is what the
            // server request carries.
            var found = leagueData.LeagueUserDataDictionary.TryGetValue(AppManager.Instance.UserData.ID, out leagueUserData);
            if(!found)
            {
                // should be impossible.
                NetworkPopupsManager.ShowNetworkRetry(null);
            }

            // Keys become enum names through ToString, e.g. ECurrencyType.SOFT becomes "SOFT".
            // Each value is the user's new total, not the amount awarded.
            Dictionary<string, long> outputCurrencies = currencies.ToDictionary(item => item.Key.ToString(), item => item.Value);

            int retryCount = 0;
            // Declared as null first so the lambda can refer to its own variable when it passes
            // itself to the retry popup.
            System.Action doSave = null;
            doSave = () =>
            {
                // Send Data to server;
                Persistence.League.AwardLeagueUser(AppManager.Instance.UserData, leagueData, leagueUserData.ToXML(), outputCurrencies, attributes,
                (status) =>
                {
                    // Awarding results;
                    if (callback != null)
                    {// show awarding result.
                        // The progress popup is hidden and the status handled only when a callback
                        // was supplied; without one, the response leads to no further action here.
                        NetworkPopupsManager.HideNetworkProgress();
                        
                        if (status == GameServer.ResponseStatus.NO_ERROR)
                        {
                            callback();
                        }
                        else
                        {
                            // retryCount is captured by the lambda and shared across attempts.
                            // With RETRY_COUNT at 3, failures one to three each offer a retry, and
                            // the fourth failure shows the restart popup.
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
                    }
                });
            };
            // Starts the first save attempt; any later attempts come only from the retry popup.
            doSave();
        }

        /// <summary>
        /// Provisions locally, then saves currencies and attributes through StoreActions, which
        /// receives the caller's callback.
        /// </summary>
        public static void AwardRewardsWithSave(List<RewardData> rewards, System.Action callback, List<string> optionalAttributes = null)
        {
            List<string> attributes;            
            Dictionary<ECurrencyType, long> currencies;
            ProvisionRewards(rewards, out attributes, out currencies);            
            if (optionalAttributes != null && attributes != null)
            {
                attributes.AddRange(optionalAttributes);
            }

            StoreActions.SaveCurrenciesAndAttributes(currencies, attributes, callback);            
        }
        
        /// <summary>
        /// Applies rewards to local user data without saving. The callback receives the currency
        /// totals and attribute names so the caller can save them itself.
        /// </summary>
        public static void AwardRewardsWithoutSave(List<RewardData> rewards, System.Action<Dictionary<ECurrencyType, long>, List<string>> callback)
        {
            List<string> attributes;            
            Dictionary<ECurrencyType, long> currencies;
            ProvisionRewards(rewards, out attributes, out currencies);            
            if (callback != null)
            {
                callback(currencies, attributes);
            }
        }
        
        /// <summary>
        /// Walks the rewards in order and applies each one to the local UserData according to its
        /// kind. Kinds are checked in a fixed order, so the first match wins. attributes collects
        /// each changed data attribute name once. currencies holds the user's total after all
        /// rewards, not the sum awarded. For example, with 100 soft currency and rewards of 50 and
        /// 20 soft, the SOFT entry ends at 170.
        /// </summary>
        private static void ProvisionRewards(List<RewardData> rewards, out List<string> attributes, out Dictionary<ECurrencyType, long> currencies)
        {
            attributes = new List<string>();            
            currencies = new Dictionary<ECurrencyType, long>();
            
            UserData userData = AppManager.Instance.UserData;
            foreach (RewardData reward in rewards)
            {
                // Null or empty rewards are skipped without changing anything.
                if (RewardData.IsNullOrEmpty(reward))
                {
                    continue;
                }
                else if (reward.IsMysteryBox())
                {
                    MysteryBox mysteryBox = AppManager.Instance.Configuration.MysteryBoxes.FindByID(reward.MysteryBoxID);
                    // Adds the configured box definition found by the reward's ID to the owned
                    // list.
                    userData.MysteryBoxesOwned.Items.Add(mysteryBox);            
                    if (!attributes.Contains("MysteryBoxesOwned"))
                    {
                        attributes.Add("MysteryBoxesOwned");
                    }
                }
                else if (reward.IsPlayer())
                {
                    // Chooses a free agent who is not already on the roster and records it on the
                    // reward itself, so callers can later read which player was given.
                    reward.FreeAgentIDAwardedToLocalUser = reward.GetFreeAgentIDWhoIsNotCurrentlyOnUsersRoster();                    
                    userData.InactivePlayers.PlayerIds.Add(reward.FreeAgentIDAwardedToLocalUser); // Add this player to InactivePlayers so we can 'devour' it.
                    ERosterPositionType rosterPosition;
                    // The roster position returned is not used here; only the roster and inactive
                    // lists are marked as changed.
                    userData.AddNewlyAcquiredPlayerToTeam(reward.FreeAgentIDAwardedToLocalUser, out rosterPosition);                                            
                    if (!attributes.Contains("RosterData")) 
                    {
                        attributes.Add("RosterData");
                    }
                    if (!attributes.Contains("InactivePlayers")) 
                    {
                        attributes.Add("InactivePlayers");
                    }
                }
                else if (reward.IsConsumableItem())
                {                    
                    // Looked up by category using the reward's consumable ID; if nothing matches,
                    // nothing is added and only debug builds log it.
                    Consumable consumable = AppManager.Instance.Configuration.Consumables.FindByCategory(reward.ConsumableID);
                    if (consumable != null)
                    {
                        userData.ConsumablesOwned.Add(consumable, reward.ConsumableCount);                    
                        if (!attributes.Contains("ConsumablesOwned")) 
                        {
                            attributes.Add("ConsumablesOwned");
                        }
                    }
                    else if (Debug.isDebugBuild)
                    {
                        Debug.LogError("AwardActions.ProvisionRewards: Consumable is not found! ID: " + reward.ConsumableID);
                    }
                }
                else if (reward.IsDraftPick())
                {                           
                    var draftPick = AppManager.Instance.Configuration.GetDraftPick(reward.DraftPickID);
                    // Adds DraftPickCount copies of the configured pick to the owned picks.
                    userData.DraftPicksOwned.Add(draftPick, reward.DraftPickCount);                                    
                    if (!attributes.Contains("DraftPicksOwned")) 
                    {
                        attributes.Add("DraftPicksOwned");
                    }
                }
                else if (reward.IsSoftCurrency())
                {
                    userData.SoftCurrency += reward.SoftCurrency;
                    // Stores the running total, so a later soft reward overwrites this entry with
                    // the newer total.
                    if (currencies.ContainsKey(ECurrencyType.SOFT))
                    {
                        currencies[ECurrencyType.SOFT] = userData.SoftCurrency;
                    }
                    else
                    {
                        currencies.Add(ECurrencyType.SOFT, userData.SoftCurrency);
                    }
                }
                else if (reward.IsHardCurrency())
                {
                    // The HARD entry is shared with the money tree branches below, which add their
                    // gold to the same total.
                    userData.HardCurrency += reward.HardCurrency;
                    if (currencies.ContainsKey(ECurrencyType.HARD))
                    {
                        currencies[ECurrencyType.HARD] = userData.HardCurrency;
                    }
                    else
                    {
                        currencies.Add(ECurrencyType.HARD, userData.HardCurrency);
                    }
                }
                else if(reward.IsMoneyTreeStadium())
                {
                    MoneyTree moneyTree = AppManager.Instance.Configuration.MoneyTree;
                    // A missing money tree configuration is treated the same as an unknown stadium
                    // ID.
                    MoneyTreeStadium moneyTreeStad = moneyTree == null ? null : moneyTree.MoneyTreeStadiums.GetMoneyTreeStadiumByID(reward.MoneyTreeStadiumID);
                    UserMoneyTreeStadiumData userMoneyTreeStadiumData = userData.UserMoneyTreeData.UserMoneyTreeStadiumData;
                    if (moneyTreeStad == null)
                    {
                        if (UnityEngine.Debug.isDebugBuild)
                        {
                            UnityEngine.Debug.LogError("[ProvisionRewards] Unable to acquire MoneyTreeStadium");
                        }
                        // Only this reward is skipped; the rest of the list is still applied.
                        continue;
                    }

                    // Records the stadium through OnUpgrade, then makes endorsements available
                    // from the current time.
                    userMoneyTreeStadiumData.OnUpgrade(reward.MoneyTreeStadiumID, 1, 0);
                    userData.UserMoneyTreeData.EndorsementsAvailableAfter = AppManager.Instance.CurrentDateTime();

                    GameAnalytics.ReportMoneyTreeCollect(true, moneyTreeStad.ID, moneyTreeStad.GoldOnPurchase, 1);
                    // The stadium's purchase gold is credited as hard currency, after being
                    // reported to analytics with level 1.
                    userData.HardCurrency += moneyTreeStad.GoldOnPurchase;
                    if (currencies.ContainsKey(ECurrencyType.HARD))
                    {
                        currencies[ECurrencyType.HARD] = userData.HardCurrency;
                    }
                    else
                    {
                        currencies.Add(ECurrencyType.HARD, userData.HardCurrency);
                    }

                    if (!attributes.Contains("UserMoneyTreeData"))
                    {
                        attributes.Add("UserMoneyTreeData");
                    }

                    // The acquired dialog is shown during provisioning, before any save has been
                    // attempted.
                    ShellManager.Instance.ShowMoneyTreeStadiumAcquiredDialog(moneyTreeStad, true);
                }
                else if (reward.IsMoneyTreeEndorsement())
                {
                    // Creates the user's endorsement record on its first award, then reads it back
                    // so the level lookup below has a current level to start from.
                    UserMoneyTreeEndorsementData userMoneyTreeEndorsementData = userData.UserMoneyTreeData.GetUserMoneyTreeEndorsementDataByID(reward.MoneyTreeEndorsementID);
                    if(userMoneyTreeEndorsementData == null)
                    {
                        userData.UserMoneyTreeData.AddUserMoneyTreeEndorsementData(reward.MoneyTreeEndorsementID);
                        userMoneyTreeEndorsementData = userData.UserMoneyTreeData.GetUserMoneyTreeEndorsementDataByID(reward.MoneyTreeEndorsementID);
                    }

                    MoneyTree moneyTree = AppManager.Instance.Configuration.MoneyTree;
                    MoneyTreeEndorsement moneyTreeEndorsementDef = moneyTree == null ? null : moneyTree.MoneyTreeEndorsements.GetMoneyTreeEndorsementByID(reward.MoneyTreeEndorsementID);
                    // Targets the level one above the user's current one; if that level or the
                    // definition is missing, this reward is skipped.
                    MoneyTreeEndorsementLevel endorsementLevel = moneyTreeEndorsementDef == null ? null : moneyTreeEndorsementDef.GetEndorsementLevel(userMoneyTreeEndorsementData.EndorsementLevel + 1);
                    if(endorsementLevel == null)
                    {
                        if(UnityEngine.Debug.isDebugBuild)
                        {
                            UnityEngine.Debug.LogError("[ProvisionRewards] Unable to acquire MoneyTreeEndorsementLevel");
                        }
                        // Only this reward is skipped; the rest of the list is still applied.
                        continue;
                    }

                    // Expiry counts from the start of today, e.g. a DaysBeforeExpire of 7 gives
                    // midnight seven days after today's date.
                    userMoneyTreeEndorsementData.OnUpgrade(endorsementLevel.Level, AppManager.Instance.CurrentDateTime().Date.AddDays(moneyTreeEndorsementDef.DaysBeforeExpire));

                    GameAnalytics.ReportMoneyTreeCollect(false, moneyTreeEndorsementDef.ID, endorsementLevel.GoldOnPurchase, endorsementLevel.Level);
                    // Credits the gold of the level just reached, so each successive endorsement
                    // award pays the next level's amount.
                    userData.HardCurrency += endorsementLevel.GoldOnPurchase;
                    if(currencies.ContainsKey(ECurrencyType.HARD))
                    {
                        currencies[ECurrencyType.HARD] = userData.HardCurrency;
                    }
                    else
                    {
                        currencies.Add(ECurrencyType.HARD, userData.HardCurrency);
                    }

                    if (!attributes.Contains("UserMoneyTreeData"))
                    {
                        attributes.Add("UserMoneyTreeData");
                    }

                    ShellManager.Instance.ShowMoneyTreeEndorsementAcquiredDialog(moneyTreeEndorsementDef);
                }
                else if(reward.IsCollectionEventTrophy())
                {
                    // Updates trophy data using ConsumableCount as the amount; no attribute or
                    // currency entry is added for this kind.
                    AppManager.Instance.UserData.UserCollectionEventData.updateTrophy(reward.CollectionEventTrophy, reward.ConsumableCount);
                }
            }
        }
        
    }
}
