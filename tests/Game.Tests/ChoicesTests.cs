/*
 * Plays turns of tournament games opened through PlayTurnTests and checks what each choice
 * changes: outs and bases after a bunt or a steal, a substitute kept in the reloaded game,
 * currency and innings after an energy drink purchase, and the tutorial's lessons and saved flag.
 * The random generator is seeded wherever the outcome of an at bat matters. PlayTurnTests.Play is
 * given a stop condition, a per-pitch decision whose true answer swings, a callback for each
 * gameplay state, and the names of buttons to tap. Each test has its own server, through xUnit's
 * per-test instance and Dispose.
 */
extern alias server;

using System;
using System.Collections.Generic;
using System.Linq;
using server::ServerStandIn;
using UnityEngine;
using Xunit;

using GameData = Model.GameData;

/// <summary>
/// The strategy, roster and purchase choices a game offers, and the tutorial game, tapped as a
/// player does in a game opened from Boot.
/// </summary>
public class ChoicesTests : IDisposable
{
    /// <summary>
    /// The hit results that count as the end of a bunt play. Of these, BuntPopout,
    /// SacrificeBuntRunnersAdvance and PoorBuntLeadRunnerOut add an out in the bunt test.
    /// </summary>
    static readonly BaseballSim.EHitResult[] BuntResults =
    {
        BaseballSim.EHitResult.FoulBunt, BaseballSim.EHitResult.BuntPopout, BaseballSim.EHitResult.SacrificeBuntRunnersAdvance,
        BaseballSim.EHitResult.SingleOnBunt, BaseballSim.EHitResult.PoorBuntLeadRunnerOut
    };

    readonly GameServerStandIn gameServer = GameServerStandIn.Start(0);

    public void Dispose()
    {
        gameServer.Dispose();
    }

    /// <summary>
    /// A tournament game opened with a runner already on first for the user's first batter.
    /// </summary>
    GameData OpenGameWithARunnerOnFirst()
    {
        GameSetup.NewDevice();
        PlayTurnTests.OpenTournamentGame(gameServer, true);
        GameData game = GameplayManager.Instance.activeGame;
        // Index 8, the ninth batter in the order, is put on first so that a bunt or a steal has a
        // runner to move.
        game.Scoreboard.PlayerOnFirst = game.VisitingTeam.BattingOrder[8];
        // Seeded, so that the at bats repeat on every run.
        UnityEngine.Random.InitState(1);
        return game;
    }

    [Fact]
    public void ABuntFromTheStrategyDialogEndsInABuntResult()
    {
        GameData game = OpenGameWithARunnerOnFirst();
        BaseballSim sim = GameplayManager.Instance.baseballSim;
        bool played = false;
        int outs = -1;

        // The batter never swings; the bunt is chosen from the strategy dialog through BuntButton.
        PlayTurnTests.Play(() => played, pitch => false, state =>
        {
            played = state == GameplayManager.STATE_END_OF_PLAY && BuntResults.Contains(sim.hitResult);
            // Outs are captured at every pre-pitch state, so they hold the count from before the
            // pitch that produced the bunt result.
            outs = state == GameplayManager.STATE_PRE_PITCH ? game.Scoreboard.Outs : outs;
        }, "BuntButton");

        Assert.True(GameplayManager.Instance.IsBunting);
        bool bOut = sim.hitResult == BaseballSim.EHitResult.BuntPopout || sim.hitResult == BaseballSim.EHitResult.SacrificeBuntRunnersAdvance || sim.hitResult == BaseballSim.EHitResult.PoorBuntLeadRunnerOut;
        // For example, one out before the pitch and a PoorBuntLeadRunnerOut give two; a
        // SingleOnBunt or FoulBunt leaves one.
        Assert.Equal(outs + (bOut ? 1 : 0), game.Scoreboard.Outs);
    }

