using Zenmetor.ZenmetorAnalytic;

/// <summary>
/// Kinds of rewarded video ad events reported to analytics.
/// </summary>
public enum ERewardedVideoAdEvent
{
    SHOW,
    FINISH
}

/// <summary>
/// The game's analytics reports. Each logs one event through AppManager.Instance.Analytics, and
/// nothing while analytics are not set up (disabled in configuration, or before InitSDKs).
/// </summary>
public static class GameAnalytics
{
    static void LogEvent(string name, string st1, string st2, string st3, int level, int val)
    {
        IZenmetorAnalytic analytics = (AppManager.Instance != null) ? AppManager.Instance.Analytics : null;
        if (analytics != null)
        {
            analytics.LogEvent(name, st1, st2, st3, level, val);
        }
    }

    public static void PlayerStartsGame(MatchType matchType)
    {
        LogEvent("PlayerStartsGame", matchType.ToString(), null, null, 0, 0);
    }

    public static void ReportUserStartingATurn(GameMetaData metaData)
    {
        LogEvent("UserStartingATurn", metaData.ID, null, null, 0, 0);
    }

    public static void ReportAddCurrencyButtonClicked()
    {
        LogEvent("AddCurrencyButtonClicked", null, null, null, 0, 0);
    }

    public static void ReportImportantMenuClick(string menu, string button)
    {
        LogEvent("ImportantMenuClick", menu, button, null, 0, 0);
    }

    /// <summary>
    /// A stadium (isStadium) or an endorsement paid out gold at its level.
    /// </summary>
    public static void ReportMoneyTreeCollect(bool isStadium, string id, int gold, int level)
    {
        LogEvent("MoneyTreeCollect", isStadium ? "Stadium" : "Endorsement", id, null, level, gold);
    }

    public static void ReportTutorialSkipped()
    {
        LogEvent("TutorialSkipped", null, null, null, 0, 0);
    }

    public static void ReportProgressionLevelUp()
    {
        LogEvent("ProgressionLevelUp", null, null, null, 0, 0);
    }

    /// <summary>
    /// source says where the reward came from (e.g. "POST-GAME").
    /// </summary>
    /// <summary>
    /// A draw that earned nothing is not reported.
    /// </summary>
    public static void ReportRewardEarned(RewardData reward, string source)
    {
        if (RewardData.IsNullOrEmpty(reward))
        {
            return;
        }
        LogEvent("RewardEarned", source, RewardsManager.GetInternalNameForRewardType(reward),
            RewardsManager.GetInternalCategoryNameForRewardType(reward), 0, RewardsManager.GetQuantityForRewardType(reward));
    }

    public static void ReportVideoAdEvent(ERewardedVideoAdEvent videoAdEvent)
    {
        LogEvent("RewardedVideoAd", videoAdEvent.ToString(), null, null, 0, 0);
    }

    public static void ReportVideoAdRewardEarned(Zenmetor.IAP.ECurrencyType currencyType, int amount)
    {
        LogEvent("VideoAdRewardEarned", currencyType.ToString(), null, null, 0, amount);
    }

    public static void ReportWelcomePackCollected(WelcomePackInfo welcomePack, string code, long userCreatedOn, int daysSinceRegistration)
    {
        LogEvent("WelcomePackCollected", code, userCreatedOn.ToString(), null, daysSinceRegistration, welcomePack.Items.Count);
    }
}
