using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

using Persistence;

/// <summary>
/// A user: the local player or an opponent. On the server each part (RosterData, UserStatData,
/// MiscUserData ...) is one user attribute named like the property and holding the part's XML.
/// Leagues, games and club come from their own server calls and are not attributes.
/// </summary>
[Serializable]
[XmlType("UserData")]
public class UserData : Serializable<UserData>, IUserData
{
    /// <summary>
    /// Every uniform seen on a user so far, by ID, so that an opponent known only by its
    /// ActiveUniformID (a tournament opponent) still shows its colours.
    /// </summary>
    private static readonly Dictionary<string, UniformData> knownUniforms = new Dictionary<string, UniformData>();

    [XmlAttribute("ID")]
    public string ID { get; set; }

    [XmlAttribute("Name")]
    public string Name { get; set; }

    [XmlAttribute("LastKnownClubName")]
    public string LastKnownClubName { get; set; }

    [XmlAttribute("SoftCurrency")]
    public long SoftCurrency { get; set; }

    [XmlAttribute("HardCurrency")]
    public long HardCurrency { get; set; }

    [XmlAttribute("FlaggedAsCheater")]
    public bool FlaggedAsCheater { get; set; }

    [XmlAttribute("IAPAmountSpentInCents")]
    public int IAPAmountSpentInCents { get; set; }

    /// <summary>
    /// How many purchases the user has made with real money.
    /// </summary>
    [XmlAttribute("HasMonetizedCount")]
    public int HasMonetizedCount { get; set; }

    /// <summary>
    /// The ID of the uniform the team wears; an opponent read from the server has only this.
    /// </summary>
    [XmlAttribute("ActiveUniformID")]
    public string ActiveUniformID { get; set; }

    private UniformData _ActiveUniform = new UniformData();
    /// <summary>
    /// The uniform of ActiveUniformID: the one set, else one seen on another user.
    /// </summary>
    [XmlElement("ActiveUniform")]
    public UniformData ActiveUniform
    {
        get
        {
            if ((_ActiveUniform == null || _ActiveUniform.ID != ActiveUniformID) && ActiveUniformID != null)
            {
                _ActiveUniform = FindKnownUniform(ActiveUniformID) ?? _ActiveUniform;
            }
            return _ActiveUniform;
        }
        set
        {
            _ActiveUniform = value;
            if (value != null && !string.IsNullOrEmpty(value.ID))
            {
                ActiveUniformID = value.ID;
                knownUniforms[value.ID] = value;
            }
        }
    }

    [XmlElement("RosterData")]
    public RosterData RosterData { get; set; }

    [XmlElement("UpgradesOwned")]
    public UpgradesOwned UpgradesOwned { get; set; }

    [XmlElement("Gameplan")]
    public Gameplan Gameplan { get; set; }

    [XmlElement("UserProgressionData")]
    public UserProgressionData UserProgressionData { get; set; } = new UserProgressionData();

    [XmlElement("UserStatData")]
    public UserStatData UserStatData { get; set; } = new UserStatData();

    [XmlElement("MiscUserData")]
    public MiscUserData MiscUserData { get; set; } = new MiscUserData();

    [XmlElement("PlayerStats")]
    public DictionaryOfStats PlayerStats { get; set; } = new DictionaryOfStats();

    [XmlElement("ForTeamStats")]
    public Stats ForTeamStats { get; set; } = new Stats();

    [XmlElement("AgainstTeamStats")]
    public Stats AgainstTeamStats { get; set; } = new Stats();

    [XmlElement("InactivePlayers")]
    public InactivePlayerList InactivePlayers { get; set; } = new InactivePlayerList();

    [XmlElement("ConsumablesOwned")]
    public ConsumablesOwned ConsumablesOwned { get; set; } = new ConsumablesOwned();

    [XmlElement("DraftPicksOwned")]
    public DraftPicksOwned DraftPicksOwned { get; set; } = new DraftPicksOwned();

    [XmlElement("MysteryBoxesOwned")]
    public MysteryBoxesOwned MysteryBoxesOwned { get; set; } = new MysteryBoxesOwned();

    [XmlElement("UserAchievementData")]
    public UserAchievementData UserAchievementData { get; set; } = new UserAchievementData();

    [XmlElement("UserMoneyTreeData")]
    public UserMoneyTreeData UserMoneyTreeData { get; set; } = new UserMoneyTreeData();

    [XmlElement("UserDailyChallengeData")]
    public UserDailyChallengeData UserDailyChallengeData { get; set; } = new UserDailyChallengeData();

    [XmlElement("UserTieredSpendingData")]
    public UserTieredSpendingData UserTieredSpendingData { get; set; } = new UserTieredSpendingData();

    [XmlElement("UserABTestGroups")]
    public UserABTestGroups UserABTestGroups { get; set; } = new UserABTestGroups();

    [XmlElement("UserCollectionEventData")]
    public UserCollectionEventData UserCollectionEventData { get; set; } = new UserCollectionEventData();

