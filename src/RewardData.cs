using System;
using System.Xml.Serialization;

/// <summary>
/// One reward: the kind is whichever field is set (currency amount, draft pick, consumable,
/// mystery box, free agent, accolade, money tree item or collection trophy).
/// </summary>
[Serializable]
[XmlType("RewardData")]
public class RewardData
{
    [XmlAttribute("SoftCurrency")]
    public int SoftCurrency { get; set; }

    [XmlAttribute("HardCurrency")]
    public int HardCurrency { get; set; }

    [XmlAttribute("DraftPickID")]
    public string DraftPickID { get; set; }

    [XmlAttribute("DraftPickCount")]
    public int DraftPickCount { get; set; }

    /// <summary>
    /// The consumable's category ("Energy Drink", "Ice Wrap", "Bonus Game", "Franchise Player Coin").
    /// </summary>
    [XmlAttribute("ConsumableID")]
    public string ConsumableID { get; set; }

    /// <summary>
    /// Count of the consumable, and of the trophy for a collection event trophy.
    /// </summary>
    [XmlAttribute("ConsumableCount")]
    public int ConsumableCount { get; set; }

    [XmlAttribute("MysteryBoxID")]
    public string MysteryBoxID { get; set; }

    [XmlAttribute("MysteryBoxCount")]
    public int MysteryBoxCount { get; set; }

    [XmlAttribute("AccoladeTier")]
    public string AccoladeTier { get; set; }

    [XmlAttribute("MoneyTreeEndorsementID")]
    public string MoneyTreeEndorsementID { get; set; }

    [XmlAttribute("MoneyTreeStadiumID")]
    public string MoneyTreeStadiumID { get; set; }

    [XmlAttribute("CollectionEventTrophy")]
    public string CollectionEventTrophy { get; set; }

    /// <summary>
    /// A player reward: the free agents the user may get, in order of preference.
    /// </summary>
    [XmlElement("FreeAgentID")]
    public string[] FreeAgentIDs { get; set; }

    /// <summary>
    /// The free agent actually given to the local user, once the reward is awarded.
    /// </summary>
    [XmlAttribute("FreeAgentIDAwardedToLocalUser")]
    public string FreeAgentIDAwardedToLocalUser { get; set; }

    public static bool IsNullOrEmpty(RewardData reward)
    {
        return reward == null ||
            (!reward.IsSoftCurrency() && !reward.IsHardCurrency() && !reward.IsDraftPick() &&
             !reward.IsConsumableItem() && !reward.IsMysteryBox() && !reward.IsPlayer() &&
             !reward.IsAccolade() && !reward.IsMoneyTreeEndorsement() && !reward.IsMoneyTreeStadium() &&
             !reward.IsCollectionEventTrophy());
    }

    public bool IsSoftCurrency()
    {
        return SoftCurrency > 0;
    }

    public bool IsHardCurrency()
    {
        return HardCurrency > 0;
    }

    public bool IsDraftPick()
    {
        return !string.IsNullOrEmpty(DraftPickID);
    }

    public bool IsNumberOneDraftPick()
    {
        return DraftPickID == "NumberOneDraftPick";
    }

    public bool IsFirstRoundDraftPick()
    {
        return DraftPickID == "FirstRoundDraftPick";
    }

    public bool IsSecondRoundDraftPick()
    {
        return DraftPickID == "SecondRoundDraftPick";
    }

    public bool IsLateRoundDraftPick()
    {
        return DraftPickID == "LateRoundDraftPick";
    }

    public bool IsConsumableItem()
    {
        return !string.IsNullOrEmpty(ConsumableID);
    }

    public bool IsEnergyDrink()
    {
        return ConsumableID == "Energy Drink";
    }

    public bool IsBonusGame()
    {
        return ConsumableID == "Bonus Game";
    }

    public bool IsFranchisePlayerCoin()
    {
        return ConsumableID == "Franchise Player Coin";
    }

    public bool IsMysteryBox()
    {
        return !string.IsNullOrEmpty(MysteryBoxID);
    }

    public bool IsPlayer()
    {
        return FreeAgentIDs != null && FreeAgentIDs.Length > 0;
    }

    public bool IsAccolade()
    {
        return !string.IsNullOrEmpty(AccoladeTier);
    }

    public bool IsMoneyTreeEndorsement()
    {
        return !string.IsNullOrEmpty(MoneyTreeEndorsementID);
    }

    public bool IsMoneyTreeStadium()
    {
        return !string.IsNullOrEmpty(MoneyTreeStadiumID);
    }

    public bool IsCollectionEventTrophy()
    {
        return !string.IsNullOrEmpty(CollectionEventTrophy);
    }

    /// <summary>
    /// The first of the reward's free agents who holds no slot of the local user's roster; the
    /// first one when all of them do (a duplicate, which the user can devour). Null for a reward
    /// that is not a player.
    /// </summary>
    public string GetFreeAgentIDWhoIsNotCurrentlyOnUsersRoster()
    {
        if (!IsPlayer())
        {
            return null;
        }

        RosterData roster = AppManager.Instance.UserData.RosterData;
        foreach (string id in FreeAgentIDs)
        {
            bool bOnRoster = false;
            for (ERosterPositionType position = ERosterPositionType.Catcher;
                 position <= ERosterPositionType.ReliefPitcher2 && !bOnRoster;
                 position++)
            {
                bOnRoster = roster != null && roster.GetID(position) == id;
            }

            if (!bOnRoster)
            {
                return id;
            }
        }

        return FreeAgentIDs[0];
    }
}
