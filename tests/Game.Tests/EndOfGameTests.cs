/*
 * Plays whole games from Boot through PlayTurnTests, usually jumping to the ninth with a set
 * score, then reads what the end of the game saved on the GameServerStandIn and showed in the
 * menus. Helpers open games three ways (the tournament flow, a nickname game, or a game from the
 * booted user's list), and Playing waits until gameplay has loaded. Tests with two users switch
 * devices with GameSetup.UseDevice and boot again, so that AppManager.Instance holds the user
 * whose side is played. GameplayManager's private reward field is read by reflection at the
 * rewards state. OnServer parses the server's attributes into a fresh UserData for the asserts.
 */
extern alias server;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using server::ServerStandIn;
using UnityEngine;
using Xunit;

using GameData = Model.GameData;

/// <summary>
/// Games played from Boot with taps to their last out, decided before the user's last half inning
/// or in it: what the end of the game leaves on the server and in the menus, the restart of a lost
/// tournament game and a rematch.
/// </summary>
public class EndOfGameTests : IDisposable
{
    readonly GameServerStandIn gameServer = GameServerStandIn.Start(0);

    public void Dispose()
    {
        gameServer.Dispose();
    }

    /// <summary>
    /// Taps a button on the open dialog, then steps a frame so the tap takes effect before the next
    /// check.
    /// </summary>
    static void TapOpenDialog(string button)
    {
        PlayTurnTests.FindButton(UnityEngine.Object.FindObjectOfType<ShellDialog>(), button).Click();
        PlayerLoop.Frame();
    }

    /// <summary>
    /// The user's data as the server holds it.
    /// </summary>
    UserData OnServer(string userId)
    {
        // A fresh UserData filled only from the server's attributes, so it shows what was saved
        // rather than what the client holds; the parse must succeed.
        UserData user = new UserData();
        Assert.True(user.FromAttributes(gameServer.FindUserById(userId).Attributes));
        return user;
    }

    static bool Playing(Func<GameData, bool> condition)
    {
        // False while gameplay is absent or still loading, so the condition only ever sees a
        // loaded active game.
        return GameplayManager.Instance != null && !GameplayManager.Instance.IsLoading() && condition(GameplayManager.Instance.activeGame);
    }

    /// <summary>
    /// The opened game jumps to the top of the 9th with the score given.
    /// </summary>
    static GameData InTheNinth(int visitingScore, int homeScore)
    {
        GameData game = GameplayManager.Instance.activeGame;
        // Only the inning and the scores change; the rest of the scoreboard stays as it was
        // opened.
        game.Scoreboard.Inning = 9;
        game.Scoreboard.VisitingTeamScore = visitingScore;
        game.Scoreboard.HomeTeamScore = homeScore;
        return game;
    }

    void SetBalance(string currencyType, long amount)
    {
        // Sets the booted user's balance on the server, then refreshes the client so it matches.
        gameServer.SetCurrency(AppManager.Instance.UserData.ID, currencyType, amount);
        GameSetup.RefreshCurrencies();
    }

    string NewUser()
    {
        GameSetup.NewDevice();
        Assert.True(GameSetup.Boot(gameServer.Url + "/gamestatus.xml"));
        return AppManager.Instance.UserData.ID;
    }

    /// <summary>
    /// A new user joins the rookie tournament (700 soft currency left) and opens its first game
    /// from the Tournaments tab.
    /// </summary>
    string OpenTournamentGame(Action afterBoot = null)
    {
        GameSetup.NewDevice();
        PlayTurnTests.OpenTournamentGame(gameServer, true, afterBoot);
        return AppManager.Instance.UserData.ID;
    }

    /// <summary>
    /// A new game against the user of that nickname, opened.
    /// </summary>
    static GameData OpenNicknameGame(string opponentName)
    {
        GameData created = null;
        // The game is created on the server first, and it is opened from the main menu once the
        // callback hands it over.
        GameActions.GameActions.StartNicknameGame(opponentName, game => created = game);
        GameSetup.Run(() => created != null);
        Loading.LoadGameplay(created, Loading.LoadFrom.MAINMENU);
        GameSetup.Run(() => Playing(game => true));
        return created;
    }

