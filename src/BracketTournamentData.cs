using System;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Where the user stands in a single-player bracket tournament: one round per opponent (round 1,
/// round 2, semi-finals, finals). RoundIndex is the round being played; it reaches
/// NumberOfRounds when the finals are won. Complete is set when the tournament is over.
/// </summary>
[Serializable]
[XmlType("BracketTournamentData")]
public class BracketTournamentData
{
    public const int NumberOfRounds = 4;

    [XmlAttribute("BracketTournamentId")]
    public string BracketTournamentId { get; set; }

    [XmlAttribute("RoundIndex")]
    public int RoundIndex { get; set; }

    [XmlAttribute("Complete")]
    public bool Complete { get; set; }

    [XmlAttribute("RewardCollected")]
    public bool RewardCollected { get; set; }

    /// <summary>
    /// The user closed the results of the finished tournament in the tournaments menu.
    /// </summary>
    [XmlAttribute("PostTourneyMenuDismissed")]
    public bool PostTourneyMenuDismissed { get; set; }

    [XmlElement("Round")]
    public List<BracketTournamentRoundData> Rounds { get; set; } = new List<BracketTournamentRoundData>();

    /// <summary>
    /// Null for an index with no round.
    /// </summary>
    public BracketTournamentRoundData GetRoundDataFromIndex(int index)
    {
        return index >= 0 && index < Rounds.Count ? Rounds[index] : null;
    }

    public void SetGameIDForCurrentRound(string gameID)
    {
        BracketTournamentRoundData round = GetRoundDataFromIndex(RoundIndex);
        if (round != null)
        {
            round.GameID = gameID;
        }
    }

    /// <summary>
    /// Gives the user the tournament's rewards and saves them with this data, marked collected;
    /// the callback then gets the rewards.
    /// </summary>
    public void CollectRewards(Action<RewardData[]> callback)
    {
        BracketTournament tournament = AppManager.Instance.Configuration.BracketTournaments.GetByID(BracketTournamentId);
        RewardData[] rewards = tournament == null || tournament.Rewards == null ? new RewardData[0] : tournament.Rewards;
        RewardCollected = true;
        GameActions.AwardActions.AwardRewardsWithSave(new List<RewardData>(rewards), () =>
        {
            if (callback != null)
            {
                callback(rewards);
            }
        }, new List<string>() { "BracketTournamentData" });
    }
}

/// <summary>
/// One round of a bracket tournament (or of a prime event): the opponent's team, the game
/// played against it ("-1" before one is created) and the results.
/// </summary>
[Serializable]
[XmlType("BracketTournamentRoundData")]
public class BracketTournamentRoundData
{
    public const string NoGameID = "-1";

    [XmlAttribute("OpponentId")]
    public string OpponentId { get; set; }

    [XmlAttribute("OpponentName")]
    public string OpponentName { get; set; }

    [XmlAttribute("OpponentClubName")]
    public string OpponentClubName { get; set; }

    [XmlAttribute("GameID")]
    public string GameID { get; set; } = NoGameID;

    [XmlAttribute("Wins")]
    public int Wins { get; set; }

    [XmlAttribute("Losses")]
    public int Losses { get; set; }

    [XmlAttribute("FinalScoreUserMostRecentGame")]
    public int FinalScoreUserMostRecentGame { get; set; }

    [XmlAttribute("FinalScoreOpponentMostRecentGame")]
    public int FinalScoreOpponentMostRecentGame { get; set; }

    [XmlElement("RosterData")]
    public RosterData RosterData { get; set; }

    [XmlElement("OpponentUpgradesOwned")]
    public UpgradesOwned OpponentUpgradesOwned { get; set; }

    [XmlElement("OpponentGameplan")]
    public Gameplan OpponentGameplan { get; set; }

    [XmlElement("OpponentUniform")]
    public UniformData OpponentUniform { get; set; }

    [XmlElement("OpponentUserProgressionData")]
    public UserProgressionData OpponentUserProgressionData { get; set; }

    /// <summary>
    /// One round per opponent, in order, none of them played yet.
    /// </summary>
    public static List<BracketTournamentRoundData> ForOpponents(List<UserDataForTournament> opponents)
    {
        List<BracketTournamentRoundData> rounds = new List<BracketTournamentRoundData>();
        foreach (UserDataForTournament opponent in opponents)
        {
            BracketTournamentRoundData round = new BracketTournamentRoundData();
            round.OpponentId = opponent.ID;
            round.OpponentName = opponent.Name;
            round.OpponentClubName = opponent.LastKnownClubName;
            round.RosterData = opponent.RosterData;
            round.OpponentUpgradesOwned = opponent.UpgradesOwned;
            round.OpponentGameplan = opponent.Gameplan;
            round.OpponentUniform = UserData.FindKnownUniform(opponent.ActiveUniformID);
            round.OpponentUserProgressionData = opponent.UserProgressionData;
            rounds.Add(round);
        }
        return rounds;
    }
}

/// <summary>
/// The parts of an opponent's user data that a tournament or prime event keeps.
/// </summary>
public class UserDataForTournament
{
    public string ID { get; private set; }
    public string Name { get; private set; }
    public RosterData RosterData { get; private set; }
    public UpgradesOwned UpgradesOwned { get; private set; }
    public string ActiveUniformID { get; private set; }
    public Gameplan Gameplan { get; private set; }
    public UserProgressionData UserProgressionData { get; private set; }
    public string LastKnownClubName { get; private set; }

    public UserDataForTournament(string id, string name, RosterData rosterData, UpgradesOwned upgradesOwned, string activeUniformID,
        Gameplan gameplan, UserProgressionData userProgressionData, string lastKnownClubName)
    {
        ID = id;
        Name = name;
        RosterData = rosterData;
        UpgradesOwned = upgradesOwned;
        ActiveUniformID = activeUniformID;
        Gameplan = gameplan;
        UserProgressionData = userProgressionData;
        LastKnownClubName = lastKnownClubName;
    }
}

public enum EBracketTournamentStatus
{
    NotInTournament,
    NeedGameCreated,
    GameInProgress,
    ReadyToCollectReward
}

public static class BracketTournamentStatus
{
    /// <summary>
    /// The local user's status: won and not yet collected, playing a round (with or without its
    /// game created), or not in a tournament (none joined, or the last one is over).
    /// </summary>
    public static EBracketTournamentStatus GetBracketTournamentStatus()
    {
        BracketTournamentData data = AppManager.Instance.UserData == null ? null : AppManager.Instance.UserData.BracketTournamentData;
        if (data == null || data.BracketTournamentId == null)
        {
            return EBracketTournamentStatus.NotInTournament;
        }
        if (data.RoundIndex >= BracketTournamentData.NumberOfRounds)
        {
            return data.RewardCollected ? EBracketTournamentStatus.NotInTournament : EBracketTournamentStatus.ReadyToCollectReward;
        }
        BracketTournamentRoundData round = data.GetRoundDataFromIndex(data.RoundIndex);
        if (data.Complete || round == null)
        {
            return EBracketTournamentStatus.NotInTournament;
        }
        return string.IsNullOrEmpty(round.GameID) || round.GameID == BracketTournamentRoundData.NoGameID
            ? EBracketTournamentStatus.NeedGameCreated
            : EBracketTournamentStatus.GameInProgress;
    }
}
