/*
 * Runs GameManager's post-game bookkeeping directly on local data, with no server involved: stats,
 * division progression and playoffs, bracket tournament rounds, league records and prime event
 * streaks. The constructor loads the shipped data and installs a local user who plays with the
 * rank 3 computer roster's team at division rank 3. Finished builds a completed game of a given
 * type against a playoff roster, with 7 hits for the user, 4 for the opponent, and the chosen
 * score. Each test passes such games to one GameManager update and checks the fields it changed.
 * Several tests pass the same game twice to show it is only counted once.
 */
using System.Collections.Generic;
using Xunit;

using GameData = Model.GameData;

/// <summary>
/// A finished game applied to the local user's stats, progression and competitions.
/// </summary>
public class GameManagerTests
{
    /// <summary>
    /// Each test gets a fresh instance, so this user and its stats start empty in every test.
    /// </summary>
    readonly UserData user;

    public GameManagerTests()
    {
        GameSetup.StartWithData();
        UserData team = AppManager.Instance.Configuration.PlayoffRosters.Items[3];
        user = new UserData();
        user.ID = "LOCAL_USER";
        user.Name = "Local";
        // Borrowing roster 3's roster and gameplan gives the user real players, such as the
        // starting pitcher whose stats the first test reads.
        user.RosterData = team.RosterData;
        user.Gameplan = team.Gameplan;
        user.UserProgressionData.DivisionRank = 3;
        // The GameManager updates work on AppManager.Instance.UserData, so it must be this object
        // for the assertions on user to see the changes.
        AppManager.Instance.UserData = user;
    }

    /// <summary>
    /// The local user (visiting) against the computer team of that rank, over with that score.
    /// </summary>
    static GameData Finished(MatchType matchType, int opponentRank, int userScore, int opponentScore, string competitionID = "")
    {
        UserData opponent = AppManager.Instance.Configuration.PlayoffRosters.Items[opponentRank];
        GameData game = GameManager.CreateGame(matchType, AppManager.Instance.UserData, opponent, competitionID, GameData.DefaultAutoExpirationSeconds);
        // Every game gets its own ID, because tournament and prime event rounds are matched to a
        // game by the ID set with SetGameIDForCurrentRound.
        game.ID = System.Guid.NewGuid().ToString("N");
        game.VisitingTeam.TeamStats.Add(EStats.Hits, 7);
        game.HomeTeam.TeamStats.Add(EStats.Hits, 4);
        game.Scoreboard.VisitingTeamScore = userScore;
        game.Scoreboard.HomeTeamScore = opponentScore;
        game.Complete = true;
        // End-of-game player stats are computed here, before any update reads them.
        game.UpdateEndOfGamePlayerStatsForGivenGame();
        return game;
    }

    static List<UserDataForTournament> Opponents(int rank)
    {
        UserData data = AppManager.Instance.Configuration.PlayoffRosters.Items[rank];
        List<UserDataForTournament> opponents = new List<UserDataForTournament>();
        // Four identical entries from one roster give every round the same opponent.
        for (int i = 0; i < 4; i++)
        {
            opponents.Add(new UserDataForTournament(data.ID, data.Name, data.RosterData, data.UpgradesOwned, data.ActiveUniformID, data.Gameplan, data.UserProgressionData, data.LastKnownClubName));
        }
        return opponents;
    }

    [Fact]
    public void WonAndLostGamesAreCountedOnceIntoStatsAndDivisionWins()
    {
        GameData won = Finished(MatchType.Friend, 3, 5, 2);
        GameManager.UpdateAllUserTeamAndPlayerStatsForLocalUser(won);
        // The second call on the same game changes nothing; the PostGameUpdate flag asserted below
        // is set on the visiting team.
        GameManager.UpdateAllUserTeamAndPlayerStatsForLocalUser(won);
        GameManager.UpdateProgressionInfoForLocalUser(won);
        GameData lost = Finished(MatchType.Friend, 3, 1, 6);
        GameManager.UpdateAllUserTeamAndPlayerStatsForLocalUser(lost);
        GameManager.UpdateProgressionInfoForLocalUser(lost);

        Assert.True(won.VisitingTeam.PostGameUpdate);
        Assert.Equal(1, user.UserStatData.OverallWins);
        Assert.Equal(1, user.UserStatData.OverallLosses);
        Assert.Equal(2, user.ForTeamStats.Get(EStats.GamesPlayed));
        Assert.Equal(1, user.ForTeamStats.Get(EStats.Wins));
        // Hits add up over both games: 7 + 7 = 14 for the user and 4 + 4 = 8 against.
        Assert.Equal(14, user.ForTeamStats.Get(EStats.Hits));
        Assert.Equal(1, user.AgainstTeamStats.Get(EStats.Wins));
        Assert.Equal(8, user.AgainstTeamStats.Get(EStats.Hits));
        Assert.Equal(2, user.PlayerStats.Get(user.RosterData.StartingPitcher).Get(EStats.GamesPlayed));
        // Only the won game adds a division win, and the change marks the progression data as
        // needing a save.
        Assert.Equal(1, user.UserProgressionData.DivisionWins);
        Assert.True(user.UserProgressionData.IsDirty());
    }

