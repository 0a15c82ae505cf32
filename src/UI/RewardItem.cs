using UnityEngine;

using Zenmetor.Localization;

/// <summary>
/// One reward of a list: its quantity and name, or for a player reward the player's card
/// (FreeAgent under FreeAgentRoot, which the list may swap for a larger or smaller card).
/// </summary>
public class RewardItem : MonoBehaviour
{
    public GameObject RewardRoot;
    public LocalizedLabelProxy QuantityLabelProxy;
    public LocalizedLabelProxy NameLabelProxy;

    public GameObject FreeAgentRoot;
    public PlayerItem FreeAgent;

    /// <summary>
    /// showName also writes the reward's name; without it only the quantity shows.
    /// </summary>
    public void Set(RewardData reward, bool showName)
    {
        bool isPlayer = reward != null && reward.IsPlayer();

        ScreenUtil.SafeSetActive(FreeAgentRoot, isPlayer);
        ScreenUtil.SafeSetActive(RewardRoot, reward != null && !isPlayer);

        if (isPlayer)
        {
            // The player actually awarded, once there is one; before that the first on offer.
            string id = reward.FreeAgentIDAwardedToLocalUser ?? reward.FreeAgentIDs[0];
            if (FreeAgent != null)
            {
                FreeAgent.Set(AppManager.Instance.PlayerDataList.getByID(id));
            }
        }
        else if (reward != null)
        {
            int quantity = RewardsManager.GetQuantityForRewardType(reward);
            ScreenUtil.SafeSetText(QuantityLabelProxy, quantity > 0 ? quantity.ToString() : string.Empty);
            ScreenUtil.SafeSetText(NameLabelProxy, showName ? Strings.GetString(RewardsManager.GetInternalNameForRewardType(reward)) : string.Empty);
        }
    }
}
