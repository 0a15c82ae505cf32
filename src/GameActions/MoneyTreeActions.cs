/*
 * Grants the daily gold from the player's money-tree stadium and endorsements, and moves the
 * stadium through its levels. Each action first changes the shared UserMoneyTreeStadiumData or
 * endorsement record in memory, then saves the "UserMoneyTreeData" attribute, and runs its
 * callback only once the save reports back. Both collect paths read the gold from the configured
 * level and then show a rewards dialog. Gold spent counts toward the next level:
 * MoneyTreeStadiumCreditSpend says when the threshold is reached, and MoneyTreeStadiumUpgrade then
 * applies as many levels as the spent gold covers.
 */
using GameServer;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameActions
{
    public class MoneyTreeActions
    {
        /// <summary>
        /// False when no stadium is owned, so the collect path is only safe to offer once this has
        /// returned true.
        /// </summary>
        public static bool IsMoneyTreeStadiumCollectReady()
        {
            UserMoneyTreeStadiumData userMoneyTreeStadiumData = AppManager.Instance.UserData.UserMoneyTreeData.UserMoneyTreeStadiumData;
            return userMoneyTreeStadiumData.HasStadium() && userMoneyTreeStadiumData.CanCollect();
        }

        public static void MoneyTreeStadiumCollect(Action callback)
        {
            UserMoneyTreeStadiumData userMoneyTreeStadiumData = AppManager.Instance.UserData.UserMoneyTreeData.UserMoneyTreeStadiumData;
            // The stadium ID and level stored in the user data must both exist in the
            // configuration, because the lookups that follow use their results without a null
            // check.
            MoneyTreeStadium stadium = AppManager.Instance.Configuration.MoneyTree.MoneyTreeStadiums.GetMoneyTreeStadiumByID(userMoneyTreeStadiumData.StadiumID);
            MoneyTreeStadiumLevel stadiumLevel = stadium.GetStadiumLevel(userMoneyTreeStadiumData.StadiumLevel);
            int gold = stadiumLevel.GoldPerDay;

            // Game analytics
            GameAnalytics.ReportMoneyTreeCollect(true, stadium.ID, gold, userMoneyTreeStadiumData.StadiumLevel);

            // Process
            userMoneyTreeStadiumData.OnCollect(gold);
            // The new balance is set locally before saving, so the value sent to the server below
            // is the total after the gold is added.
            AppManager.Instance.UserData.HardCurrency += gold;

            Dictionary<ECurrencyType, long> currencyUpdates = new Dictionary<ECurrencyType, long>();
            currencyUpdates.Add(ECurrencyType.HARD, AppManager.Instance.UserData.HardCurrency);

            List<string> attributeNames = new List<string>();
            attributeNames.Add("UserMoneyTreeData");

            // The rewards dialog and the caller's callback wait for the save to finish, so the
            // player sees the gold only after the currency and money-tree data have been saved
            // together.
            StoreActions.SaveCurrenciesAndAttributes(currencyUpdates, attributeNames, () =>
            {
                RewardData userRewardsFromPurchase = new RewardData();
                userRewardsFromPurchase.HardCurrency = gold;
                List<RewardData> rewardsList = new List<RewardData>();
                rewardsList.Add(userRewardsFromPurchase);

                ShellManager.Instance.ShowDialogGeneralRewardsAcquired(rewardsList, (success) =>
                {
                    callback.Invoke();
                });
            });
        }

        /// <summary>
        /// Adds gold toward the current level's spend target and reports whether that target is now
        /// reached. The result is worked out at once and does not wait for the save, which runs the
        /// caller's callback on its own, so a true result tells the caller it can call
        /// MoneyTreeStadiumUpgrade.
        /// </summary>
        public static bool MoneyTreeStadiumCreditSpend(int gold, Action callback)
        {
            UserMoneyTreeStadiumData userMoneyTreeStadiumData = AppManager.Instance.UserData.UserMoneyTreeData.UserMoneyTreeStadiumData;
            userMoneyTreeStadiumData.GoldSpentThisLevel += gold;

            List<string> attributeNames = new List<string>();
            attributeNames.Add("UserMoneyTreeData");
            StoreActions.SaveAttributes(attributeNames, callback);

            MoneyTreeStadium stadium = AppManager.Instance.Configuration.MoneyTree.MoneyTreeStadiums.GetMoneyTreeStadiumByID(userMoneyTreeStadiumData.StadiumID);
            MoneyTreeStadiumLevel stadiumLevel = stadium.GetStadiumLevel(userMoneyTreeStadiumData.StadiumLevel);
            return userMoneyTreeStadiumData.GoldSpentThisLevel >= stadiumLevel.GoldSpendNeeded;
        }

        public static void MoneyTreeStadiumPurchase(MoneyTreeStadium mts, Action<bool> callback)
        {
            UserMoneyTreeStadiumData userMoneyTreeStadiumData = AppManager.Instance.UserData.UserMoneyTreeData.UserMoneyTreeStadiumData;
            // Passes the chosen stadium ID with level 1 and a carry-over of 0, whatever stadium
            // data the user had before.
            userMoneyTreeStadiumData.OnUpgrade(mts.ID, 1, 0);

            List<string> attributeNames = new List<string>();
            attributeNames.Add("UserMoneyTreeData");
            StoreActions.SaveAttributes(attributeNames, () =>
            {
                if (callback != null)
                {
                    // Reports true after any save result, because the save callback here carries
                    // no status.
                    callback(true);
                }
            });
        }

        /// <summary>
        /// Applies every level the spent gold pays for, one after another. For example, with 350
        /// spent at level 1, where level 1 needs 100 and level 2 needs 200: 350 becomes 250 and the
        /// level becomes 2, then 50 and level 3; if level 3 needs more than 50, the loop stops
        /// there and 50 carries over.
        /// </summary>
        public static int MoneyTreeStadiumUpgrade(Action<bool> callback)
        {
            UserMoneyTreeStadiumData userMoneyTreeStadiumData = AppManager.Instance.UserData.UserMoneyTreeData.UserMoneyTreeStadiumData;
            MoneyTreeStadium stadium = AppManager.Instance.Configuration.MoneyTree.MoneyTreeStadiums.GetMoneyTreeStadiumByID(userMoneyTreeStadiumData.StadiumID);
            int carryOverGold = userMoneyTreeStadiumData.GoldSpentThisLevel;
            int userStadiumLevel = userMoneyTreeStadiumData.StadiumLevel;
            MoneyTreeStadiumLevel level = stadium.GetStadiumLevel(userStadiumLevel);
            // Each step past the top level still calls GetStadiumLevel, so the configuration must
            // hold a level whose GoldSpendNeeded exceeds what remains.
            while (carryOverGold >= level.GoldSpendNeeded)
            {
                carryOverGold -= level.GoldSpendNeeded;
                userStadiumLevel = userStadiumLevel + 1;
                level = stadium.GetStadiumLevel(userStadiumLevel);
            }

            if (level.Level != userMoneyTreeStadiumData.StadiumLevel)
            {
                userMoneyTreeStadiumData.OnUpgrade(userMoneyTreeStadiumData.StadiumID, level.Level, carryOverGold);

                List<string> attributeNames = new List<string>();
                attributeNames.Add("UserMoneyTreeData");
                StoreActions.SaveAttributes(attributeNames, () =>
                {
                    if (callback != null)
                    {
                        callback(true);
                    }
                });
            }
            else
            {
                // With no level gained, nothing is saved and the callback runs before the method
                // returns.
                if (callback != null)
                {
                    callback(false);
                }
            }

            // Returns the new level, or the unchanged one, right away, even if the save from an
            // upgrade is still pending.
            return level.Level;
        }

        public static bool IsMoneyTreeEndorsementCollectReady(string id)
        {
            UserMoneyTreeEndorsementData userMoneyTreeEndorsementData = AppManager.Instance.UserData.UserMoneyTreeData.GetUserMoneyTreeEndorsementDataByID(id);
            // Unlike the stadium check, a null result is allowed, because no record may exist for
            // this ID.
            return (userMoneyTreeEndorsementData != null) && userMoneyTreeEndorsementData.HasEndorsement() && userMoneyTreeEndorsementData.CanCollect();
        }

        /// <summary>
        /// Follows the same steps as MoneyTreeStadiumCollect, but for the endorsement record with
        /// this ID. Callers should check IsMoneyTreeEndorsementCollectReady first, since a missing
        /// record is not handled here.
        /// </summary>
        public static void MoneyTreeEndorsementCollect(string id, Action callback)
        {
            UserMoneyTreeEndorsementData userMoneyTreeEndorsementData = AppManager.Instance.UserData.UserMoneyTreeData.GetUserMoneyTreeEndorsementDataByID(id);
            MoneyTreeEndorsement endorsement = AppManager.Instance.Configuration.MoneyTree.MoneyTreeEndorsements.GetMoneyTreeEndorsementByID(userMoneyTreeEndorsementData.EndorsementID);
            MoneyTreeEndorsementLevel endorsementLevel = endorsement.GetEndorsementLevel(userMoneyTreeEndorsementData.EndorsementLevel);
            int gold = endorsementLevel.GoldPerDay;

            // Game analytics
            GameAnalytics.ReportMoneyTreeCollect(false, endorsement.ID, gold, userMoneyTreeEndorsementData.EndorsementLevel);

            // Process
            userMoneyTreeEndorsementData.OnCollect(gold);
            AppManager.Instance.UserData.HardCurrency += gold;

            Dictionary<ECurrencyType, long> currencyUpdates = new Dictionary<ECurrencyType, long>();
            currencyUpdates.Add(ECurrencyType.HARD, AppManager.Instance.UserData.HardCurrency);

            List<string> attributeNames = new List<string>();
            attributeNames.Add("UserMoneyTreeData");

            StoreActions.SaveCurrenciesAndAttributes(currencyUpdates, attributeNames, () =>
            {
                RewardData userRewardsFromPurchase = new RewardData();
                userRewardsFromPurchase.HardCurrency = gold;
                List<RewardData> rewardsList = new List<RewardData>();
                rewardsList.Add(userRewardsFromPurchase);

                ShellManager.Instance.ShowDialogGeneralRewardsAcquired(rewardsList, (success) =>
                {
                    callback.Invoke();
                });
            });
        }
    }
}