    /// <summary>
    /// The booted user's game of that ID, opened from the user's game list.
    /// </summary>
    static void OpenFromTheGameList(string gameId)
    {
        // Loads the listed game of that ID, and the callback opens its gameplay.
        GameActions.GameActions.LoadGame(AppManager.Instance.UserData.GameList.Get(gameId), game => Loading.LoadGameplay(game, Loading.LoadFrom.MAINMENU));
        GameSetup.Run(() => Playing(game => true));
    }

    static void TakeTheWinsAndHitsChallenges()
    {
        // Added to the local user before the game, so that the wins and hits challenges have
        // entries to progress.
        AppManager.Instance.UserData.UserDailyChallengeData.Items.AddRange(new[]
        {
            new UserDailyChallengeEventData { ID = "DC_WINS" }, new UserDailyChallengeEventData { ID = "DC_HITS" }
        });
    }

    /// <summary>
    /// Plays with every pitch swung at, saying yes to a rematch.
    /// </summary>
    static void Play(Func<bool> done, Action<int> onState = null)
    {
        // Every pitch is swung at, and YesButton is passed as the button to tap.
        PlayTurnTests.Play(done, pitch => true, onState, "YesButton");
    }

    [Fact]
    public void AWonTournamentGameLeavesTheRecordTheRoundThePrizeTheChallengesAndAnAchievementOnTheServerAndInTheMenus()
    {
        // The challenges are added after the boot and before the game opens.
        string userId = OpenTournamentGame(TakeTheWinsAndHitsChallenges);
        GameData game = InTheNinth(30, 0);
        // The reward field is private in GameplayManager, so reflection reads it at the rewards
        // state.
        FieldInfo rewardField = typeof(GameplayManager).GetField("reward", BindingFlags.NonPublic | BindingFlags.Instance);
        RewardData reward = null;
        string prize = null;
        RewardPayoffTable[] tables = AppManager.Instance.Configuration.RewardPayoffTables.Items;
        // The table mapped as 7 is replaced by one with ChanceIceWrap = 1 and its other fields
        // left at their defaults, and the prize popup must then name one Ice Wrap.
        tables[Array.FindIndex(tables, table => table.Mapping == 7)] = new RewardPayoffTable { Mapping = 7, ChanceIceWrap = 1 };

        Play(() => Application.loadedLevelName == "Shell", state =>
        {
            if (state == GameplayManager.STATE_SHOW_REWARDS_AND_PROGRESSION_STATUS)
            {
                reward = (RewardData)rewardField.GetValue(GameplayManager.Instance);
                prize = PlayTurnTests.NewestPopup().GetComponent<UILabel>().text;
            }
        });
        Assert.True(GameSetup.RunUntilMenuUp());
        // Waits for the end-of-game saves to finish before reading the server.
        GameSetup.Run(() => GameServer.GameServerManager.Instance.ActiveRequests == 0);

        UserData saved = OnServer(userId);
        Assert.Equal(1, saved.UserStatData.OverallWins);
        Assert.Equal(0, saved.UserStatData.OverallLosses);
        Assert.Equal(1, saved.ForTeamStats.Get(EStats.Wins));
        Assert.Equal(1, saved.AgainstTeamStats.Get(EStats.Losses));
        Assert.Equal(1, saved.UserProgressionData.DivisionWins);
        Assert.Equal(1, saved.BracketTournamentData.RoundIndex);
        Assert.False(saved.BracketTournamentData.Complete);
        Assert.Equal(1, saved.UserDailyChallengeData.GetChallengeByID("DC_WINS").Progress);
        // Hits progress is capped at 10: 12 hits would save 10, and 4 hits would save 4.
        Assert.Equal(Math.Min(10, game.Scoreboard.VisitingTeamHits), saved.UserDailyChallengeData.GetChallengeByID("DC_HITS").Progress);
        Assert.Equal(new[] { "FIRST_WIN" }, saved.UserAchievementData.Items.Where(item => item.Complete).Select(item => item.ID));
        // 700 soft currency was left after joining, and the reward is added if one was drawn. HARD
        // may be absent on the server, where GetValueOrDefault reads it as 0.
        Assert.Equal(700 + (reward == null ? 0 : reward.SoftCurrency), gameServer.FindUserById(userId).Currencies["SOFT"]);
        Assert.Equal(reward == null ? 0 : reward.HardCurrency, gameServer.FindUserById(userId).Currencies.GetValueOrDefault("HARD"));
        Assert.Equal("True", gameServer.FindGame(game.ID).Attributes["Complete"]);
        Assert.Equal("LikeIt", PlayerPrefs.GetString("RateGameAnswer"));
        Assert.Equal("1", UnityEngine.Object.FindObjectOfType<CommonFooter>().WinsNumberLabelProxy.text);
        Assert.Equal("0", UnityEngine.Object.FindObjectOfType<CommonFooter>().LossesNumberLabelProxy.text);
        Assert.Contains("1 Ice Wrap", prize);

        // Won to the end, the tournament's prizes are collected from its standings; the free agent
        // is named.
        AppManager.Instance.UserData.BracketTournamentData.RoundIndex = BracketTournamentData.NumberOfRounds;
        PlayTurnTests.FindButton(UnityEngine.Object.FindObjectOfType<CommonFooter>(), "CompetePressedButton").Click();
        PlayTurnTests.FindButton(UnityEngine.Object.FindObjectOfType<CompeteHeader>(), "TournamentsPressedButton").Click();
        PlayTurnTests.FindButton(UnityEngine.Object.FindObjectOfType<CompeteTournamentsMenu>().StandingsItem, "CollectButton").Click();
        GameSetup.Run(() => GameSetup.OpenDialog() == "GeneralRewardsAcquired");
        PlayerData agent = AppManager.Instance.PlayerDataList.getByID("31");
        // The dialog lists the free agent's full name, then 20 hard currency and a mystery box,
        // one per line.
        Assert.Equal(agent.Firstname + " " + agent.Lastname + "\n20 Hard Currency\n1 Mystery Box", UnityEngine.Object.FindObjectOfType<ShellDialog>().GetComponent<UILabel>().text);
    }

