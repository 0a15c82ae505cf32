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
    /// Ends the game as resigned by the local user, unless somebody resigned it already; the other
    /// side is left ahead by runs, as the end of a game finds its winner. Returns whether the local
    /// user is the one who resigned.
    /// </summary>
    public static bool MarkGameAsResigned(GameData game)
    {
        if (string.IsNullOrEmpty(game.ResignedBy))
        {
            game.ResignedBy = AppManager.Instance.UserData.ID;
            ScoreboardData board = game.Scoreboard;
            if (game.IsCurrentUserVisitingTeam())
            {
                board.HomeTeamScore = Math.Max(board.HomeTeamScore, board.VisitingTeamScore + 1);
            }
            else
            {
                board.VisitingTeamScore = Math.Max(board.VisitingTeamScore, board.HomeTeamScore + 1);
            }
        }
        game.Complete = true;
        return game.ResignedBy == AppManager.Instance.UserData.ID;
    }

    /// <summary>
    /// Adds the finished game (already counted into its teams' stats) to the local user's record:
    /// a win or a loss, the user's team's stats, the opponent's stats against it and the user's
    /// players' stats. The user's team is then marked as updated, so a game is counted only once.
    /// </summary>
    public static void UpdateAllUserTeamAndPlayerStatsForLocalUser(GameData game)
    {
        UserData user = AppManager.Instance.UserData;
        TeamData team = game.UserTeam;
        if (team.UserID != user.ID || team.PostGameUpdate)
        {
            return;
        }
        if (game.DidCurrentUserWon())
        {
            user.UserStatData.OverallWins++;
        }
        else
        {
            user.UserStatData.OverallLosses++;
        }
        AddStats(user.ForTeamStats, team.TeamStats);
        AddStats(user.AgainstTeamStats, game.OpponentTeam.TeamStats);
        foreach (Stats player in team.PlayerStats.Items)
        {
            foreach (EStats stat in Enum.GetValues(typeof(EStats)))
            {
                user.PlayerStats.Add(player.ID, stat, player.Get(stat));
            }
        }
        team.PostGameUpdate = true;
    }

    /// <summary>
    /// Counts the game in the user's division ladder; the Just... flags tell what this game
    /// changed. Outside the playoffs, a win counts as a division win when the opponent's team is
    /// of the user's division rank or a greater one (the comparison of the prize popup), and the
    /// division's WinsToReachPlayoffs wins put the user in the playoffs. There, playoff games make
    /// a best-of series: WinsToCompletePlayoffs wins promote the user one division up (rank 0, the
    /// top, wins the championship instead), as many losses end the playoffs; either way the
    /// division wins start again from 0. Other games do not count during the playoffs.
    /// </summary>
    public static void UpdateProgressionInfoForLocalUser(GameData game)
    {
        UserProgressionData upd = AppManager.Instance.UserData.UserProgressionData;
        ProgressionDivisions divisions = AppManager.Instance.Configuration.ProgressionDivisions;
        ProgressionDivision division = divisions.getByRank(upd.DivisionRank);
        upd.JustMadePlayoffs = false;
        upd.JustLostPlayoffs = false;
        upd.JustWonPlayoffsAndGotPromoted = false;
        upd.JustWonPlayoffsForHighestDivChampionship = false;
        if (division == null || game.IsTutorial || game.Matchup == MatchType.Tutorial)
        {
            return;
        }

        bool bWon = game.DidCurrentUserWon();
        if (upd.CurrentlyInPlayoffs)
        {
            if (game.Matchup != MatchType.PlayoffSimulation)
            {
                return;
            }
            if (bWon)
            {
                upd.PlayoffWins++;
            }
            else
            {
                upd.PlayoffLosses++;
            }
            if (upd.PlayoffWins >= division.WinsToCompletePlayoffs)
            {
                upd.DivisionRankForMostRecentPlayoffWin = upd.DivisionRank;
                if (divisions.getByRank(upd.DivisionRank - 1) != null)
                {
                    upd.DivisionRank--;
                    upd.JustWonPlayoffsAndGotPromoted = true;
                }
                else
                {
                    upd.JustWonPlayoffsForHighestDivChampionship = true;
                }
            }
            else if (upd.PlayoffLosses >= division.WinsToCompletePlayoffs)
            {
                upd.JustLostPlayoffs = true;
            }
            else
            {
                return;
            }
            upd.CurrentlyInPlayoffs = false;
            upd.PlayoffWins = 0;
            upd.PlayoffLosses = 0;
            upd.DivisionWins = 0;
        }
        else if (bWon && upd.DivisionRank <= game.OpponentTeam.DivisionRank)
        {
            upd.DivisionWins++;
            if (upd.DivisionWins >= division.WinsToReachPlayoffs)
            {
                upd.CurrentlyInPlayoffs = true;
                upd.JustMadePlayoffs = true;
                upd.PlayoffWins = 0;
                upd.PlayoffLosses = 0;
            }
        }
    }

    /// <summary>
    /// Records the game in the round of the bracket tournament it was played for (the current
    /// round, by game ID): a win moves RoundIndex on to the next round, and past the finals
    /// (RoundIndex NumberOfRounds) completes the tournament; a loss keeps RoundIndex on the lost
    /// round and completes the tournament, until a replay takes the loss back.
    /// </summary>
    public static void UpdateBracketTournamentInfoForLocalUser(GameData game)
    {
        BracketTournamentData data = AppManager.Instance.UserData.BracketTournamentData;
        BracketTournamentRoundData round = data == null ? null : data.GetRoundDataFromIndex(data.RoundIndex);
        if (round == null || data.Complete || round.GameID != game.ID)
        {
            return;
        }
        bool bWon = RecordRound(round, game);
        if (bWon)
        {
            data.RoundIndex++;
        }
        data.Complete = !bWon || data.RoundIndex >= BracketTournamentData.NumberOfRounds;
    }

    /// <summary>
    /// Counts the game in the local user's record of the game's league, a win or a loss (a
    /// resignation is the resigner's loss), and stamps the update. Returns whether the league
    /// record needs a server write: false when the user is not in the league.
    /// </summary>
    public static bool UpdateLeagueInfoAfterHomeGameCompletedByLocalUser(GameData game, bool bResigned)
    {
        LeagueData league = AppManager.Instance.UserData.LeagueList.Get(game.CompetitionID);
        LeagueUserData leagueUserData = league == null ? null : league.GetLeagueUserDataForID(null);
        if (leagueUserData == null)
        {
            return false;
        }
        if (game.DidCurrentUserWon())
        {
            leagueUserData.Wins++;
        }
        else
        {
            leagueUserData.Losses++;
        }
        leagueUserData.LastUpdateTime = AppManager.Instance.CurrentDateTime();
        return true;
    }

    /// <summary>
    /// Records the game in the prime event round it was played for (the current round, by game
    /// ID) and moves on to the next opponent. A win lengthens the winning streak and scores the
    /// points of the new streak length; a loss ends the streak, unless the running club event is
    /// this prime event and the user still has a streak loss forgive (from the club's forgive
    /// accolade): that one is used up, the streak stays and ShowLossForgiveness is set. A
    /// resignation is a loss like any other. Returns whether the prime event data changed and
    /// needs saving.
    /// </summary>
    public static bool UpdatePrimeEventInfoAfterGameCompleted(GameData game, bool bResigned)
    {
        UserPrimeEventData data = AppManager.Instance.UserData.PrimeEventData;
        BracketTournamentRoundData round = data == null || data.RoundIndex < 0 || data.RoundIndex >= data.Rounds.Count ? null : data.Rounds[data.RoundIndex];
        if (round == null || round.GameID != game.ID)
        {
            return false;
        }
        data.RoundIndex++;
        if (RecordRound(round, game))
        {
            data.OverallWinStreakIndex++;
            data.Score += AppManager.Instance.Configuration.PrimeEventConfig.GetScoreForPrimeEventWinningStreakLen(data.OverallWinStreakIndex);
            return true;
        }
        UserClubEventData clubEventData = AppManager.Instance.UserData.ActiveClubEventData;
        EventDefinition clubEvent = AppManager.Instance.Configuration.EventsList.GetActiveEvent();
        if (data.OverallWinStreakIndex > 0 && clubEventData.ActiveGameIsForClubEvent(game, clubEvent) && clubEvent.GetEventID() == game.CompetitionID)
        {
            clubEventData.UpdateEventID(clubEvent.GetEventID());
            if (clubEventData.NumberOfRemainingStreakLossForgives > 0)
            {
                clubEventData.NumberOfRemainingStreakLossForgives--;
                ShowLossForgiveness = true;
                return true;
            }
        }
        data.OverallWinStreakIndex = 0;
        return true;
    }

    /// <summary>
    /// A finished bonus game (a full or short simulation) scores the user as a bonus-game player
    /// of the user's division on the server, where match making finds opponents.
    /// </summary>
    public static void UpdateBonusGameInfoAfterGameCompleted(GameData game)
    {
        if (game.Matchup == MatchType.Simulation || game.Matchup == MatchType.ShortSimulation)
        {
            Persistence.MatchMaking.UpdateBonusGameScore(AppManager.Instance.UserData.UserProgressionData.DivisionRank, null);
        }
    }



    private static void AddStats(Stats total, Stats added)
    {
        foreach (EStats stat in Enum.GetValues(typeof(EStats)))
        {
            total.Add(stat, added.Get(stat));
        }
    }

    /// <summary>
    /// Counts the game as a win or a loss of the round, with its final score; true for a win.
    /// </summary>
    private static bool RecordRound(BracketTournamentRoundData round, GameData game)
    {
        bool bVisiting = game.IsCurrentUserVisitingTeam();
        bool bWon = game.DidCurrentUserWon();
        if (bWon)
        {
            round.Wins++;
        }
        else
        {
            round.Losses++;
        }
        round.FinalScoreUserMostRecentGame = bVisiting ? game.Scoreboard.VisitingTeamScore : game.Scoreboard.HomeTeamScore;
        round.FinalScoreOpponentMostRecentGame = bVisiting ? game.Scoreboard.HomeTeamScore : game.Scoreboard.VisitingTeamScore;
        return bWon;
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
        team.RosterData = RosterData.FromXML(user.RosterData.ToXML());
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