    [Fact]
    public void AStealAttemptMovesTheRunnerUpOrPutsHimOut()
    {
        GameData game = OpenGameWithARunnerOnFirst();
        // Read before the play, since the play moves or clears the runner.
        string runner = game.Scoreboard.PlayerOnFirst;
        BaseballSim sim = GameplayManager.Instance.baseballSim;
        bool played = false;

        // The play counts only when it ends in a steal attempt or a pickoff.
        PlayTurnTests.Play(() => played, pitch => false, state => played = state == GameplayManager.STATE_END_OF_PLAY &&
            (sim.IsHitResultAStealAttempt() || sim.hitResult == BaseballSim.EHitResult.OutOnPickoff), "StealButton");

        bool safe = sim.hitResult == BaseballSim.EHitResult.SafeOnSteal;
        Assert.Equal(safe ? runner : ScoreboardData.EMPTY_BASE, game.Scoreboard.PlayerOnSecond);
        // Safe puts the runner on second with no outs; any other ending leaves second empty and
        // one out.
        Assert.Equal(safe ? 0 : 1, game.Scoreboard.Outs);
    }

    [Fact]
    public void APinchHitterPutInIsKeptInTheSavedGame()
    {
        GameSetup.NewDevice();
        PlayTurnTests.OpenTournamentGame(gameServer, true);
        GameData game = GameplayManager.Instance.activeGame;
        bool pinched = false;

        // Once he is in, the popups are left unanswered while the save goes out, so that nobody
        // pinch-hits for him in turn.
        PlayTurnTests.Play(() => pinched, pitch => true,
            state => pinched |= state == GameplayManager.STATE_SHOW_BATTER_INFO && game.VisitingTeam.UsedSubs != null, "PinchHitButton", "Choice1Button");
        // The save must be finished before the game is loaded back from its metadata.
        GameSetup.Run(() => GameServer.GameServerManager.Instance.ActiveRequests == 0);
        string sub = game.VisitingTeam.UsedSubs[0];
        GameData saved = null;
        GameActions.GameActions.LoadGame(game.ToMetaData(), loaded => saved = loaded);
        GameSetup.Run(() => saved != null);

        Assert.Contains(sub, game.VisitingTeam.BattingOrder);
        // The reloaded order must equal the one in play, substitute included.
        Assert.Equal(game.VisitingTeam.BattingOrder, saved.VisitingTeam.BattingOrder);
        Assert.Contains(sub, saved.VisitingTeam.UsedSubs);
    }

    void SetBalance(string userId, string currencyType, long amount)
    {
        gameServer.SetCurrency(userId, currencyType, amount);
        // The refresh makes the client pick up the balance set on the server.
        GameSetup.RefreshCurrencies();
    }

    [Fact]
    public void AnEnergyDrinkIsRefusedWithTooLittleCurrencyAndBoughtWithEnough()
    {
        GameSetup.NewDevice();
        PlayTurnTests.OpenTournamentGame(gameServer, true);
        GameData game = GameplayManager.Instance.activeGame;
        string userId = AppManager.Instance.UserData.ID;
        // The innings are raised so that a successful purchase shows as the drop to 0 checked
        // later.
        game.VisitingTeam.CurrentPitcherInningsPitched = 20;
        Consumable drink = AppManager.Instance.Configuration.Consumables.FindByCategory("Energy Drink");
        // One short of the price.
        SetBalance(userId, drink.CurrencyType.ToString(), drink.Cost - 1);

        string buyPopup = null;
        // Stops at the NotEnoughCurrency dialog. The ?? keeps the text of the first buy prompt
        // only, and that text must name the price and the currency.
        PlayTurnTests.Play(() => GameSetup.OpenDialog() == "NotEnoughCurrency", pitch => true,
            state => buyPopup = buyPopup ?? (GameSetup.OpenDialog() == "DoYouWantToBuyInGameFlow" ? UnityEngine.Object.FindObjectOfType<ShellDialog>().GetComponent<UILabel>().text : null),
            "EnergyDrinkButton", "BuyButton");
        Assert.Contains(drink.Cost + " " + drink.CurrencyType, buyPopup);
        Assert.Equal("NotEnoughCurrency", GameSetup.OpenDialog());
        // The refused purchase leaves the innings untouched.
        Assert.Equal(20, game.VisitingTeam.CurrentPitcherInningsPitched);

        SetBalance(userId, drink.CurrencyType.ToString(), drink.Cost + 50);
        // With 50 over the price, the stop condition waits both for the innings reset and for the
        // server requests to finish.
        PlayTurnTests.Play(() => game.VisitingTeam.CurrentPitcherInningsPitched == 0 && GameServer.GameServerManager.Instance.ActiveRequests == 0, pitch => true, null, "EnergyDrinkButton", "BuyButton");

        // Cost + 50 minus the cost leaves 50 on the server; the drink is used at once, so none
        // stays owned.
        Assert.Equal(50, gameServer.FindUserById(userId).Currencies[drink.CurrencyType.ToString()]);
        Assert.Equal(0, AppManager.Instance.UserData.ConsumablesOwned.HowManyOwned("Energy Drink"));
    }

