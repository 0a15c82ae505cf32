using System;
using System.Collections.Generic;

/// <summary>
/// Creates games and applies a finished game to the local user's stats, progression and
/// competitions.
/// </summary>
public static class GameManager
{
    /// <summary>
    /// Set when a prime event loss may be forgiven by the club's accolade; cleared once the
    /// dialog about it is shown.
    /// </summary>
    public static bool ShowLossForgiveness = false;

    /// <summary>
    /// A new game at the top of the first inning: user1's team visits and bats first, so the
    /// first turn is user1's.
    /// </summary>
    public static GameData CreateGame(MatchType matchType, UserData user1, UserData user2, string competitionID, double secondsAfterCreatedAtToAutoExpire)
    {
        GameData game = new GameData();
        game.Matchup = matchType;
        game.CompetitionID = competitionID;
        game.AutoExpirationSeconds = secondsAfterCreatedAtToAutoExpire;
        game.VisitingTeam = CreateTeam(user1);
        game.HomeTeam = CreateTeam(user2);
        game.GetValidNextTurnID();
        return game;
    }

    /// <summary>
    /// The local user with the tutorial's roster against the computer team of the user's division.
    /// </summary>
    public static GameData CreateGameTutorial(TutorialUserData tutorialUserData)
    {
        UserData localUser = AppManager.Instance.UserData;
        UserData tutorialUser = new UserData();
        tutorialUser.ID = localUser.ID;
        tutorialUser.Name = localUser.Name;
        tutorialUser.ActiveUniform = localUser.ActiveUniform;
        tutorialUser.RosterData = tutorialUserData.RosterData;
        UserData opponent = AppManager.Instance.Configuration.PlayoffRosters.getByRank(localUser.UserProgressionData.DivisionRank);
        return CreateGame(MatchType.Tutorial, tutorialUser, opponent, string.Empty, GameData.DefaultAutoExpirationSeconds);
    }

    /// <summary>
    /// The user IDs that are members of a new game of this match type: both users in a game
    /// between people, only user1 in a simulation, where the other team is played by the game.
    /// </summary>
    public static List<string> GetGameUsers(MatchType matchType, UserData user1, UserData user2)
    {
        List<string> users = new List<string>() { user1.ID };
        if (matchType == MatchType.Friend || matchType == MatchType.RandomOpponent || matchType == MatchType.Rematch)
        {
            users.Add(user2.ID);
        }
        return users;
    }

    /// <summary>
    /// Ends the game as resigned by the local user, unless somebody resigned it already. Returns
    /// whether the local user is the one who resigned.
    /// </summary>
    public static bool MarkGameAsResigned(GameData game)
    {
        if (string.IsNullOrEmpty(game.ResignedBy))
        {
            game.ResignedBy = AppManager.Instance.UserData.ID;
        }
        game.Complete = true;
        return game.ResignedBy == AppManager.Instance.UserData.ID;
    }

    public static void UpdateAllUserTeamAndPlayerStatsForLocalUser(GameData game)
    {
        throw new NotImplementedException();
    }

    public static void UpdateProgressionInfoForLocalUser(GameData game)
    {
        throw new NotImplementedException();
    }

    public static void UpdateBracketTournamentInfoForLocalUser(GameData game)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Returns whether the league record needs a server write.
    /// </summary>
    public static bool UpdateLeagueInfoAfterHomeGameCompletedByLocalUser(GameData game, bool bResigned)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Returns whether the prime event data changed and needs saving.
    /// </summary>
    public static bool UpdatePrimeEventInfoAfterGameCompleted(GameData game, bool bResigned)
    {
        throw new NotImplementedException();
    }

    public static void UpdateBonusGameInfoAfterGameCompleted(GameData game)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// The user's team as it starts a game: the batting order of the gameplan (the starting
    /// lineup in roster order without one) and the starting pitcher on the mound.
    /// </summary>
    private static TeamData CreateTeam(UserData user)
    {
        TeamData team = new TeamData();
        team.UserID = user.ID;
        team.Name = user.Name;
        team.ClubName = user.LastKnownClubName;
        team.Uniform = user.ActiveUniform;
        team.RosterData = user.RosterData;
        team.DivisionRank = user.UserProgressionData == null ? 0 : user.UserProgressionData.DivisionRank;
        team.UpgradesOwned = user.UpgradesOwned;
        team.Gameplan = user.Gameplan;

        List<string> battingOrder = new List<string>();
        if (user.Gameplan != null && user.Gameplan.BattingOrder != null && user.Gameplan.BattingOrder.Length > 0)
        {
            battingOrder.AddRange(user.Gameplan.BattingOrder);
        }
        else
        {
            for (ERosterPositionType position = ERosterPositionType.Catcher; position <= ERosterPositionType.DesignatedHitter; position++)
            {
                battingOrder.Add(user.RosterData.GetID(position));
            }
        }
        team.BattingOrder = battingOrder.ToArray();
        team.BoxScoreOrderBatters = battingOrder.ToArray();
        team.Pitcher = user.RosterData.StartingPitcher;
        team.UsedPitchers = new string[] { team.Pitcher };
        team.BoxScoreOrderPitchers = new string[] { team.Pitcher };
        return team;
    }
}
