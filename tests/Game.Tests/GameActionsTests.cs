extern alias server;

using System;
using System.Collections.Generic;
using GameActions;
using GameServer;
using server::ServerStandIn;
using UnityEngine;
using Xunit;

using ECurrencyType = Zenmetor.IAP.ECurrencyType;
using GameData = Model.GameData;

/// <summary>
/// The game actions as a player's taps make them after booting, against the server stand-in.
/// </summary>
public class GameActionsTests : IDisposable
{
    readonly GameServerStandIn gameServer = GameServerStandIn.Start(0);

    public void Dispose()
    {
        gameServer.Dispose();
    }

    void Boot()
    {
        // Fails the test right here when the boot stops with an error code instead of reaching the
        // main menu.
        Assert.True(GameSetup.Boot(gameServer.Url + "/gamestatus.xml"));
    }

    /// <summary>
    /// A new device's user, booted with the team of the entry division; returns the device.
    /// </summary>
    string NewUser()
    {
        // The data folder is switched before booting, so the boot finds no saved identity on this
        // device and the game comes up as a new user.
        string device = GameSetup.NewDevice();
        Boot();
        return device;
    }

    void SetBalance(string currencyType, long amount)
    {
        // The amount is written on the server for the booted user's ID, then read back into the
        // client. That way the client's balance matches the server's before the next action checks
        // it.
        gameServer.SetCurrency(AppManager.Instance.UserData.ID, currencyType, amount);
        GameSetup.RefreshCurrencies();
    }

    [Fact]
    public void RandomGameIsCreatedForBothUsersAndLoadedByTheOpponent()
    {
        string deviceA = NewUser();
        GameSetup.GiveTeam(2);
        string userA = AppManager.Instance.UserData.ID;
        // No other user is searching yet, so A's search ends in the RandomMatchSearchFailed
        // dialog, which is tapped away. B's random game below is expected to pair with A.
        GameActions.GameActions.StartRandomGame(null);
        GameSetup.Tap("RandomMatchSearchFailed");

        NewUser();
        string userB = AppManager.Instance.UserData.ID;
        GameData created = null;
        GameActions.GameActions.StartRandomGame(game => created = game);
        GameSetup.Run(() => created != null);
        // The stored member order puts the creating user B first and the opponent A second.
        Assert.Equal(new[] { userB, userA }, gameServer.FindGame(created.ID).MemberUserIds);

        // Switching back to A's folder and booting again reloads A's data, so the game list read
        // below is A's.
        GameSetup.UseDevice(deviceA);
        Boot();
        GameData loaded = null;
        GameActions.GameActions.LoadGame(AppManager.Instance.UserData.GameList.Get(created.ID), game => loaded = game);
        GameSetup.Run(() => loaded != null);

        Assert.Equal(MatchType.RandomOpponent, loaded.Matchup);
        Assert.Equal(userA, loaded.HomeTeam.UserID);
        // B still has the entry-division team from NewUser, playoff roster 3, so the visiting side
        // bats in that roster's order. A is the home team.
        Assert.Equal(AppManager.Instance.Configuration.PlayoffRosters.Items[3].Gameplan.BattingOrder, loaded.VisitingTeam.BattingOrder);
        Assert.False(loaded.IsYourTurn());
    }

    [Fact]
    public void SavedGameAndHitResultAreReadBackAndAFailingServerEndsInTheRestartPopup()
    {
        NewUser();
        GameData game = null;
        GameActions.GameActions.StartPlayoffGame(created => game = created);
        GameSetup.Run(() => game != null);
        // A playoff game has only the user as a member; the opponent is not a server user.
        Assert.Equal(new[] { AppManager.Instance.UserData.ID }, gameServer.FindGame(game.ID).MemberUserIds);
        game.Scoreboard.Outs = 2;
        game.Scoreboard.VisitingTeamScore = 3;
        bool saved = false;
        GameActions.GameActions.SaveGame(game, () => saved = true);
        GameSetup.Run(() => saved);
        // Outs is changed locally before SaveHitResult. The load below still reads 2, which shows
        // the hit-result save does not overwrite the scoreboard stored by SaveGame.
        game.Scoreboard.Outs = 0;
        game.DataSavedWhenHitResultDetermined = true;
        game.SavedHitResult = BaseballSim.EHitResult.Single;
        saved = false;
        GameActions.GameActions.SaveHitResult(game, () => saved = true);
        GameSetup.Run(() => saved);

        GameData loaded = null;
        GameActions.GameActions.LoadGame(game.ToMetaData(), read => loaded = read);
        GameSetup.Run(() => loaded != null);
        Assert.Equal(2, loaded.Scoreboard.Outs);
        Assert.Equal(3, loaded.Scoreboard.VisitingTeamScore);
        Assert.Equal(BaseballSim.EHitResult.Single, loaded.SavedHitResult);

        gameServer.Dispose();
        saved = false;
        GameActions.GameActions.SaveGame(game, () => saved = true);
        for (int retry = 0; retry < GameActions.GameActions.RETRY_COUNT; retry++)
        {
            GameSetup.Tap("NetworkRetry");
        }
        GameSetup.Run(() => GameSetup.OpenDialog() == "NetworkRestart");
        Assert.False(saved);
    }

