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
/// A turn of a tournament game, opened from the Tournaments tab after booting and played with taps.
/// </summary>
public class PlayTurnTests : IDisposable
{
    static readonly string[] Answers = { "HitAwayButton", "StayButton", "NoThanksButton", "KeepGoingButton", "OkButton", "NoButton" };

    readonly GameServerStandIn gameServer = GameServerStandIn.Start(0);

    public void Dispose()
    {
        gameServer.Dispose();
    }

    internal static UIButton FindButton(Component root, string name)
    {
        return root.gameObject.GetComponentsInChildren<UIButton>().FirstOrDefault(button => button.name == name && button.gameObject.activeInHierarchy);
    }

    /// <summary>
    /// Boots a user with a team and the rookie tournament joined, then taps play on its first round.
    /// </summary>
    void OpenTournamentGame(bool join)
    {
        OpenTournamentGame(gameServer, join);
    }

    internal static void OpenTournamentGame(GameServerStandIn gameServer, bool join, Action afterBoot = null)
    {
        Assert.True(GameSetup.Boot(gameServer.Url + "/gamestatus.xml"));
        if (join)
        {
            gameServer.SetCurrency(AppManager.Instance.UserData.ID, "SOFT", 1000);
            GameSetup.RefreshCurrencies();
        }
        if (afterBoot != null)
        {
            afterBoot();
        }
        TapPlay(gameServer, join);
    }

    /// <summary>
    /// The popup opened last over the game.
    /// </summary>
    internal static ShellDialog NewestPopup()
    {
        FieldInfo popups = typeof(HUDController).GetField("openPopups", BindingFlags.NonPublic | BindingFlags.Instance);
        return ((List<ShellDialog>)popups.GetValue(HUDController.Instance)).Last();
    }

    /// <summary>
    /// Answers the opening popups until the exit is offered, taps it and resigns; back in the menus.
    /// </summary>
    internal static void ResignFromTheExitButton()
    {
        Play(() => HUDController.Instance.ExitButton.activeSelf, pitch => false);
        HUDController.Instance.ExitButton.GetComponent<UIButton>().Click();
        FindButton(NewestPopup(), "YesButton").Click();
        GameSetup.Run(() => Application.loadedLevelName == "Shell");
        Assert.True(GameSetup.RunUntilMenuUp());
    }

    /// <summary>
    /// From the main menu: Compete, Tournaments (joining the rookie tournament when join), then
    /// Play on the tournament's standings.
    /// </summary>
    static void TapPlay(GameServerStandIn gameServer, bool join)
    {
        FindButton(UnityEngine.Object.FindObjectOfType<CommonFooter>(), "CompetePressedButton").Click();
        FindButton(UnityEngine.Object.FindObjectOfType<CompeteHeader>(), "TournamentsPressedButton").Click();
        CompeteTournamentsMenu menu = UnityEngine.Object.FindObjectOfType<CompeteTournamentsMenu>();
        if (join)
        {
            FindButton(menu, "JoinTOURNEY_ROOKIE").Click();
            GameSetup.Run(() => menu.StandingsItem.gameObject.activeSelf);
            Assert.Equal("Rookie Cup", menu.StandingsItem.TournamentTitleLabelProxy.text);
            Assert.Equal(700, gameServer.FindUserById(AppManager.Instance.UserData.ID).Currencies["SOFT"]);
        }
        FindButton(menu.StandingsItem, "PlayButton").Click();
        GameSetup.Run(() => GameplayManager.Instance != null && !GameplayManager.Instance.IsLoading());
    }

