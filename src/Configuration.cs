/*
 * Maps the configuration document's root element onto one object per section through XmlSerializer
 * attributes. Each property is filled from the element of the same name and stays null when that
 * element is absent. Callers read the sections directly; only draft picks get a lookup helper
 * here.
 */
using System;
using System.Xml.Serialization;

/// <summary>
/// The game's configuration, read from Resources/Config/Configuration by LoadConfigs: one element
/// per section.
/// </summary>
[Serializable]
[XmlType("Configuration")]
[XmlRoot("Configuration")]
public class Configuration : Serializable<Configuration>
{
    [XmlElement("MiscAppConfig")]
    public MiscAppConfig MiscAppConfig { get; set; }

    [XmlElement("ABTests")]
    public ABTests ABTests { get; set; }

    [XmlElement("DeepLinkingData")]
    public DeepLinkingData DeepLinkingData { get; set; }

    [XmlElement("ClubManagementConfig")]
    public ClubManagementConfig ClubManagementConfig { get; set; }

    /// <summary>
    /// Boot takes the greatest Rank among these divisions as a new user's entry division.
    /// </summary>
    [XmlElement("ProgressionDivisions")]
    public ProgressionDivisions ProgressionDivisions { get; set; }

    [XmlElement("RewardPayoffTables")]
    public RewardPayoffTables RewardPayoffTables { get; set; }

    [XmlElement("EndOfGameRewardPayoffMappings")]
    public EndOfGameRewardPayoffMappings EndOfGameRewardPayoffMappings { get; set; }

    [XmlElement("DraftPicks")]
    public DraftPicks DraftPicks { get; set; }

    [XmlElement("Consumables")]
    public Consumables Consumables { get; set; }

    /// <summary>
    /// The three batting boosts the pre-game offer lists, weakest first.
    /// </summary>
    [XmlArray("BattingBoosts")]
    [XmlArrayItem("BattingBoost")]
    public BattingBoost[] BattingBoosts { get; set; }

    [XmlElement("MysteryBoxes")]
    public MysteryBoxes MysteryBoxes { get; set; }

    [XmlArray("Achievements")]
    [XmlArrayItem("Achievement")]
    public AchievementConfig[] Achievements { get; set; }

    [XmlElement("MoneyTree")]
    public MoneyTree MoneyTree { get; set; }

    [XmlElement("LeagueConfigs")]
    public LeagueConfigs LeagueConfigs { get; set; }

    /// <summary>
    /// BracketTournamentData.CollectRewards finds tournaments here by ID. A missing tournament, or
    /// one without rewards, gives an empty reward array rather than an error.
    /// </summary>
    [XmlElement("BracketTournaments")]
    public BracketTournaments BracketTournaments { get; set; }

    [XmlElement("EventConfigs")]
    public EventConfigs EventConfigs { get; set; }

    [XmlElement("EventsList")]
    public EventsList EventsList { get; set; }

    [XmlElement("FlashEventConfigs")]
    public FlashEventConfigs FlashEventConfigs { get; set; }

    [XmlElement("PrimeEventConfig")]
    public PrimeEventConfig PrimeEventConfig { get; set; }

    [XmlElement("WelcomePackages")]
    public WelcomePackages WelcomePackages { get; set; }

    [XmlElement("TutorialUserData")]
    public TutorialUserData TutorialUserData { get; set; }

    /// <summary>
    /// Boot indexes Items by division rank, so the entry division's rank must also be a valid index
    /// into this array.
    /// </summary>
    [XmlElement("PlayoffRosters")]
    public PlayoffRosters PlayoffRosters { get; set; }

    /// <summary>
    /// The draft pick with the given ID ("NumberOneDraftPick", "FirstRoundDraftPick", ...); null if none.
    /// </summary>
    public DraftPick GetDraftPick(string id)
    {
        // A missing DraftPicks section gives null, just as an unknown ID does, so callers must
        // check for null in both cases.
        return DraftPicks == null ? null : DraftPicks.FindByID(id);
    }
}
