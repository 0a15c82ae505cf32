using UnityEngine;

using Zenmetor.Localization;

/// <summary>
/// The content of a tiered-spender or stadium-update notification: the value before and after,
/// the tier or stadium level reached, and for a stadium its name.
/// </summary>
public class TieredSpenderNotification : MonoBehaviour
{
    public LocalizedLabelProxy TitleLabelProxy;
    public LocalizedLabelProxy LevelLabelProxy;
    public LocalizedLabelProxy MoneyPrevLabelProxy;
    public LocalizedLabelProxy MoneyNewLabelProxy;
    public GameObject LevelRoot;

    public int MoneyPrev { get; private set; }
    public int MoneyNew { get; private set; }
    public int Level { get; private set; }
    public MoneyTreeStadium Stadium { get; private set; }

    /// <summary>
    /// showTier shows the tier reached next to the amounts.
    /// </summary>
    public void Init(int moneyPrev, int moneyNew, int tier, bool showTier)
    {
        Stadium = null;
        SetAmounts(moneyPrev, moneyNew, tier);
        ScreenUtil.SafeSetActive(LevelRoot, showTier);
        ScreenUtil.SafeSetText(LevelLabelProxy, string.Format(Strings.GetString("Tier {0}"), tier));
    }

    public void StadiumInit(MoneyTreeStadium stadium, int moneyPrev, int moneyNew, int level)
    {
        Stadium = stadium;
        SetAmounts(moneyPrev, moneyNew, level);
        ScreenUtil.SafeSetText(TitleLabelProxy, stadium != null ? stadium.Name : string.Empty);
        ScreenUtil.SafeSetActive(LevelRoot, true);
        ScreenUtil.SafeSetText(LevelLabelProxy, string.Format(Strings.GetString("Level {0}"), level));
    }

    private void SetAmounts(int moneyPrev, int moneyNew, int level)
    {
        MoneyPrev = moneyPrev;
        MoneyNew = moneyNew;
        Level = level;
        ScreenUtil.SafeSetText(MoneyPrevLabelProxy, moneyPrev.ToString());
        ScreenUtil.SafeSetText(MoneyNewLabelProxy, moneyNew.ToString());
    }
}
