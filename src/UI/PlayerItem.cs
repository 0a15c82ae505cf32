/*
 * Fills one player card from a PlayerData: the formatted full name, the position's short code from
 * PlayerPositions, and the star rating; widgets left unassigned are skipped.
 */
using UnityEngine;

using Zenmetor.Localization;

/// <summary>
/// A player card: name, position and star rating.
/// </summary>
public class PlayerItem : MonoBehaviour
{
    public LocalizedLabelProxy NameLabelProxy;
    public LocalizedLabelProxy PositionLabelProxy;
    public StarRating StarRatingItem;

    public void Set(PlayerData playerData)
    {
        // A null player leaves whatever the card showed before.
        if (playerData == null)
        {
            return;
        }

        ScreenUtil.SafeSetText(NameLabelProxy, string.Format(Strings.GetString("{0} {1}"), playerData.Firstname, playerData.Lastname));
        ScreenUtil.SafeSetText(PositionLabelProxy, PlayerPositions.Abbr(playerData.PlayerPosition));
        if (StarRatingItem != null)
        {
            StarRatingItem.Set(playerData.OverallRating);
        }
    }
}