    [Fact]
    public void ALostTournamentGameIsRestartedForCurrencyOnlyWithEnough()
    {
        string userId = OpenTournamentGame();
        GameData game = InTheNinth(0, 30);
        // Losing 30 to 0 ends in the restart offer.
        Play(() => GameSetup.OpenDialog() == "DoYouWantToRestartATournamentGame");
        GameSetup.Run(() => GameServer.GameServerManager.Instance.ActiveRequests == 0);
        Assert.Equal(1, OnServer(userId).UserStatData.OverallLosses);
        Assert.Equal(1, OnServer(userId).BracketTournamentData.Rounds[0].Losses);

        TapOpenDialog("RestartButton");
        // With no hard currency the restart is refused, and closing that dialog goes back to the
        // restart offer; meanwhile the server's bracket counts as complete.
        GameSetup.Tap("NotEnoughCurrency");
        Assert.Equal("DoYouWantToRestartATournamentGame", GameSetup.OpenDialog());
        Assert.True(OnServer(userId).BracketTournamentData.Complete);

        // With 5 hard currency the restart goes ahead; the 3 left afterwards means it cost 2.
        SetBalance("HARD", 5);
        TapOpenDialog("RestartButton");
        // Waits for a game with a new ID, the restarted one.
        GameSetup.Run(() => Playing(playing => playing.ID != game.ID));
        GameSetup.Run(() => GameServer.GameServerManager.Instance.ActiveRequests == 0);

        GameData restarted = GameplayManager.Instance.activeGame;
        BracketTournamentData saved = OnServer(userId).BracketTournamentData;
        Assert.Equal(3, gameServer.FindUserById(userId).Currencies["HARD"]);
        Assert.False(saved.Complete);
        // The restart clears round 0's loss and points the round at the new game, which has the
        // same home opponent.
        Assert.Equal(0, saved.Rounds[0].Losses);
        Assert.Equal(restarted.ID, saved.Rounds[0].GameID);
        Assert.Equal(game.HomeTeam.UserID, restarted.HomeTeam.UserID);
        Assert.Equal(MatchType.TournamentSimulation, restarted.Matchup);
        Assert.True(restarted.IsYourTurn());
    }

