using System;
using System.Xml.Serialization;

/// <summary>
/// The single-player bracket tournaments.
/// </summary>
[Serializable]
[XmlType("BracketTournaments")]
public class BracketTournaments
{
    [XmlElement("BracketTournament")]
    public BracketTournament[] Items { get; set; }

    /// <summary>
    /// The tournament with the given ID; null if none.
    /// </summary>
    public BracketTournament GetByID(string id)
    {
        return Items == null ? null : Array.Find(Items, tournament => tournament.ID == id);
    }
}

/// <summary>
/// A bracket tournament: the division its opponents come from, its entry fee, the cost of
/// replaying a lost game in each round, the payoff tables (by mapping) of each round's games and
/// the rewards for winning it.
/// </summary>
[Serializable]
[XmlType("BracketTournament")]
public class BracketTournament
{
    [XmlAttribute("ID")]
    public string ID { get; set; }

    [XmlAttribute("Name")]
    public string Name { get; set; }

    [XmlAttribute("DivisionRankIDOpponents")]
    public int DivisionRankIDOpponents { get; set; }

    [XmlAttribute("EntryFeeCurrencyType")]
    public ECurrencyType EntryFeeCurrencyType { get; set; }

    [XmlAttribute("EntryFeeAmount")]
    public int EntryFeeAmount { get; set; }

    [XmlAttribute("ReplayCostCurrencyType")]
    public ECurrencyType ReplayCostCurrencyType { get; set; }

    /// <summary>
    /// The cost of replaying a lost game, by round index; the last one serves later rounds.
    /// </summary>
    [XmlElement("ReplayCost")]
    public int[] ReplayCosts { get; set; }

    [XmlAttribute("EndOfGameRewardPayoffMappingFirstRoundWin")]
    public int EndOfGameRewardPayoffMappingFirstRoundWin { get; set; }

    [XmlAttribute("EndOfGameRewardPayoffMappingFirstRoundLoss")]
    public int EndOfGameRewardPayoffMappingFirstRoundLoss { get; set; }

    [XmlAttribute("EndOfGameRewardPayoffMappingSecondRoundWin")]
    public int EndOfGameRewardPayoffMappingSecondRoundWin { get; set; }

    [XmlAttribute("EndOfGameRewardPayoffMappingSecondRoundLoss")]
    public int EndOfGameRewardPayoffMappingSecondRoundLoss { get; set; }

    [XmlAttribute("EndOfGameRewardPayoffMappingSemiFinalWin")]
    public int EndOfGameRewardPayoffMappingSemiFinalWin { get; set; }

    [XmlAttribute("EndOfGameRewardPayoffMappingSemiFinalLoss")]
    public int EndOfGameRewardPayoffMappingSemiFinalLoss { get; set; }

    [XmlAttribute("EndOfGameRewardPayoffMappingFinalsWin")]
    public int EndOfGameRewardPayoffMappingFinalsWin { get; set; }

    [XmlAttribute("EndOfGameRewardPayoffMappingFinalsLoss")]
    public int EndOfGameRewardPayoffMappingFinalsLoss { get; set; }

    [XmlElement("RewardData")]
    public RewardData[] Rewards { get; set; }

    /// <summary>
    /// The cost of replaying the lost game of the given round, and the currency it is paid in.
    /// </summary>
    public ECurrencyType GetReplayCostAndWhetherItsHardCurrency(int roundIndex, out int cost)
    {
        cost = 0;
        if (ReplayCosts != null && ReplayCosts.Length > 0)
        {
            cost = ReplayCosts[Math.Max(0, Math.Min(roundIndex, ReplayCosts.Length - 1))];
        }
        return ReplayCostCurrencyType;
    }
}
