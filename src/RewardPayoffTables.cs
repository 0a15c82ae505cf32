using System;
using System.Xml.Serialization;

/// <summary>
/// The reward payoff tables, found by their mapping number.
/// </summary>
[Serializable]
[XmlType("RewardPayoffTables")]
public class RewardPayoffTables
{
    [XmlElement("RewardPayoffTable")]
    public RewardPayoffTable[] Items { get; set; }

    /// <summary>
    /// The table with the given mapping; null if none.
    /// </summary>
    public RewardPayoffTable getByMapping(int mapping)
    {
        return Items == null ? null : Array.Find(Items, table => table.Mapping == mapping);
    }
}

/// <summary>
/// One payoff table: a weight for each kind of reward (RewardsManager draws one in proportion to
/// the weights) and the currency amounts and mystery box it pays.
/// </summary>
[Serializable]
[XmlType("RewardPayoffTable")]
public class RewardPayoffTable
{
    [XmlAttribute("Mapping")]
    public int Mapping { get; set; }

    [XmlAttribute("ChanceNothing")]
    public float ChanceNothing { get; set; }

    [XmlAttribute("ChanceLowSoftCurrency")]
    public float ChanceLowSoftCurrency { get; set; }

    [XmlAttribute("ChanceHighSoftCurrency")]
    public float ChanceHighSoftCurrency { get; set; }

    [XmlAttribute("ChanceLowHardCurrency")]
    public float ChanceLowHardCurrency { get; set; }

    [XmlAttribute("ChanceHighHardCurrency")]
    public float ChanceHighHardCurrency { get; set; }

    [XmlAttribute("ChanceLateRoundDraftPick")]
    public float ChanceLateRoundDraftPick { get; set; }

    [XmlAttribute("ChanceSecondRoundDraftPick")]
    public float ChanceSecondRoundDraftPick { get; set; }

    [XmlAttribute("ChanceFirstRoundDraftPick")]
    public float ChanceFirstRoundDraftPick { get; set; }

    [XmlAttribute("ChanceNumberOneDraftPick")]
    public float ChanceNumberOneDraftPick { get; set; }

    [XmlAttribute("ChanceEnergyDrink")]
    public float ChanceEnergyDrink { get; set; }

    [XmlAttribute("ChanceBonusGame")]
    public float ChanceBonusGame { get; set; }

    [XmlAttribute("ChanceIceWrap")]
    public float ChanceIceWrap { get; set; }

    [XmlAttribute("ChanceFranchisePlayerCoin")]
    public float ChanceFranchisePlayerCoin { get; set; }

    [XmlAttribute("ChanceMysteryBox")]
    public float ChanceMysteryBox { get; set; }

    [XmlAttribute("LowSoftCurrencyAmount")]
    public int LowSoftCurrencyAmount { get; set; }

    [XmlAttribute("HighSoftCurrencyAmount")]
    public int HighSoftCurrencyAmount { get; set; }

    [XmlAttribute("LowHardCurrencyAmount")]
    public int LowHardCurrencyAmount { get; set; }

    [XmlAttribute("HighHardCurrencyAmount")]
    public int HighHardCurrencyAmount { get; set; }

    [XmlAttribute("MysteryBoxID")]
    public string MysteryBoxID { get; set; }
}