    /// <summary>
    /// Runs frames as a player: each popup is answered (with the first of the buttons preferred
    /// that it has, else a plain answer), and the pitches that swing picks (by their number in the
    /// turn) are swung at when the ball reaches the plate. Returns the frames run.
    /// </summary>
    internal static int Play(Func<bool> done, Func<int, bool> swing, Action<int> onState = null, params string[] preferred)
    {
        int state = -1;
        int pitches = 0;
        GameplayManager.Instance.OnStateChange += (newState, oldState) =>
        {
            state = newState;
            if (newState == GameplayManager.STATE_PITCH_IN_THE_AIR)
            {
                pitches++;
            }
            if (onState != null)
            {
                onState(newState);
            }
        };
        bool swung = false;
        int frame = 0;
        for (; frame < 60 * 60 * 10 && !done(); frame++)
        {
            ShellDialog dialog = UnityEngine.Object.FindObjectOfType<ShellDialog>();
            if (dialog != null)
            {
                UIButton answer = preferred.Concat(Answers).Select(name => FindButton(dialog, name)).FirstOrDefault(button => button != null);
                (answer ?? dialog.GetComponentInChildren<UIButton>()).Click();
            }
            else if (state == GameplayManager.STATE_PITCH_IN_THE_AIR && GameplayManager.Instance.fieldingManager.Ball.CurrentPosition().z <= 2f && !swung && swing(pitches))
            {
                Input.PressMouseButton(0);
                swung = true;
            }
            if (state != GameplayManager.STATE_PITCH_IN_THE_AIR)
            {
                swung = false;
            }
            PlayerLoop.Frame();
        }
        return frame;
    }

    [Fact]
    public void ATurnIsPlayedWithTapsAndSavedForTheNextInning()
    {
        GameSetup.NewDevice();
        OpenTournamentGame(true);
        GameData game = GameplayManager.Instance.activeGame;
        string userId = AppManager.Instance.UserData.ID;

        // A second manager is destroyed as it wakes, and the game's stays registered.
        new GameObject().AddComponent<GameplayManager>();
        Assert.Same(game, GameplayManager.Instance.activeGame);

        // The first pitch, swung at six frames after the plate, goes foul: a strike, and the next
        // pitch comes.
        UnityEngine.Random.InitState(7);
        Ball ball = GameplayManager.Instance.fieldingManager.Ball;
        int past = 0;
        string foul = null;
        bool nextPitch = false;
        Play(() => nextPitch, pitch => ball.CurrentPosition().z < 0f && ++past >= 6, state =>
        {
            if (state == GameplayManager.STATE_END_OF_PLAY)
            {
                foul = HUDController.Instance.PlayResultLabelProxy.text + " " + game.Scoreboard.Strikes;
            }
            nextPitch = foul != null && state == GameplayManager.STATE_PITCH_IN_THE_AIR;
        });
        Assert.Equal("Foul Ball 1", foul);

        Play(() => Application.loadedLevelName == "Shell", pitch => pitch % 2 == 0);

        Assert.Equal(2, game.Scoreboard.Inning);
        Assert.Equal(EInningHalf.Top, game.Scoreboard.InningHalf);
        Assert.Equal(0, game.Scoreboard.Outs);
        Assert.True(GameSetup.RunUntilMenuUp());
        TapPlay(gameServer, false);
        GameData saved = GameplayManager.Instance.activeGame;
        Assert.Equal(game.ID, saved.ID);
        Assert.Equal(2, saved.Scoreboard.Inning);
        Assert.Equal(game.Scoreboard.VisitingTeamScore, saved.Scoreboard.VisitingTeamScore);
        Assert.Equal(game.Scoreboard.HomeTeamScore, saved.Scoreboard.HomeTeamScore);
        Assert.True(saved.IsYourTurn());
        Assert.Equal(userId, gameServer.FindGame(game.ID).TurnUserId);
        Assert.True(AppManager.Instance.UserData.UserStatData.InningsPlayed >= 1);
    }

