/*
 * Builds standardized RewardData objects and chooses end-of-game rewards. GetRewardForEndOfGame
 * turns match type, outcome, division ranks and resignation into a payoff table mapping.
 * GetRewardForEndOfLeagueTourneyOrPrimeEventGame receives its mappings from the caller. Both pass
 * the mapping to GetRewardFromRewardPayoffTable for a weighted random roll, then pass the result
 * through GetReward to InternalGetReward to fill the fields that reward type uses. The remaining
 * static methods map a RewardType or a finished RewardData to fixed name, category and quantity
 * values. The class keeps no fields of its own; configuration and user data are read through
 * AppManager.Instance on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


/// <summary>
/// Utility class to create standardized rewards across the game for those rewards
/// that are earnable from many sources
/// </summary>
public class RewardsManager
{
    /// <summary>
    /// Instances carry no state, so any instance can serve any caller and the order of calls does
    /// not matter.
    /// </summary>
    public RewardsManager()
    {
    }

    /// <summary>
    /// Create a standardized reward object from some rough parameters
    /// </summary>
    /// <param name="rewardType">Type of reward.</param>
    /// <param name="quantity">Quantity of reward.</param>
    /// <param name="id">Mystery box ID</param>
    /// <returns>A standardized reward object.</returns>
    public static RewardData GetReward( RewardType rewardType, int quantity, string id )
    {
        // The int quantity is widened to float here, and InternalGetReward casts it back to int,
        // so ordinary counts come through unchanged.
        return InternalGetReward( rewardType, quantity, id );
    }

    /// <summary>
    /// Fractional quantities are truncated toward zero by the int casts in InternalGetReward, so
    /// 2.9 yields 2 and -1.5 yields -1.
    /// </summary>
    public static RewardData GetReward(RewardType rewardType, float quantity, string id)
    {
        return InternalGetReward( rewardType, quantity, id );
    }

    /// <summary>
    /// Returns null for Nothing; otherwise returns a new RewardData where only the fields of the
    /// chosen type are set. Draft picks and consumables get fixed ID strings plus a count, a
    /// mystery box gets the caller's id plus a count, and the accolade, money tree and trophy types
    /// store id and ignore quantity.
    /// </summary>
    private static RewardData InternalGetReward( RewardType rewardType, float quantity, string id )
    {
        RewardData result = new RewardData();

        switch ( rewardType )
        {
            // Callers that roll Nothing, or that never pick a table, get null back rather than an
            // empty object, so their results must be null-checked.
            case RewardType.Nothing:
                return null;
            case RewardType.SoftCurrency:
                result.SoftCurrency = (int) quantity;
                break;
            case RewardType.HardCurrency:
                result.HardCurrency = (int) quantity;
                break;
            case RewardType.Number1DraftPick:
                // These fixed ID strings are the only link between a draft pick reward and its
                // kind, so checks elsewhere that read DraftPickID must use the same text.
                result.DraftPickID = "NumberOneDraftPick";
                result.DraftPickCount = (int) quantity;
                break;
            case RewardType.FirstRoundDraftPick:
                result.DraftPickID = "FirstRoundDraftPick";
                result.DraftPickCount = (int)quantity;
                break;
            case RewardType.SecondRoundDraftPick:
                result.DraftPickID = "SecondRoundDraftPick";
                result.DraftPickCount = (int)quantity;
                break;
            case RewardType.LateRoundDraftPick:
                result.DraftPickID = "LateRoundDraftPick";
                result.DraftPickCount = (int)quantity;
                break;
            case RewardType.EnergyDrink:
                // "Ice Wrap" here must match the literal that
                // GetInternalNameForRewardType(RewardData) compares ConsumableID against.
                result.ConsumableID = "Energy Drink";
                result.ConsumableCount = (int)quantity;
                break;
            case RewardType.IceWrap:
                result.ConsumableID = "Ice Wrap";
                result.ConsumableCount = (int)quantity;
                break;
            case RewardType.BonusGame:
                result.ConsumableID = "Bonus Game";
                result.ConsumableCount = (int)quantity;
                break;
            case RewardType.FranchisePlayerCoin:
                result.ConsumableID = "Franchise Player Coin";
                result.ConsumableCount = (int)quantity;
                break;
            // The id is stored as given; for rolls from a payoff table it is that table's
            // MysteryBoxID and the count is 1.
            case RewardType.MysteryBox:
                result.MysteryBoxID = id;
                result.MysteryBoxCount = (int)quantity;
                break;
            // From here down, quantity is not read and only id is recorded.
            case RewardType.Accolade:
                result.AccoladeTier = id;
                break;
            case RewardType.MoneyTreeEndorsement:
                result.MoneyTreeEndorsementID = id;
                break;
            case RewardType.MoneyTreeStadium:
                result.MoneyTreeStadiumID = id;
                break;
            case RewardType.CollectionEventTrophy:
                result.CollectionEventTrophy = id;
                break;
        }

        // A RewardType value with no case above reaches here and returns a RewardData with no
        // reward field set, not null.
        return result;
    }

    /// <summary>
    /// Whether or not the specified game type uses the reward drop machine
    /// system (true) or uses special rewards instead (false)
    /// </summary>
    public bool DoesGameTypeHaveRewards( MatchType match )
    {
        // The match argument is not read, so every MatchType gets true.
        return true;
    }

    /// <summary>
    /// Get a reward for an end of game payout instance
    /// </summary>
    public RewardData GetRewardForEndOfGame( bool bUserWon, MatchType match, int iVisDivisionRank, int iHomeDivisionRank, string strResignedBy = null )
    {
        ProgressionDivision division;

        // Of these mappings only Win0FromHigher is used below; all other tables come from the
        // user's ProgressionDivision.
        var allEndOfGameMappings = AppManager.Instance.Configuration.EndOfGameRewardPayoffMappings;
        // -1 means no table was chosen; if it is still -1 after the branches, the lookup is
        // skipped and null is returned.
        int iTable = -1;
        RewardType reward = RewardType.Nothing;
        int iQuantity = 0;
        string rewardID = string.Empty;
    
        // figure out the division rank of the user so we can determine which reward rules to apply
        bool bEligibleForChampionshipReward;
        int iUserDivRank;
        // A lower rank number is a higher division, with 0 the highest. The user is taken to be at
        // the lower of the two numbers, and only equal ranks allow a championship payout. Example:
        // visitor 2 and home 3 gives user rank 2 and no championship; visitor 1 and home 1 gives
        // rank 1 with a championship.
        if ( iVisDivisionRank < iHomeDivisionRank )
        {
            iUserDivRank = iVisDivisionRank;
            bEligibleForChampionshipReward = false;
        }
        else
        {
            iUserDivRank = iHomeDivisionRank;
            if ( iHomeDivisionRank == iVisDivisionRank )
            {
                bEligibleForChampionshipReward = true;
            }
            else
            {
                bEligibleForChampionshipReward = false;
            }
        }

        // Tournament simulations override the rule above: the visitor's rank is always the user's,
        // and the match always counts as championship-eligible.
        if ( match == MatchType.TournamentSimulation )
        {
            iUserDivRank = iVisDivisionRank;
            bEligibleForChampionshipReward = true;
        }
        
        // The result is used without a null check, so every rank passed in must exist in
        // ProgressionDivisions.
        division = AppManager.Instance.Configuration.ProgressionDivisions.getByRank( iUserDivRank );

        // Simulated games depend only on win or loss in the user's division; rank 0, championship
        // eligibility and resignation are ignored.
        if ( match == MatchType.Simulation )
        {
            // sim games are a special case
            if ( bUserWon )
            {
                iTable = division.WinSimGameRewardTable;
            }
            else
            {
                iTable = division.LoseSimGameRewardTable;
            }
        }
        else
        {
            // all other non-sim games are treated the same
            if ( bUserWon )
            {
                // user won
                if ( iUserDivRank == 0 )
                {
                    // the user has won in the highest division available to them
                    if ( bEligibleForChampionshipReward )
                    {
                        // this means they are actually winning a championship game,
                        // which is the highest payout that can be earned from a game
                        iTable = division.WinGameRewardTable;
                        // A non-null resigner whose ID differs from the current user means the
                        // opponent resigned, so the resignation table replaces the win table. If
                        // the user's own ID is given, the normal win table stays.
                        if (strResignedBy != null && !AppManager.Instance.UserData.ID.Equals(strResignedBy))
                        {
                            iTable = division.WinViaResignationRewardTable;
                        }
                    }
                    else
                    {
                        // this means that the user is at the top division rank
                        // but is playing against someone further up the ranks who
                        // won't be getting a championship reward, so apply a heavy 
                        // discount to the amount this user willreceive
                        iTable = allEndOfGameMappings.Win0FromHigher;
                        // The resignation table replaces the discounted Win0FromHigher table here
                        // too, so a resignation win pays by the user's division alone.
                        if (strResignedBy != null && !AppManager.Instance.UserData.ID.Equals(strResignedBy))
                        {
                            iTable = division.WinViaResignationRewardTable;
                        }
                    }
                }
                else
                {
                    // the user is in a lower division and won
                    iTable = division.WinGameRewardTable;
                    // Same opponent-resigned rule as the championship branch.
                    if (strResignedBy != null && !AppManager.Instance.UserData.ID.Equals(strResignedBy))
                    {
                        iTable = division.WinViaResignationRewardTable;
                    }
                }
            }
            else
            {
                // user lost
                iTable = division.LoseGameRewardTable;
            }
        }
    
        iQuantity = 0;
    
        // When no table was chosen, reward stays Nothing, quantity 0 and ID empty, so GetReward
        // returns null.
        if ( iTable != -1 )
        {
            reward = GetRewardFromRewardPayoffTable( iTable, out iQuantity, out rewardID );
        }

        // The int overload is used, so the rolled quantity passes through unchanged.
        return GetReward( reward, iQuantity, rewardID );
    }

    /// <summary>
    /// Get a reward for end of league sim games and prime event sim games
    /// </summary>
    public RewardData GetRewardForEndOfLeagueTourneyOrPrimeEventGame( bool bUserWon, int iRewardMappingWin, int iRewardMappingLoss )
    {
        // Each mapping may be -1 to mean the outcome pays nothing; only the mapping for the actual
        // outcome is consulted.
        RewardType reward = RewardType.Nothing;
        int iQuantity = 0;
        string rewardID = string.Empty;
        if ( bUserWon && iRewardMappingWin != -1 )
        {
            reward = GetRewardFromRewardPayoffTable( iRewardMappingWin, out iQuantity, out rewardID );
        }
        else if ( !bUserWon && iRewardMappingLoss != -1 )
        {
            reward = GetRewardFromRewardPayoffTable( iRewardMappingLoss, out iQuantity, out rewardID );
        }
    
        // Returns null when the chosen mapping is -1 or the roll lands on Nothing.
        return GetReward( reward, iQuantity, rewardID );
    }

    /// <summary>
    /// Get the list of rewards associated with a championship the user just won
    /// </summary>
    public List<RewardData> GetRewardsForProgressionChampionshipWin()
    {
        // Returned empty when the user did not just win playoffs with a promotion or a
        // top-division championship.
        var result = new List<RewardData>();

        UserProgressionData userProgressionData = AppManager.Instance.UserData.UserProgressionData;
        if ( userProgressionData.JustWonPlayoffsAndGotPromoted ||
            userProgressionData.JustWonPlayoffsForHighestDivChampionship )
        {
            int iDivisionRank = userProgressionData.DivisionRankForMostRecentPlayoffWin;
            // Uses the rank stored for the most recent playoff win, not the user's current
            // division rank.
            return GetRewardsForProgressionChampionshipWin( iDivisionRank );
        }
        return result;
    }

    public List<RewardData> GetRewardsForProgressionChampionshipWin( int iDivisionRank )
    {
        ProgressionDivision division = AppManager.Instance.Configuration.ProgressionDivisions.getByRank( iDivisionRank );
        // ToList gives a new list, but its RewardData items are the division's own objects, so
        // changing an item changes the configured reward.
        return division.Rewards.ToList();
    }

    /// <summary>
    /// Get a reward from the specified reward payoff table at random
    /// </summary>
    /// <param name="iTable">Reward payoff table to use.</param>
    /// <param name="iQuantity">OUT a quantity of the card</param>
    public RewardType GetRewardFromRewardPayoffTable( int iTable, out int iQuantity, out string strRewardID )
    {
        // assume we selected "nothing" unless we really get something out of the payoff
        RewardType type = RewardType.Nothing;
        // These defaults are what the caller receives for a missing table, a roll that lands on
        // Nothing, or a roll that matches no bucket.
        iQuantity = 0;
        strRewardID = string.Empty;

        // An unknown mapping returns null, and the method falls through to return Nothing.
        RewardPayoffTable rewardTable = AppManager.Instance.Configuration.RewardPayoffTables.getByMapping( iTable );
        if ( rewardTable != null )
        {
            // pick one at random
            float totalChance = 0;
            totalChance += rewardTable.ChanceNothing;
            totalChance += rewardTable.ChanceLowSoftCurrency;
            totalChance += rewardTable.ChanceHighSoftCurrency;
            totalChance += rewardTable.ChanceLowHardCurrency;
            totalChance += rewardTable.ChanceHighHardCurrency;
            totalChance += rewardTable.ChanceLateRoundDraftPick;
            totalChance += rewardTable.ChanceSecondRoundDraftPick;
            totalChance += rewardTable.ChanceFirstRoundDraftPick;
            totalChance += rewardTable.ChanceNumberOneDraftPick;
            totalChance += rewardTable.ChanceEnergyDrink;
            totalChance += rewardTable.ChanceBonusGame;
            totalChance += rewardTable.ChanceIceWrap;
            totalChance += rewardTable.ChanceFranchisePlayerCoin;
            totalChance += rewardTable.ChanceMysteryBox;
            
            // Unity's float Random.Range can return the maximum itself, so val can equal
            // totalChance. No strict less-than check passes then, and the method returns Nothing;
            // with every weight at zero, val is 0 and Nothing is also returned.
            float val = UnityEngine.Random.Range( 0, totalChance );
    
            // it could be nothing
            float thisChance = rewardTable.ChanceNothing;
            // Each check compares val with a running total of weights, so a bucket owns the range
            // from the previous total up to its own. Example: Nothing 10, LowSoftCurrency 30,
            // HighSoftCurrency 10, all else 0 gives a total of 50. A roll of 25 fails 25<10 and
            // passes 25<40, so it pays LowSoftCurrencyAmount; a roll of 45 pays
            // HighSoftCurrencyAmount.
            if ( val < thisChance )
            {
                type = RewardType.Nothing;
                return type;
            }
            
            // it could be low soft currency
            thisChance += rewardTable.ChanceLowSoftCurrency;
            // A bucket with zero weight leaves the running total unchanged, and since val already
            // failed that same bound, it can never be selected.
            if ( val < thisChance )
            {
                type = RewardType.SoftCurrency;
                // Currency buckets take their quantity from the table; every item bucket below
                // pays exactly 1.
                iQuantity = rewardTable.LowSoftCurrencyAmount;
                return type;
            }
            
            // it could be high soft currency
            thisChance += rewardTable.ChanceHighSoftCurrency;
            if ( val < thisChance )
            {
                type = RewardType.SoftCurrency;
                iQuantity = rewardTable.HighSoftCurrencyAmount;
                return type;
            }
            
            // it could be low hard currency
            thisChance += rewardTable.ChanceLowHardCurrency;
            if ( val < thisChance )
            {
                type = RewardType.HardCurrency;
                iQuantity = rewardTable.LowHardCurrencyAmount;
                return type;
            }
            
            // it could be high hard currency
            thisChance += rewardTable.ChanceHighHardCurrency;
            if ( val < thisChance )
            {
                type = RewardType.HardCurrency;
                iQuantity = rewardTable.HighHardCurrencyAmount;
                return type;
            }
            
            // it could be a late round pick
            thisChance += rewardTable.ChanceLateRoundDraftPick;
            if ( val < thisChance )
            {
                type = RewardType.LateRoundDraftPick;
                iQuantity = 1;
                return type;
            }
            
            // it could be a second round pick
            thisChance += rewardTable.ChanceSecondRoundDraftPick;
            if ( val < thisChance )
            {
                type = RewardType.SecondRoundDraftPick;
                iQuantity = 1;
                return type;
            }
            
            // it could be a first round pick
            thisChance += rewardTable.ChanceFirstRoundDraftPick;
            if ( val < thisChance )
            {
                type = RewardType.FirstRoundDraftPick;
                iQuantity = 1;
                return type;
            }
            
            // it could be a number 1 draft pick
            thisChance += rewardTable.ChanceNumberOneDraftPick;
            if ( val < thisChance )
            {
                type = RewardType.Number1DraftPick;
                iQuantity = 1;
                return type;
            }
            
            // it could be an energy drink
            thisChance += rewardTable.ChanceEnergyDrink;
            if ( val < thisChance )
            {
                type = RewardType.EnergyDrink;
                iQuantity = 1;
                return type;
            }
            
            // it could be a bonus game
            thisChance += rewardTable.ChanceBonusGame;
            if ( val < thisChance )
            {
                type = RewardType.BonusGame;
                iQuantity = 1;
                return type;
            }
            
            // it could be an ice wrap
            thisChance += rewardTable.ChanceIceWrap;
            if ( val < thisChance )
            {
                type = RewardType.IceWrap;
                iQuantity = 1;
                return type;
            }

            // it could be a franchise player coin
            thisChance += rewardTable.ChanceFranchisePlayerCoin;
            if (val < thisChance)
            {
                type = RewardType.FranchisePlayerCoin;
                iQuantity = 1;
                return type;
            }
            
            // it could be a mystery box
            thisChance += rewardTable.ChanceMysteryBox;
            if ( val < thisChance )
            {
                type = RewardType.MysteryBox;
                // Only the mystery box bucket fills strRewardID; every other result leaves it
                // empty.
                strRewardID = rewardTable.MysteryBoxID;
                iQuantity = 1;
                return type;
            }
        }
    
        return type;
    }

    /// <summary>
    /// Need to stick with the original names of the DB display settings strings...
    /// </summary>
    public static string GetInternalNameForRewardType( RewardType type )
    {
        // Nothing and any unlisted type return null, so callers must handle a missing name.
        string result = null;

        switch( type )
        {
            case RewardType.Nothing:
            {
                break;
            }
            // These strings are lookup keys for the display settings, so changing the text breaks
            // matching with stored settings.
            case RewardType.SoftCurrency:
            {
                result = "Soft Currency";
                break;
            }
            case RewardType.HardCurrency:
            {
                result = "Hard Currency";
                break;
            }
            case RewardType.Number1DraftPick:
            {
                result = "Number 1 Draft Pick";
                break;
            }
            case RewardType.FirstRoundDraftPick:
            {
                result = "First Round Draft Pick";
                break;
            }
            case RewardType.SecondRoundDraftPick:
            {
                result = "Second Round Draft Pick";
                break;
            }
            case RewardType.LateRoundDraftPick:
            {
                result = "Late Round Draft Pick";
                break;
            }
            case RewardType.EnergyDrink:
            {
                result = "Energy Drink";
                break;
            }
            case RewardType.BonusGame:
            {
                result = "Bonus Game";
                break;
            }
            case RewardType.IceWrap:
            {
                result = "Ice Wrap";
                break;
            }
            case RewardType.FranchisePlayerCoin:
            {
                result = "Franchise Player Coin";
                break;
            }
            case RewardType.MysteryBox:
            {
                result = "Mystery Box";
                break;
            }
            case RewardType.Accolade:
            {
                result = "Accolade";
                break;
            }
            case RewardType.MoneyTreeEndorsement:
            {
                result = "Money Tree Endorsement";
                break;
            }
            case RewardType.MoneyTreeStadium:
            {
                result = "Money Tree Stadium";
                break;
            }
            case RewardType.CollectionEventTrophy:
            {
                result = "Collection Event Trophy";
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// Need to stick with the original names of the DB display settings strings...
    /// </summary>
    public static string GetInternalNameForRewardType( RewardData type )
    {
        // The checks are not chained with else, so if several predicates are true, the last one
        // listed decides the name. With none true, the result is null.
        string result = null;

        if ( type.IsSoftCurrency() )
        {
            result = "Soft Currency";
        }
        if ( type.IsHardCurrency() )
        {
            result = "Hard Currency";
        }
        if ( type.IsNumberOneDraftPick() )
        {
            result = "Number 1 Draft Pick";
        }
        if ( type.IsFirstRoundDraftPick() )
        {
            result = "First Round Draft Pick";
        }
        if ( type.IsSecondRoundDraftPick() )
        {
            result = "Second Round Draft Pick";
        }
        if ( type.IsLateRoundDraftPick() )
        {
            result = "Late Round Draft Pick";
        }
        if ( type.IsEnergyDrink() )
        {
            result = "Energy Drink";
        }
        if ( type.IsBonusGame() )
        {
            result = "Bonus Game";
        }
        // Ice wrap is detected by comparing ConsumableID with the literal set in
        // InternalGetReward, not through a predicate.
        if ( type.ConsumableID == "Ice Wrap" )
        {
            result = "Ice Wrap";
        }
        if ( type.IsFranchisePlayerCoin() )
        {
            result = "Franchise Player Coin";
        }
        if ( type.IsMysteryBox() )
        {
            result = "Mystery Box";
        }
        if ( type.IsAccolade() )
        {
            result = "Accolade";
        }
        if ( type.IsMoneyTreeEndorsement() )
        {
            result = "Money Tree Endorsement";
        }
        if ( type.IsMoneyTreeStadium() )
        {
            result = "Money Tree Stadium";
        }
        if ( type.IsCollectionEventTrophy() )
        {
            result = "Collection Event Trophy";
        }

        return result;
    }

    /// <summary>
    /// Need to stick with the original names of the DB display settings strings...
    /// </summary>
    public static string GetInternalCategoryNameForRewardType( RewardType type )
    {
        // Groups several types under one category: all four draft picks share "Draft Pick", and
        // the consumables share "Consumable".
        string result = null;
        
        switch( type )
        {
            case RewardType.Nothing:
            {
                break;
            }
            case RewardType.SoftCurrency:
            {
                result = "Soft Currency";
                break;
            }
            case RewardType.HardCurrency:
            {
                result = "Hard Currency";
                break;
            }
            case RewardType.Number1DraftPick:
            case RewardType.FirstRoundDraftPick:
            case RewardType.SecondRoundDraftPick:
            case RewardType.LateRoundDraftPick:
            {
                result = "Draft Pick";
                break;
            }
            case RewardType.IceWrap:
            {
                result = "Consumable";
                break;
            }
            case RewardType.EnergyDrink:
            case RewardType.BonusGame:
            case RewardType.FranchisePlayerCoin:
            {
                result = "Consumable";
                break;
            }
            case RewardType.MysteryBox:
            {
                result = "Mystery Box";
                break;
            }
            case RewardType.Accolade:
            {
                result = "Accolade";
                break;
            }
            case RewardType.MoneyTreeStadium:
            // Both money tree types share one "Money Tree" category here, while the RewardData
            // overload returns separate endorsement and stadium strings.
            case RewardType.MoneyTreeEndorsement:
            {
                result = "Money Tree";
                break;
            }
            case RewardType.CollectionEventTrophy:
            {
                result = "Collection Event Trophy";
                break;
            }
        }
        
        return result;
    }

    /// <summary>
    /// Need to stick with the original names of the DB display settings strings...
    /// </summary>
    public static string GetInternalCategoryNameForRewardType( RewardData type )
    {
        // As in the name lookup, every check runs, and the last true predicate decides the
        // category; null if none apply.
        string result = null;

        if ( type.IsSoftCurrency() )
        {
            result = "Soft Currency";
        }
        if ( type.IsHardCurrency() )
        {
            result = "Hard Currency";
        }
        if ( type.IsDraftPick() )
        {
            result = "Draft Pick";
        }
        if ( type.IsConsumableItem() )
        {
            result = "Consumable";
        }
        if (type.IsMysteryBox()) 
        {
            result = "Mystery Box";
        }
        if ( type.IsAccolade() )
        {
            result = "Accolade";
        }
        if ( type.IsMoneyTreeEndorsement() )
        {
            result = "Money Tree Endorsement";
        }
        if ( type.IsMoneyTreeStadium() )
        {
            result = "Money Tree Stadium";
        }
        if ( type.IsCollectionEventTrophy() )
        {
            result = "Collection Event Trophy";
        }
        
        return result;
    }

    /// <summary>
    /// Get the numeric quantity of a reward.
    /// </summary>
    public static int GetQuantityForRewardType( RewardData type )
    {
        // This is an else-if chain, so the first matching kind decides the quantity. Accolade,
        // money tree and trophy rewards carry no count and return 0.
        int quantity = 0;

        if ( type.IsSoftCurrency() )
        {
            quantity = type.SoftCurrency;
        }
        else if ( type.IsHardCurrency() )
        {
            quantity = type.HardCurrency;
        }
        else if ( type.IsDraftPick() )
        {
            quantity = type.DraftPickCount;
        }
        else if ( type.IsConsumableItem() )
        {
            quantity = type.ConsumableCount;
        }
        else if ( type.IsMysteryBox() )
        {
            quantity = type.MysteryBoxCount;
        }

        return quantity;
    }
}