    [Fact]
    public void NicknameGameIsCreatedAndNudgedAndAnUnknownNicknameIsNotFound()
    {
        NewUser();
        // The first user's name is kept before the second NewUser makes another user current; the
        // second user searches for the first by that name.
        string opponentName = AppManager.Instance.UserData.Name;
        NewUser();
        // An unknown nickname ends in the NicknameNotFound dialog, and no game is created, so the
        // callback can be null.
        GameActions.GameActions.StartNicknameGame("NobodyHasThisName", null);
        GameSetup.Tap("NicknameNotFound");

        GameData game = null;
        GameActions.GameActions.StartNicknameGame(opponentName, created => game = created);
        GameSetup.Run(() => game != null);
        bool nudged = false;
        GameActions.GameActions.NudgeOpponent(game.ToMetaData(), () => nudged = true);
        GameSetup.Run(() => nudged);

        Assert.Equal(MatchType.Friend, game.Matchup);
        // The opponent found by nickname is the home team; the user who started the game is
        // visiting.
        Assert.Equal(opponentName, game.HomeTeam.Name);
        // The nudge is stored on the server game with a message naming the sender and a nudge
        // time.
        Assert.Contains(AppManager.Instance.UserData.Name, gameServer.FindGame(game.ID).NudgeMessage);
        Assert.True(gameServer.FindGame(game.ID).LastNudgeTime > 0);
    }

    [Fact]
    public void ShortSimGameFallsBackToThePlayoffRosterOfTheUsersDivision()
    {
        NewUser();
        // GiveTeam sets the division rank to 2. With no other short-sim player available, the home
        // team falls back to the computer roster for rank 2.
        GameSetup.GiveTeam(2);
        GameData game = null;

        GameActions.GameActions.StartShortSimGame(created => game = created);
        GameSetup.Run(() => game != null);

        Assert.Equal(MatchType.ShortSimulation, game.Matchup);
        Assert.Equal(AppManager.Instance.Configuration.PlayoffRosters.Items[2].ID, game.HomeTeam.UserID);
    }

    [Fact]
    public void LeagueIsJoinedOnlyWithTheFeeRefreshedAwardedLeftWithTheFeeRefundedAndLeftWithoutOnceOld()
    {
        NewUser();
        string userId = AppManager.Instance.UserData.ID;
        // One below the 500 fee: the join fails, nothing is charged and no league is added.
        SetBalance("SOFT", 499);
        bool joined = false;
        LeagueActions.JoinLeague("LEAGUE_8", ECurrencyType.SOFT, "bucket", 500, ok => joined = ok);
        // A failed join calls back with false, which leaves joined unchanged, so the wait is on
        // the request count dropping to zero instead.
        GameSetup.Run(() => GameServer.GameServerManager.Instance.ActiveRequests == 0);
        Assert.False(joined);
        Assert.Empty(AppManager.Instance.UserData.LeagueList);
        Assert.Equal(499, gameServer.FindUserById(userId).Currencies["SOFT"]);

        SetBalance("SOFT", 600);
        LeagueActions.JoinLeague("LEAGUE_8", ECurrencyType.SOFT, "bucket", 500, ok => joined = ok);
        GameSetup.Run(() => joined);
        // 600 minus the 500 fee leaves 100.
        Assert.Equal(100, gameServer.FindUserById(userId).Currencies["SOFT"]);

        // The local list is emptied so the refresh must rebuild it from the server. The 500 entry
        // fee read back shows the fee was stored with the user's league entry.
        AppManager.Instance.UserData.LeagueList.Clear();
        bool refreshed = false;
        LeagueActions.RefreshLeagues(ok => refreshed = ok);
        GameSetup.Run(() => refreshed);
        LeagueData league = AppManager.Instance.UserData.LeagueList[0];
        Assert.Equal(500, league.GetLeagueUserDataForID(null).EntryFeeAmount);

        bool awarded = false;
        // Seven hard currency are credited, and the user's league entry on the server is marked as
        // having collected its reward.
        AwardActions.AwardLeagueUser(league, new List<RewardData> { new RewardData { HardCurrency = 7 } }, () => awarded = true);
        GameSetup.Run(() => awarded);
        Assert.Equal(7, gameServer.FindUserById(userId).Currencies["HARD"]);
        Assert.Contains("RewardCollected=\"true\"", gameServer.FindLeague(league.LeagueId).Attributes["LeagueUserData_" + userId]);

        // Starts at NETWORK_ERROR so the wait below only ends on a NO_ERROR answer.
        GameServer.ResponseStatus left = GameServer.ResponseStatus.NETWORK_ERROR;
        LeagueActions.WithdrawFromLeague(league, AppManager.Instance.UserData, true, (status, data) => left = status);
        GameSetup.Run(() => left == GameServer.ResponseStatus.NO_ERROR);
        // Withdrawing with true refunds the fee: 100 + 500 = 600. The user is also removed from
        // the league on both sides.
        Assert.Equal(600, gameServer.FindUserById(userId).Currencies["SOFT"]);
        Assert.Empty(AppManager.Instance.UserData.LeagueList);
        Assert.DoesNotContain(userId, gameServer.FindLeague(league.LeagueId).MemberUserIds);

        // A league that ended over three days ago is left on the next refresh, with no refund.
        joined = false;
        LeagueActions.JoinLeague("LEAGUE_8", ECurrencyType.SOFT, "bucket", 500, ok => joined = ok);
        GameSetup.Run(() => joined);
        ServerLeague old = gameServer.FindLeague(AppManager.Instance.UserData.LeagueList[0].LeagueId);
        old.Started = true;
        old.ExpirationDateTime = DateTime.UtcNow.AddDays(-4).ToString("o");
        // Bumping UpdatedAt marks the league as changed, so the refresh picks up the new Started
        // and expiry values.
        old.UpdatedAt++;
        refreshed = false;
        LeagueActions.RefreshLeagues(ok => refreshed = ok);
        // Leaving happens in further requests after the refresh reports back, so the wait also
        // needs the request count at zero.
        GameSetup.Run(() => refreshed && GameServer.GameServerManager.Instance.ActiveRequests == 0);
        Assert.Empty(AppManager.Instance.UserData.LeagueList);
        // The new join cost 500 of the 600, and leaving the expired league refunds nothing, so
        // both server and client stay at 100.
        Assert.Equal(100, gameServer.FindUserById(userId).Currencies["SOFT"]);
        Assert.Equal(100, AppManager.Instance.UserData.SoftCurrency);
    }