    [Fact]
    public void APitchTakenIsABallOrAStrikeByWhereItCrossedThePlateAndATapAfterItIsLate()
    {
        GameSetup.NewDevice();
        OpenTournamentGame(true);
        GameData game = GameplayManager.Instance.activeGame;
        Vector3 atPlate = Vector3.zero;
        bool crossed = false;
        bool counted = false;
        Play(() => counted, pitch => false, state => counted = state == GameplayManager.STATE_POST_PITCH);

        // The ball ends in the mitt along the line through the plate; step back to z = 0.
        Ball ball = GameplayManager.Instance.fieldingManager.Ball;
        float time = ball.CurrentTime();
        Vector3 behind = ball.CurrentPosition();
        for (float t = time; t >= 0f && !crossed; t -= 0.001f)
        {
            ball.SetCurrentTime(t);
            Vector3 point = ball.CurrentPosition();
            if (point.z >= 0f)
            {
                atPlate = point + (behind - point) * (point.z / (point.z - behind.z));
                crossed = true;
            }
            behind = point;
        }
        ball.SetCurrentTime(time);

        bool inZone = Mathf.Abs(atPlate.x) <= 0.71f && atPlate.y >= 1.5f && atPlate.y <= 3.5f;
        Assert.True(crossed);
        Assert.Equal(inZone ? 1 : 0, game.Scoreboard.Strikes);
        Assert.Equal(inZone ? 0 : 1, game.Scoreboard.Balls);

        // Taps frames after the plate (a frame is a sixtieth): a foul tip within one and a half
        // timing windows, a miss that says it was late beyond them.
        foreach (int frames in new[] { 9, 12 })
        {
            int past = 0;
            string text = null;
            Play(() => text != null, pitch => !GameplayManager.Instance.isHitByPitch && ball.CurrentPosition().z < 0f && ++past >= frames, state =>
            {
                if (state == GameplayManager.STATE_PITCH_IN_THE_AIR)
                {
                    game.Scoreboard.Strikes = 0;
                    past = 0;
                }
                if (state == GameplayManager.STATE_POST_PITCH && past >= frames)
                {
                    text = HUDController.Instance.TextLabelProxy.text;
                }
            });
            Assert.Equal(frames == 9 ? "Foul Tip!\nStrike 1!" : "Strike!\nSwung Too Late", text);
        }
    }

    [Fact]
    public void ATurnReopenedAfterASavedHitResultReplaysItForItsBatterOnTheBoardOfThen()
    {
        string device = GameSetup.NewDevice();
        OpenTournamentGame(true);
        // Seeded, so that the at bats repeat on every run.
        UnityEngine.Random.InitState(1);
        GameData game = GameplayManager.Instance.activeGame;
        PlayerData batter = null;
        int plays = -1;
        BaseballSim.EHitResult result = BaseballSim.EHitResult.None;
        // The app stops once the ball is hit in a later at bat of the half, its result saved.
        Play(() => plays > 0 && GameServer.GameServerManager.Instance.ActiveRequests == 0, pitch => true, state =>
        {
            if (state == GameplayManager.STATE_HIT_IN_THE_AIR && plays <= 0 && !GameplayManager.Instance.baseballSim.IsHitResultAFoul())
            {
                batter = GameplayManager.Instance.fieldingManager.Batter.Data;
                plays = game.CurrentInningLog.Plays.Count;
                result = game.SavedHitResult;
            }
        });

        GameSetup.UseDevice(device);
        OpenTournamentGame(false);
        GameData reopened = GameplayManager.Instance.activeGame;

        Assert.Equal(result, GameplayManager.Instance.baseballSim.hitResult);
        Assert.Equal(batter.ID, GameplayManager.Instance.fieldingManager.Batter.Data.ID);
        Assert.Equal(plays + 1, reopened.CurrentInningLog.Plays.Count);
        Assert.Contains(batter.Lastname, reopened.CurrentInningLog.Plays[plays]);
        Assert.False(reopened.DataSavedWhenHitResultDetermined);
    }

    [Fact]
    public void ResigningATournamentGameFromTheExitButtonRecordsTheLossThenSavesTheGame()
    {
        GameSetup.NewDevice();
        OpenTournamentGame(true);
        GameData game = GameplayManager.Instance.activeGame;
        string userId = AppManager.Instance.UserData.ID;

        ResignFromTheExitButton();

        Assert.Equal("True", gameServer.FindGame(game.ID).Attributes["Complete"]);
        Assert.Equal(userId, gameServer.FindGame(game.ID).Attributes["ResignedBy"]);
        Assert.Contains("OverallLosses=\"1\"", gameServer.FindUserById(userId).Attributes["UserStatData"]);
        Assert.Contains("Losses=\"1\"", gameServer.FindUserById(userId).Attributes["BracketTournamentData"]);
        Assert.True(AppManager.Instance.UserData.BracketTournamentData.Complete);
    }
}