    [Fact]
    public void DivisionWinsReachThePlayoffsAndAPlayoffSeriesWinPromotesOneDivision()
    {
        UserProgressionData upd = user.UserProgressionData;
        // With 3 wins already, this win puts the user in the playoffs.
        upd.DivisionWins = 3;
        GameManager.UpdateProgressionInfoForLocalUser(Finished(MatchType.Friend, 3, 4, 0));
        Assert.True(upd.CurrentlyInPlayoffs && upd.JustMadePlayoffs);

        // Single-A playoffs are one game; a regular win no longer counts there.
        GameManager.UpdateProgressionInfoForLocalUser(Finished(MatchType.Friend, 3, 4, 0));
        Assert.Equal(4, upd.DivisionWins);
        // A playoff win at rank 3 promotes to rank 2, records 3 as the rank of the playoff win,
        // and resets the division wins.
        GameManager.UpdateProgressionInfoForLocalUser(Finished(MatchType.PlayoffSimulation, 3, 4, 0));
        Assert.True(upd.JustWonPlayoffsAndGotPromoted);
        Assert.Equal(2, upd.DivisionRank);
        Assert.Equal(3, upd.DivisionRankForMostRecentPlayoffWin);
        Assert.False(upd.CurrentlyInPlayoffs);
        Assert.Equal(0, upd.DivisionWins);

        // In the top division the series is the championship: no rank above 0.
        upd.DivisionRank = 0;
        upd.CurrentlyInPlayoffs = true;
        // With two playoff wins already recorded, this one win takes the series; the rank stays at
        // 0.
        upd.PlayoffWins = 2;
        GameManager.UpdateProgressionInfoForLocalUser(Finished(MatchType.PlayoffSimulation, 0, 1, 0));
        Assert.True(upd.JustWonPlayoffsForHighestDivChampionship);
        Assert.Equal(0, upd.DivisionRank);

        upd.CurrentlyInPlayoffs = true;
        // With two losses recorded, one more loss ends the series and clears both the playoff
        // state and the championship flag.
        upd.PlayoffLosses = 2;
        GameManager.UpdateProgressionInfoForLocalUser(Finished(MatchType.PlayoffSimulation, 0, 0, 1));
        Assert.True(upd.JustLostPlayoffs);
        Assert.False(upd.CurrentlyInPlayoffs || upd.JustWonPlayoffsForHighestDivChampionship);
    }

    [Fact]
    public void ATournamentRoundWonMovesTheBracketOnAndALossEndsIt()
    {
        user.InitBracketTournamentData("TOURNEY_ROOKIE", Opponents(3));
        BracketTournamentData data = user.BracketTournamentData;
        GameData won = Finished(MatchType.TournamentSimulation, 3, 6, 3);
        data.SetGameIDForCurrentRound(won.ID);
        GameManager.UpdateBracketTournamentInfoForLocalUser(won);
        // The second call on the same game changes nothing: one win, round index 1, and the score
        // 6 to 3 kept for round 0.
        GameManager.UpdateBracketTournamentInfoForLocalUser(won);

        Assert.Equal(1, data.RoundIndex);
        Assert.False(data.Complete);
        Assert.Equal(1, data.Rounds[0].Wins);
        Assert.Equal(6, data.Rounds[0].FinalScoreUserMostRecentGame);
        Assert.Equal(3, data.Rounds[0].FinalScoreOpponentMostRecentGame);
        Assert.Equal(EBracketTournamentStatus.NeedGameCreated, BracketTournamentStatus.GetBracketTournamentStatus());

        GameData lost = Finished(MatchType.TournamentSimulation, 3, 2, 3);
        data.SetGameIDForCurrentRound(lost.ID);
        // A loss in round 1 ends the tournament where it stands; the round index stays at 1.
        GameManager.UpdateBracketTournamentInfoForLocalUser(lost);
        Assert.Equal(1, data.RoundIndex);
        Assert.True(data.Complete);
        Assert.Equal(1, data.Rounds[1].Losses);
        Assert.Equal(EBracketTournamentStatus.NotInTournament, BracketTournamentStatus.GetBracketTournamentStatus());

        // Setting the index to 3 makes the next win the last one: the index moves to
        // NumberOfRounds and the reward becomes ready to collect.
        data.RoundIndex = 3;
        data.Complete = false;
        GameData final = Finished(MatchType.TournamentSimulation, 3, 1, 0);
        data.SetGameIDForCurrentRound(final.ID);
        GameManager.UpdateBracketTournamentInfoForLocalUser(final);
        Assert.Equal(BracketTournamentData.NumberOfRounds, data.RoundIndex);
        Assert.True(data.Complete);
        Assert.Equal(EBracketTournamentStatus.ReadyToCollectReward, BracketTournamentStatus.GetBracketTournamentStatus());
    }