    [Fact]
    public void LeaderboardListsBothUsersEntriesInOrder()
    {
        GameSetup.NewDevice();
        Boot();
        string first = AppManager.Instance.UserData.ID;
        // The first user scores 12, then a second device's user scores 9; the second user is the
        // one still booted.
        AddLeaderboardPoints(12);
        GameSetup.NewDevice();
        Boot();
        AddLeaderboardPoints(9);
        GetLeaderboardDataResponse board = null;

        LeaderboardActions.GetLeaderboardData("Runs", ELeaderboardScope.Global, ELeaderboardRecency.Weekly, false, data => board = data);
        GameSetup.Run(() => board != null);

        // Top is ordered by points, highest first, so the current user with 9 comes second and
        // Me.Position is 2.
        Assert.Equal(new[] { first, AppManager.Instance.UserData.ID }, board.Top.ConvertAll(entry => entry.UserId));
        Assert.Equal(new[] { 12L, 9L }, board.Top.ConvertAll(entry => entry.Points));
        Assert.Equal(2, board.Me.Position);
    }

    void AddLeaderboardPoints(long points)
    {
        bool added = false;
        // Counts as added only when the update answers NO_ERROR; any other status leaves added
        // false and the wait fails.
        Persistence.Leaderboard.UpdateLeaderboardData("Runs", points, status => added = status == GameServer.ResponseStatus.NO_ERROR);
        GameSetup.Run(() => added);
    }

    [Fact]
    public void MoneyTreeStadiumPaysItsGoldOnceADay()
    {
        GameSetup.NewDevice();
        Boot();
        MoneyTreeStadium stadium = AppManager.Instance.Configuration.MoneyTree.MoneyTreeStadiums.GetMoneyTreeStadiumByID("STADIUM_1");
        bool bought = false;
        MoneyTreeActions.MoneyTreeStadiumPurchase(stadium, ok => bought = ok);
        GameSetup.Run(() => bought);
        // Right after purchase there is nothing to collect yet.
        Assert.False(MoneyTreeActions.IsMoneyTreeStadiumCollectReady());
        // Backdating the last collection by a day makes the stadium ready to collect.
        AppManager.Instance.UserData.UserMoneyTreeData.UserMoneyTreeStadiumData.LastCollectTime = AppManager.Instance.CurrentDateTime().AddDays(-1);
        bool collected = false;

        MoneyTreeActions.MoneyTreeStadiumCollect(() => collected = true);
        // Collecting opens the GeneralRewardsAcquired dialog. Tap waits for it and runs one more
        // frame, after which the callback has already fired.
        GameSetup.Tap("GeneralRewardsAcquired");

        Assert.True(collected);
        // The stadium pays 5 gold: it lands in hard currency, and the running total is saved in
        // the user's money tree attribute.
        Assert.Equal(5, gameServer.FindUserById(AppManager.Instance.UserData.ID).Currencies["HARD"]);
        Assert.Contains("TotalGoldCollected=\"5\"", gameServer.FindUserById(AppManager.Instance.UserData.ID).Attributes["UserMoneyTreeData"]);
    }