    [XmlElement("ActiveClubEventData")]
    public UserClubEventData ActiveClubEventData { get; set; } = new UserClubEventData();

    [XmlElement("BracketTournamentData")]
    public BracketTournamentData BracketTournamentData { get; set; } = new BracketTournamentData();

    [XmlElement("PrimeEventData")]
    public UserPrimeEventData PrimeEventData { get; set; } = new UserPrimeEventData();

    [XmlIgnore]
    public LeagueList LeagueList { get; set; } = new LeagueList();

    [XmlIgnore]
    public GameList GameList { get; set; } = new GameList();

    [XmlIgnore]
    public UserClubData userClubData { get; set; } = new UserClubData();

    /// <summary>
    /// The uniform with the given ID among those seen on users so far; null if none.
    /// </summary>
    public static UniformData FindKnownUniform(string uniformID)
    {
        UniformData uniform = null;
        if (uniformID != null)
        {
            knownUniforms.TryGetValue(uniformID, out uniform);
        }
        return uniform;
    }

    public bool IsEnoughCurrency(ECurrencyType currencyType, long amount)
    {
        return (currencyType == ECurrencyType.HARD ? HardCurrency : SoftCurrency) >= amount;
    }

    /// <summary>
    /// The division rank the user's competitions (tournaments, leagues) are measured against.
    /// </summary>
    public int GetEffectiveProgressionDivisionForCompetitions()
    {
        return UserProgressionData == null ? 0 : UserProgressionData.DivisionRank;
    }