    [Fact]
    public void ANewUsersPlayOpensTheTutorialWhoseLessonsArePassedByDoingWhatTheirPopupsSay()
    {
        GameSetup.NewDevice();
        Assert.True(GameSetup.Boot(gameServer.Url + "/gamestatus.xml"));
        string userId = AppManager.Instance.UserData.ID;
        CommonFooter footer = UnityEngine.Object.FindObjectOfType<CommonFooter>();
        PlayTurnTests.FindButton(footer, "PlayPressedButton").Click();
        // Tapping Play as a new user loads gameplay; the first batter, the tutorial roster's
        // catcher, shows that it is the tutorial game.
        GameSetup.Run(() => GameplayManager.Instance != null && !GameplayManager.Instance.IsLoading());
        GameData tutorial = GameplayManager.Instance.activeGame;
        Assert.Equal(AppManager.Instance.Configuration.TutorialUserData.RosterData.Catcher, tutorial.VisitingTeam.BattingOrder[0]);
        List<BaseballSim.EHitResult> triedAgainAfter = new List<BaseballSim.EHitResult>();

        // The first lesson is failed once by taking three strikes; then only fastballs are swung at,
        // and the last lesson's first wide curve, which misses.
        int curveSwings = 0;
        // Starts on a pitch type the test expects not to see, so the final assert proves that the
        // step 3 dialog overwrote it.
        EPitchType lastLessonPassedOn = EPitchType.Changeup;
        // Swings only after the first try-again dialog on fastballs outside step 1, or on the
        // first curveball in step 2. The post-increment of curveSwings is reached only for step 2
        // curves and is 0 just once. Before any try-again there are no swings at all, which gives
        // the three taken strikes.
        PlayTurnTests.Play(() => Application.loadedLevelName == "Shell",
            pitch => (triedAgainAfter.Count > 0 && GameplayManager.Instance.fieldingManager.Pitcher.currentPitch == EPitchType.Fastball && tutorial.TutorialStep != 1)
                || (tutorial.TutorialStep == 2 && GameplayManager.Instance.fieldingManager.Pitcher.currentPitch == EPitchType.Curveball && curveSwings++ == 0),
            state =>
            {
                if (state == GameplayManager.SHOW_TUTORIAL_TRY_AGAIN_DIALOG)
                {
                    triedAgainAfter.Add(GameplayManager.Instance.baseballSim.hitResult);
                }
                if (state == GameplayManager.SHOW_TUTORIAL_DIALOG_FOR_CURRENT_STEP && tutorial.TutorialStep == 3)
                {
                    lastLessonPassedOn = GameplayManager.Instance.fieldingManager.Pitcher.currentPitch;
                }
            });

        // Exactly one retry, and it came after a strikeout.
        Assert.Equal(new[] { BaseballSim.EHitResult.Strikeout }, triedAgainAfter);
        Assert.True(curveSwings > 0);
        Assert.Equal(EPitchType.Fastball, lastLessonPassedOn);
        Assert.Equal(3, tutorial.TutorialStep);
        // The server keeps the tutorial as tried in UserStatData. Back at the menu, a second tap
        // on Play leaves the Shell scene loaded.
        Assert.Contains("HasTriedTutorial=\"true\"", gameServer.FindUserById(userId).Attributes["UserStatData"]);
        Assert.True(GameSetup.RunUntilMenuUp());
        PlayTurnTests.FindButton(UnityEngine.Object.FindObjectOfType<CommonFooter>(), "PlayPressedButton").Click();
        PlayerLoop.Frame();
        Assert.Equal("Shell", Application.loadedLevelName);
    }
}