    [Fact]
    public void AResignedLeagueGameIsALossInTheUsersLeagueRecordThoughTheUserLed()
    {
        LeagueData league = new LeagueData();
        league.LeagueId = "LEAGUE_A";
        league.LeagueUserDataDictionary[user.ID] = new LeagueUserData();
        user.LeagueList.Add(league);
        GameData game = Finished(MatchType.LeagueSimulation, 3, 3, 1, "LEAGUE_A");
        // The user leads 3 to 1, but a resigned game counts as a loss in the league record.
        Assert.True(GameManager.MarkGameAsResigned(game));
        System.DateTime before = AppManager.Instance.CurrentDateTime();

        Assert.True(GameManager.UpdateLeagueInfoAfterHomeGameCompletedByLocalUser(game, true));
        Assert.True(league.GetLeagueUserDataForID(null).LastUpdateTime >= before);
        Assert.Equal(0, league.GetLeagueUserDataForID(null).Wins);
        Assert.Equal(1, league.GetLeagueUserDataForID(null).Losses);
        // A competition ID that matches none of the user's leagues is not applied, and the update
        // returns false.
        Assert.False(GameManager.UpdateLeagueInfoAfterHomeGameCompletedByLocalUser(Finished(MatchType.LeagueSimulation, 3, 3, 1, "OTHER"), true));
    }

    [Fact]
    public void PrimeEventWinsScoreTheStreakAndAResignedLossIsForgivenOnceByTheClubAccolade()
    {
        ClubData club = new ClubData();
        club.ID = "CLUB";
        // One club accolade for EVENT_2 forgives a single streak loss.
        club.ClubAccolades.Items.Add(new ClubAccolade { EventID = "EVENT_2", Type = ClubAccolades.ForgiveType, Value = 1 });
        user.userClubData.club = club;
        user.InitUserPrimeEventRoundsData(Opponents(3));
        UserPrimeEventData data = user.PrimeEventData;
        // ShowLossForgiveness is static, so it is cleared first; that way the later assertions
        // only see what these games set.
        GameManager.ShowLossForgiveness = false;

        foreach (int opponentScore in new[] { 0, 0 })
        {
            GameData won = Finished(MatchType.PrimeEventSimulation, 3, 2, opponentScore, "EVENT_2");
            data.SetGameIDForCurrentRound(won.ID);
            Assert.True(GameManager.UpdatePrimeEventInfoAfterGameCompleted(won, false));
            // A game already counted returns false the second time and adds nothing; the two wins
            // together score 30.
            Assert.False(GameManager.UpdatePrimeEventInfoAfterGameCompleted(won, false));
        }
        Assert.Equal(30, data.Score);
        Assert.Equal(2, data.OverallWinStreakIndex);

        GameData resigned = Finished(MatchType.PrimeEventSimulation, 3, 2, 2, "EVENT_2");
        data.SetGameIDForCurrentRound(resigned.ID);
        GameManager.MarkGameAsResigned(resigned);
        // The resigned tie counts as a loss in round 2. The accolade's one forgive is spent to
        // keep the streak at 2, and ShowLossForgiveness is set.
        Assert.True(GameManager.UpdatePrimeEventInfoAfterGameCompleted(resigned, true));
        Assert.True(GameManager.ShowLossForgiveness);
        Assert.Equal(2, data.OverallWinStreakIndex);
        Assert.Equal(0, user.ActiveClubEventData.NumberOfRemainingStreakLossForgives);
        Assert.Equal(1, data.Rounds[2].Losses);

        GameManager.ShowLossForgiveness = false;
        GameData lost = Finished(MatchType.PrimeEventSimulation, 3, 0, 1, "EVENT_2");
        data.SetGameIDForCurrentRound(lost.ID);
        // With no forgives left, this loss resets the streak to 0 and leaves the score at 30;
        // after four games the round index is 4.
        Assert.True(GameManager.UpdatePrimeEventInfoAfterGameCompleted(lost, false));
        Assert.False(GameManager.ShowLossForgiveness);
        Assert.Equal(0, data.OverallWinStreakIndex);
        Assert.Equal(30, data.Score);
        Assert.Equal(4, data.RoundIndex);
    }
}
