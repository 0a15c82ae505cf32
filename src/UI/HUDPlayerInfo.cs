using UnityEngine;

using Zenmetor.Localization;

/// <summary>
/// The gameplay HUD's player panel: the batter in the lower left and the speed of the last pitch.
/// </summary>
public class HUDPlayerInfo : MonoBehaviour
{
    public GameObject BatterInfoRoot;
    public LocalizedLabelProxy BatterNameLabelProxy;
    public LocalizedLabelProxy BatterPositionLabelProxy;
    public LocalizedLabelProxy SpeedLabelProxy;

    /// <summary>
    /// A null batter hides the panel.
    /// </summary>
    public void ShowBatterInfo(PlayerData batter)
    {
        ScreenUtil.SafeSetActive(BatterInfoRoot, batter != null);
        if (batter != null)
        {
            ScreenUtil.SafeSetText(BatterNameLabelProxy, string.Format(Strings.GetString("{0} {1}"), batter.Firstname, batter.Lastname));
            ScreenUtil.SafeSetText(BatterPositionLabelProxy, PlayerPositions.Abbr(batter.PlayerPosition));
        }
    }

    /// <summary>
    /// speed in miles per hour.
    /// </summary>
    public void ShowSpeedInfo(float speed)
    {
        ScreenUtil.SafeSetText(SpeedLabelProxy, string.Format(Strings.GetString("{0} MPH"), Mathf.RoundToInt(speed)));
    }
}
