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

    /// <summary>
    /// showTier shows the tier reached next to the amounts.
    /// </summary>
    public void Init(int moneyPrev, int moneyNew, int tier, bool showTier)
    {
        SetAmounts(moneyPrev, moneyNew);
        ScreenUtil.SafeSetActive(LevelRoot, showTier);
        ScreenUtil.SafeSetText(LevelLabelProxy, string.Format(Strings.GetString("Tier {0}"), tier));
    }

    public void StadiumInit(MoneyTreeStadium stadium, int moneyPrev, int moneyNew, int level)
    {
        SetAmounts(moneyPrev, moneyNew);
        ScreenUtil.SafeSetText(TitleLabelProxy, stadium != null ? stadium.Name : string.Empty);
        ScreenUtil.SafeSetActive(LevelRoot, true);
        ScreenUtil.SafeSetText(LevelLabelProxy, string.Format(Strings.GetString("Level {0}"), level));
    }

    private void SetAmounts(int moneyPrev, int moneyNew)
    {
        ScreenUtil.SafeSetText(MoneyPrevLabelProxy, moneyPrev.ToString());
        ScreenUtil.SafeSetText(MoneyNewLabelProxy, moneyNew.ToString());
    }
}