    /// <summary>
    /// A user read from the server is valid when it has an ID and every named part; plain text
    /// values (a club name, a uniform ID) may be missing.
    /// </summary>
    public bool IsValid(List<string> attributeNames)
    {
        if (string.IsNullOrEmpty(ID))
        {
            return false;
        }
        foreach (string name in attributeNames)
        {
            PropertyInfo property = GetAttributeProperty(name);
            if (property != null && property.PropertyType != typeof(string) && property.GetValue(this) == null)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Puts a newly acquired player into the first empty roster slot of the player's kind
    /// (batter or pitcher) and takes the player off the inactive list; rosterPosition is that
    /// slot, or Inactive when the roster has no room.
    /// </summary>
    public void AddNewlyAcquiredPlayerToTeam(string playerID, out ERosterPositionType rosterPosition)
    {
        rosterPosition = ERosterPositionType.Inactive;
        if (RosterData == null)
        {
            RosterData = new RosterData();
        }

        PlayerData player = AppManager.Instance.PlayerDataList == null ? null : AppManager.Instance.PlayerDataList.getByID(playerID);
        bool bPitcher = player != null && !player.IsBatter();
        ERosterPositionType first = bPitcher ? ERosterPositionType.StartingPitcher : ERosterPositionType.Catcher;
        ERosterPositionType last = bPitcher ? ERosterPositionType.ReliefPitcher2 : ERosterPositionType.SSBenchSlot3;
        for (ERosterPositionType position = first; position <= last; position++)
        {
            if (string.IsNullOrEmpty(RosterData.GetID(position)))
            {
                RosterData.SetID(position, playerID);
                InactivePlayers.PlayerIds.Remove(playerID);
                rosterPosition = position;
                return;
            }
        }
    }

    /// <summary>
    /// A new tournament at its first round.
    /// </summary>
    public void InitBracketTournamentData(string bracketTournamentID, List<UserDataForTournament> opponents)
    {
        BracketTournamentData = new BracketTournamentData();
        BracketTournamentData.BracketTournamentId = bracketTournamentID;
        BracketTournamentData.Rounds = BracketTournamentRoundData.ForOpponents(opponents);
    }

    public void InitUserPrimeEventRoundsData(List<UserDataForTournament> opponents)
    {
        if (PrimeEventData == null)
        {
            PrimeEventData = new UserPrimeEventData();
        }
        PrimeEventData.InitRounds(opponents);
    }

    /// <summary>
    /// A user past the tutorial with no game going is pointed at finding an opponent.
    /// </summary>
    public bool DoesUserNeedMatchMeHelp()
    {
        return UserStatData.HasTriedTutorial && !GameList.Items.Exists(game => !game.Complete);
    }

    public bool DoesUserNeedBonusGameHelp()
    {
        return ConsumablesOwned.HowManyOwned("Bonus Game") > 0;
    }

    public bool DoesUserNeedDraftPickHelp()
    {
        return DraftPicksOwned.Items.Exists(item => item.Count > 0);
    }

    public bool DoesUserNeedMysteryBoxHelp()
    {
        return MysteryBoxesOwned.Items.Count > 0;
    }

    public bool DoesUserNeedFranchisePlayerHelp()
    {
        return ConsumablesOwned.HowManyOwned("Franchise Player Coin") > 0;
    }

    /// <summary>
    /// Until the user picks a nickname, the one made up at sign-up stays.
    /// </summary>
    public bool DoesUserNeedChangeNameHelp()
    {
        return !MiscUserData.HasChangedName;
    }

    public bool DoesUserNeedCollectAchievementsHelp()
    {
        return UserAchievementData.HasRewardToCollect();
    }

    /// <summary>
    /// A user who owns no upgrade at all yet is pointed at the store.
    /// </summary>
    public bool DoesUserNeedUpgradesHelp()
    {
        return UserStatData.HasTriedTutorial && (UpgradesOwned == null ||
            UpgradesOwned.Offense + UpgradesOwned.Infield + UpgradesOwned.Outfield + UpgradesOwned.Pitching == 0);
    }

    /// <summary>
    /// Trades take the spare (inactive) players a user owns.
    /// </summary>
    public bool DoesUserNeedTradeHasRequiredPlayersHelp()
    {
        return InactivePlayers.PlayerIds.Count > 0;
    }

    /// <summary>
    /// Saves the named parts together with the parts the user data keeps track of itself (the
    /// progression, when it changed). A null list saves only the tracked parts.
    /// </summary>
    public void SaveManagedUserData(List<string> attributeNames, Action callback)
    {
        List<string> names = attributeNames == null ? new List<string>() : new List<string>(attributeNames);
        if (UserProgressionData != null && UserProgressionData.IsDirty() && !names.Contains("UserProgressionData"))
        {
            names.Add("UserProgressionData");
        }
        GameActions.StoreActions.SaveAttributes(names, callback);
    }

    public GameServer.User ToServer()
    {
        GameServer.User user = new GameServer.User();
        user.UserId = ID;
        user.Nickname = Name;
        user.FlaggedAsCheater = FlaggedAsCheater;
        return user;
    }

    public void FromServer(GameServer.User user)
    {
        ID = user.UserId;
        Name = user.Nickname;
        FlaggedAsCheater = user.FlaggedAsCheater;
    }

    /// <summary>
    /// Each named part as its XML (plain values as text); names that are not parts or are empty
    /// are left out.
    /// </summary>
    public Dictionary<string, string> ToAttributes(List<string> attributeNames)
    {
        Dictionary<string, string> attributes = new Dictionary<string, string>();
        foreach (string name in attributeNames)
        {
            PropertyInfo property = GetAttributeProperty(name);
            object value = property == null ? null : property.GetValue(this);
            if (value != null)
            {
                attributes[name] = ValueToString(value);
                if (value is UserProgressionData)
                {
                    ((UserProgressionData)value).MarkClean();
                }
            }
        }
        return attributes;
    }

    /// <summary>
    /// Reads back the parts that ToAttributes wrote; false if one of them does not parse.
    /// Attributes that are not parts of the user data are skipped.
    /// </summary>
    public bool FromAttributes(Dictionary<string, string> userAttributes)
    {
        bool ok = true;
        foreach (KeyValuePair<string, string> attribute in userAttributes)
        {
            PropertyInfo property = GetAttributeProperty(attribute.Key);
            if (property == null || attribute.Value == null)
            {
                continue;
            }
            try
            {
                object value = StringToValue(property.PropertyType, attribute.Value);
                property.SetValue(this, value);
                if (value is UserProgressionData)
                {
                    ((UserProgressionData)value).MarkClean();
                }
            }
            catch (Exception e) when (e is InvalidOperationException || e is FormatException || e is OverflowException)
            {
                ok = false;
            }
        }
        return ok;
    }

    public void SetCurrency(string currencyType, long currencyAmount)
    {
        ECurrencyType type;
        if (Enum.TryParse(currencyType, true, out type))
        {
            if (type == ECurrencyType.HARD)
            {
                HardCurrency = currencyAmount;
            }
            else
            {
                SoftCurrency = currencyAmount;
            }
        }
    }

    public void AddCurrency(string currencyType, long currencyAmount)
    {
        ECurrencyType type;
        if (Enum.TryParse(currencyType, true, out type))
        {
            SetCurrency(currencyType, (type == ECurrencyType.HARD ? HardCurrency : SoftCurrency) + currencyAmount);
        }
    }

    /// <summary>
    /// The public settable property that an attribute of this name is kept in; null if none.
    /// </summary>
    private static PropertyInfo GetAttributeProperty(string name)
    {
        PropertyInfo property = typeof(UserData).GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
        if (property == null || !property.CanWrite || property.IsDefined(typeof(XmlIgnoreAttribute), true))
        {
            return null;
        }
        return property;
    }

    private static string ValueToString(object value)
    {
        Type type = value.GetType();
        if (type == typeof(string) || type.IsPrimitive)
        {
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        StringBuilder text = new StringBuilder();
        using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
        {
            XmlSerializerNamespaces noNamespaces = new XmlSerializerNamespaces();
            noNamespaces.Add(string.Empty, string.Empty);
            new XmlSerializer(type).Serialize(writer, value, noNamespaces);
        }
        return text.ToString();
    }

    private static object StringToValue(Type type, string text)
    {
        if (type == typeof(string))
        {
            return text;
        }
        if (type.IsPrimitive)
        {
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
        using (StringReader reader = new StringReader(text))
        {
            return new XmlSerializer(type).Deserialize(reader);
        }
    }
}