    [Fact]
    public void PrimeEventOpponentsComeFromBonusPlayersThenThePlayoffRoster()
    {
        NewUser();
        GameSetup.GiveTeam(1);
        // A first user on the rank 1 team plays a short sim game; the test then expects that user
        // to turn up as a prime event opponent for the second user.
        GameActions.GameActions.StartShortSimGame(null);
        GameSetup.Run(() => GameServer.GameServerManager.Instance.ActiveRequests == 0);
        string bonusPlayer = AppManager.Instance.UserData.ID;
        NewUser();
        bool done = false;

        PrimeEventActions.GetOpponentsForPrimeEventForDivisionRank(1, ok => done = ok);
        GameSetup.Run(() => done);

        List<BracketTournamentRoundData> rounds = AppManager.Instance.UserData.PrimeEventData.Rounds;
        // The first round's opponent is that bonus player. The fourth round falls back to the rank
        // 1 computer roster, and the chosen IDs are saved to the server.
        Assert.Equal(bonusPlayer, rounds[0].OpponentId);
        Assert.Equal(AppManager.Instance.Configuration.PlayoffRosters.Items[1].ID, rounds[3].OpponentId);
        Assert.Contains(bonusPlayer, gameServer.FindUserById(AppManager.Instance.UserData.ID).Attributes["PrimeEventData"]);
    }

    [Fact]
    public void SinglePlayerTournamentIsPaidForAndItsFirstGameCreated()
    {
        NewUser();
        SetBalance("SOFT", 1000);
        BracketTournament tournament = AppManager.Instance.Configuration.BracketTournaments.GetByID("TOURNEY_ROOKIE");
        bool started = false;
        TournamentActions.StartSinglePlayerTournament(tournament, () => started = true);
        GameSetup.Run(() => started);
        BracketTournamentData bracket = AppManager.Instance.UserData.BracketTournamentData;
        // The tournament's entry fee is taken from the 1000 balance, and a round entry is set up
        // for every round.
        Assert.Equal(1000 - tournament.EntryFeeAmount, gameServer.FindUserById(AppManager.Instance.UserData.ID).Currencies["SOFT"]);
        Assert.Equal(BracketTournamentData.NumberOfRounds, bracket.Rounds.Count);

        GameData game = null;
        TournamentActions.StartBracketTournamentGame(bracket.GetRoundDataFromIndex(0), created => game = created);
        GameSetup.Run(() => game != null);
        // Saving the bracket data continues after the game callback, so the wait also covers the
        // request count reaching zero.
        GameSetup.Run(() => GameServer.GameServerManager.Instance.ActiveRequests == 0);

        Assert.Equal(game.ID, bracket.GetRoundDataFromIndex(0).GameID);
        // The round's chosen opponent is the home team, and the new game's ID is stored in that
        // round and on the server.
        Assert.Equal(bracket.GetRoundDataFromIndex(0).OpponentId, game.HomeTeam.UserID);
        Assert.Contains(game.ID, gameServer.FindUserById(AppManager.Instance.UserData.ID).Attributes["BracketTournamentData"]);
    }

    [Fact]
    public void WelcomePackIsClaimedOnceAndAnUnknownCodeIsNotFound()
    {
        GameSetup.NewDevice();
        Boot();
        string code = new List<string>(gameServer.WelcomePackCodes)[0];
        string message = null;
        WelcomePackInfo pack = null;
        // An unknown code answers with a message, and info is left unused.
        WelcomePackActions.GetWelcomePackRewards("NOSUCHCODE", (ok, text, info) => message = text);
        GameSetup.Run(() => message != null);
        Assert.Equal("Code not found", message);

        WelcomePackActions.GetWelcomePackRewards(code, (ok, text, info) => pack = info);
        GameSetup.Run(() => pack != null);
        bool claimed = false;
        // Claiming credits the pack's 50 hard currency and marks the code as claimed, so asking
        // for it again returns the already-claimed message.
        WelcomePackActions.ClaimWelcomePackRewards(code, pack, ok => claimed = ok);
        GameSetup.Run(() => claimed);
        message = null;
        WelcomePackActions.GetWelcomePackRewards(code, (ok, text, info) => message = text);
        GameSetup.Run(() => message != null);

        Assert.Equal(50, gameServer.FindUserById(AppManager.Instance.UserData.ID).Currencies["HARD"]);
        Assert.Equal("Welcome pack code already Claimed", message);
    }
}