    [Fact]
    public void ALeagueGameEndedAfterARebootCountsInTheUsersLeagueRecord()
    {
        // The opponent is created first, so the second NewUser leaves the user under test booted.
        string opponentId = NewUser();
        string userId = NewUser();
        SetBalance("SOFT", 500);
        bool joined = false;
        // Joins for the 500 just set.
        GameActions.LeagueActions.JoinLeague("LEAGUE_8", Zenmetor.IAP.ECurrencyType.SOFT, "bucket", 500, ok => joined = ok);
        GameSetup.Run(() => joined);
        LeagueData league = AppManager.Instance.UserData.LeagueList[0];
        GameData created = null;
        GameActions.LeagueActions.CreateLeagueGameWithOpponentIDForGivenLeagueID(opponentId, league.LeagueId, "Rival", league.ExpirationDateTime, game => created = game);
        GameSetup.Run(() => created != null);

        // Boots again on the same device before the game is opened, so the league game is found
        // through the game list.
        Assert.True(GameSetup.Boot(gameServer.Url + "/gamestatus.xml"));
        OpenFromTheGameList(created.ID);
        InTheNinth(30, 0);
        Play(() => Application.loadedLevelName == "Shell");
        GameSetup.Run(() => GameServer.GameServerManager.Instance.ActiveRequests == 0);

        // The server stores the user's league record under LeagueUserData_ followed by the user
        // ID.
        Assert.Contains("Wins=\"1\"", gameServer.FindLeague(league.LeagueId).Attributes["LeagueUserData_" + userId]);
    }

