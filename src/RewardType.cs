/// <summary>
/// The kinds of reward that RewardsManager builds into a RewardData.
/// </summary>
public enum RewardType
{
    Nothing,
    SoftCurrency,
    HardCurrency,
    Number1DraftPick,
    FirstRoundDraftPick,
    SecondRoundDraftPick,
    LateRoundDraftPick,
    EnergyDrink,
    IceWrap,
    BonusGame,
    FranchisePlayerCoin,
    MysteryBox,
    Accolade,
    MoneyTreeEndorsement,
    MoneyTreeStadium,
    CollectionEventTrophy
}