    [Fact]
    public void AUserResignsFromTheExitButtonAndTheOpponentOpensTheGameToYouWonAndTheResignationPrize()
    {
        // NewDevice returns the device, so the test can switch back to the opponent later.
        string opponentDevice = GameSetup.NewDevice();
        Assert.True(GameSetup.Boot(gameServer.Url + "/gamestatus.xml"));
        string opponentName = AppManager.Instance.UserData.Name;
        string userId = NewUser();
        GameData created = OpenNicknameGame(opponentName);
        // The user resigns at once, and the server records who resigned.
        PlayTurnTests.ResignFromTheExitButton();
        Assert.Equal(userId, gameServer.FindGame(created.ID).Attributes["ResignedBy"]);

        GameSetup.UseDevice(opponentDevice);
        Assert.True(GameSetup.Boot(gameServer.Url + "/gamestatus.xml"));
        // The table is changed after the boot and before the game opens. With nothing and low hard
        // currency at zero chance, the prize must be the low soft amount of 77.
        RewardPayoffTable resignationTable = AppManager.Instance.Configuration.RewardPayoffTables.getByMapping(5);
        resignationTable.ChanceNothing = 0;
        resignationTable.ChanceLowHardCurrency = 0;
        resignationTable.LowSoftCurrencyAmount = 77;
        OpenFromTheGameList(created.ID);
        // The newest popup is read on opening, before any play.
        string endOfGame = PlayTurnTests.NewestPopup().GetComponent<UILabel>().text;
        RewardData reward = null;
        // Play stops as soon as the reward is read at the rewards state.
        Play(() => reward != null, state =>
        {
            if (state == GameplayManager.STATE_SHOW_REWARDS_AND_PROGRESSION_STATUS)
            {
                reward = (RewardData)typeof(GameplayManager).GetField("reward", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(GameplayManager.Instance);
            }
        });

        Assert.StartsWith("You Won!", endOfGame);
        Assert.Equal(77, reward.SoftCurrency);
        Assert.Contains("77 Soft Currency", PlayTurnTests.NewestPopup().GetComponent<UILabel>().text);
        Assert.Equal(1, AppManager.Instance.UserData.UserStatData.OverallWins);
    }

    [Fact]
    public void AGameWonInTheHomeUsersLastHalfCountsItsHitsAndTheWinOnceAndEndsInARematch()
    {
        string opponentDevice = GameSetup.NewDevice();
        Assert.True(GameSetup.Boot(gameServer.Url + "/gamestatus.xml"));
        GameSetup.GiveTeam(0);
        string opponentId = AppManager.Instance.UserData.ID;
        string opponentName = AppManager.Instance.UserData.Name;
        string userId = NewUser();
        GameData created = OpenNicknameGame(opponentName);
        // The user, as visitor, plays the top of the ninth in a 0 to 0 game and goes back to the
        // Shell.
        InTheNinth(0, 0);
        Play(() => Application.loadedLevelName == "Shell");

        // The home user goes ahead with two out: that half, and the game, end on the play.
        GameSetup.UseDevice(opponentDevice);
        Assert.True(GameSetup.Boot(gameServer.Url + "/gamestatus.xml"));
        TakeTheWinsAndHitsChallenges();
        OpenFromTheGameList(created.ID);
        ScoreboardData board = GameplayManager.Instance.activeGame.Scoreboard;
        bool halfEnded = false;
        int hitsSavedWhenTheGameEnds = -1;
        // Stops once a game other than this one is playing, which is the rematch.
        Play(() => Playing(game => game.ID != created.ID), state =>
        {
            // Once a play ends with two or more outs, the home score is set one over the
            // visitors', so the home team takes the lead on that play.
            if (state == GameplayManager.STATE_END_OF_PLAY && board.Outs >= 2)
            {
                board.HomeTeamScore = board.VisitingTeamScore + 1;
            }
            // The |= keeps halfEnded true once the end-of-inning state has shown.
            halfEnded |= state == GameplayManager.STATE_SHOW_END_OF_INNING;
            if (state == GameplayManager.STATE_SHOW_END_OF_GAME)
            {
                // The end of the game's saves are out: read under the lock the server holds while it
                // answers.
                lock (typeof(GameServerStandIn).GetField("state", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(gameServer))
                {
                    // The ?. and ?? give 0 if no DC_HITS entry has been saved yet.
                    hitsSavedWhenTheGameEnds = OnServer(opponentId).UserDailyChallengeData.GetChallengeByID("DC_HITS")?.Progress ?? 0;
                }
            }
        });
        GameSetup.Run(() => GameServer.GameServerManager.Instance.ActiveRequests == 0);

        GameData rematch = GameplayManager.Instance.activeGame;
        Assert.Equal("True", gameServer.FindGame(created.ID).Attributes["Complete"]);
        Assert.True(halfEnded);
        UserData saved = OnServer(opponentId);
        Assert.Equal(1, saved.UserStatData.OverallWins);
        Assert.Equal(1, saved.UserDailyChallengeData.GetChallengeByID("DC_WINS").Progress);
        // The hits saved at the end of the game equal the home hits capped at 10, so by then they
        // had been counted once.
        Assert.Equal(Math.Min(10, board.HomeTeamHits), hitsSavedWhenTheGameEnds);
        Assert.Equal(MatchType.Friend, rematch.Matchup);
        Assert.Equal(userId, rematch.HomeTeam.UserID);
        // The rematch swaps the sides: the user is home, the members are listed opponent first,
        // and it is the opponent's turn on this device.
        Assert.Equal(new[] { opponentId, userId }, gameServer.FindGame(rematch.ID).MemberUserIds);
        Assert.True(rematch.IsYourTurn());
    }
}
