/*
 * Drives BaseballSim's at-bat rules directly on one friend game, without playing a match. The
 * constructor builds the game, makes it AppManager's active game and the visitors the user's team,
 * and seeds Unity's random generator so counted outcomes repeat. Play stands in for the
 * end-of-play state: it picks the batter due up, sets the result and applies it to the scoreboard,
 * stats and inning log. Tests set scoreboard and team fields by hand to stage a situation, then
 * check the sim's choice methods or count random outcomes over many tries. xUnit builds a new
 * instance per test, so each test starts from a fresh game.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

using EHitResult = BaseballSim.EHitResult;
using GameData = Model.GameData;

/// <summary>
/// The at-bat rules on a game built from the shipped computer teams: the visitors (players 1-15)
/// are the user's team and bat in the top of the 1st against the home team (players 16-30).
/// </summary>
public class BaseballSimTests
{
    readonly GameData game;
    readonly BaseballSim sim;

    public BaseballSimTests()
    {
        AppManager app = GameSetup.StartWithData();
        UserData visitors = app.Configuration.PlayoffRosters.Items[1];
        game = GameManager.CreateGame(MatchType.Friend, visitors, app.Configuration.PlayoffRosters.Items[0], string.Empty, GameData.DefaultAutoExpirationSeconds);
        app.ActiveGame = game;
        // Only the ID is set; it matches the visitors, making them the user's team, which the
        // offer tests below depend on.
        app.UserData = new UserData { ID = visitors.ID };
        sim = new GameObject("BaseballSim").AddComponent<BaseballSim>();
        // Seeded after the sim is made; the count thresholds below, for hits, steals and rating
        // hints, are checked with seed 11.
        UnityEngine.Random.InitState(11);
    }

    static PlayerData Player(string id)
    {
        return AppManager.Instance.PlayerDataList.getByID(id);
    }

    /// <summary>
    /// Ends a play of the batter due up with this result, as the end-of-play state does.
    /// </summary>
    bool Play(EHitResult result)
    {
        // The batting team follows the inning half: visitors in the top, home in the bottom. Its
        // NextBatterSlot indexes BattingOrder to find the batter due up.
        TeamData batting = game.Scoreboard.InningHalf == EInningHalf.Top ? game.VisitingTeam : game.HomeTeam;
        PlayerData batter = Player(batting.BattingOrder[batting.NextBatterSlot]);
        // Reset comes first, so the result set next is what the end-of-play update reads. The log
        // entry is written after the status update.
        sim.Reset();
        sim.hitResult = result;
        // True when the play scored runs.
        bool bRunsScored = sim.UpdateGameStatusAtEndOfPlay(batter);
        sim.UpdateInningLogLastFewPlaysEntry(batter);
        return bRunsScored;
    }

    [Fact]
    public void HalfInningIsScoredFromTheResultsOfItsPlays()
    {
        ScoreboardData scoreboard = game.Scoreboard;

        // Nolan (7) singles, then Brooks (5) doubles: the double puts Brooks on second and moves
        // Nolan from first to third.
        Assert.False(Play(EHitResult.Single));
        Assert.False(Play(EHitResult.Double));
        Assert.Equal("Double!", sim.DetermineHitResultStringToShow());
        Assert.Equal(new[] { ScoreboardData.EMPTY_BASE, "5", "7" }, new[] { scoreboard.PlayerOnFirst, scoreboard.PlayerOnSecond, scoreboard.PlayerOnThird });

        // Garcia (2) homers with two on, so 3 runs score and the bases clear. 13 becomes the
        // visitors' potential winner and 28 the home team's potential loser, charged with all 3
        // runs.
        Assert.True(Play(EHitResult.HomeRun));
        Assert.Equal(3, scoreboard.VisitingTeamScore);
        Assert.False(game.ManOnBase(1) || game.ManOnBase(2) || game.ManOnBase(3));
        Assert.Equal("13", game.VisitingTeam.PotentialWinningPitcher);
        Assert.Equal("28", game.HomeTeam.PotentialLosingPitcher);
        Assert.Equal(3, game.HomeTeam.CurrentPitcherRunsAllowed);

        // Fisher singles and Walker grounds into a double play: two outs are made and first base
        // is left empty.
        Play(EHitResult.Single);
        Play(EHitResult.GroundOutPossibleDP);
        Assert.Equal("Double Play!", sim.DetermineHitResultStringToShow());
        Assert.Equal(2, scoreboard.Outs);
        Assert.False(game.ManOnBase(1));

        // The count is set to three strikes before the strikeout; the third out then resets
        // strikes to 0.
        scoreboard.Strikes = 3;
        Play(EHitResult.Strikeout);

        Assert.Equal(3, scoreboard.Outs);
        Assert.Equal(0, scoreboard.Strikes);
        Assert.Equal(3, scoreboard.VisitingTeamScore);
        Assert.Equal(4, scoreboard.VisitingTeamHits);
        // Six batters came up, in slots 0 to 5, so slot 6 is next. The 4 hits are two singles, a
        // double and a homer, and the log keeps one line per play in order.
        Assert.Equal(6, game.VisitingTeam.NextBatterSlot);
        InningLogEntry log = game.CurrentInningLog;
        Assert.Equal(new[] { 4, 2, 1, 1, 3 }, new[] { log.HitsCount, log.SinglesCount, log.DoublesCount, log.HomeRunsCount, log.RunsCount });
        Assert.Equal(new List<string> { "Nolan singled", "Brooks doubled", "Garcia homered (3 runs scored)", "Fisher singled", "Walker grounded into a double play", "Mason struck out" }, log.Plays);
        Assert.Equal(3, game.VisitingTeam.TeamStats.Get(EStats.Runs));
        // Per-player stats are keyed by player ID; Garcia is 2.
        Assert.Equal(1, game.VisitingTeam.PlayerStats.Get("2").Get(EStats.HomeRuns));
    }

    [Fact]
    public void NoRunScoresOnTheThirdOut()
    {
        game.Scoreboard.Outs = 2;
        game.Scoreboard.PlayerOnThird = "1";

        // The fly out is the third out, so the runner on third does not score and Play returns
        // false.
        Assert.False(Play(EHitResult.FlyOutRunnersAdvance));

        Assert.Equal(3, game.Scoreboard.Outs);
        Assert.Equal(0, game.Scoreboard.VisitingTeamScore);
    }

    [Fact]
    public void TopBatterGetsMoreHitsAgainstAWeakPitcherThanTheReverse()
    {
        PlayerData topBatter = new PlayerData { ID = "top", HittingRating = 10, PowerRating = 10, SpeedRating = 10 };
        PlayerData weakBatter = new PlayerData { ID = "weak", HittingRating = 1, PowerRating = 1, SpeedRating = 1 };
        PlayerData topPitcher = new PlayerData { ID = "ace", PlayerPosition = EPlayerPosition.StartingPitcher, ArmRating = 10, ControlRating = 10, StuffRating = 10 };
        PlayerData weakPitcher = new PlayerData { ID = "mop", PlayerPosition = EPlayerPosition.StartingPitcher, ArmRating = 1, ControlRating = 1, StuffRating = 1 };

        // All-10 ratings are set against all-1 ratings in both directions, with 1000 tries each.
        int topHits = CountHits(weakPitcher, topBatter);
        int weakHits = CountHits(topPitcher, weakBatter);

        Assert.True(topHits > 2 * weakHits, topHits + " against " + weakHits);
        // 80 lies outside the -40 to 40 spread used by CountHits; with it, even this favourable
        // matchup gives a foul.
        sim.DetermineHitResult(weakPitcher, topBatter, 80f, 100, true);
        Assert.Equal(EHitResult.Foul, sim.hitResult);
    }

    int CountHits(PlayerData pitcher, PlayerData batter)
    {
        int hits = 0;
        for (int i = 0; i < 1000; i++)
        {
            // The third argument cycles through -40 to 40: i = 0 gives -40, i = 40 gives 0, i = 80
            // gives 40 and i = 81 starts again. So 1000 calls cover the cycle 12 times plus 28
            // values.
            sim.DetermineHitResult(pitcher, batter, i % 81 - 40, 100, true);
            // Any result from Single to HomeRunWeak counts as a hit, so this relies on the hit
            // results lying in that range of EHitResult.
            if (sim.hitResult >= EHitResult.Single && sim.hitResult <= EHitResult.HomeRunWeak)
            {
                hits++;
            }
        }
        return hits;
    }

    [Fact]
    public void FastRunnerStealsOnAWeakCatcherMoreOftenThanASlowOneOnAStrongArm()
    {
        // The home catcher (16) has an arm of 3; player 32 has 9.
        int fastSafe = CountSafeSteals("31");
        // Between the two counts, only the runner and the catcher change.
        game.HomeTeam.RosterData.Catcher = "32";
        int slowSafe = CountSafeSteals("25");

        // With seed 11, the fast runner is safe on more than 190 of 200 tries, and the slow one is
        // safe at least 50 times fewer.
        Assert.True(fastSafe > 190, fastSafe.ToString());
        Assert.True(slowSafe < fastSafe - 50, slowSafe.ToString());

        game.Scoreboard.PlayerOnFirst = "31";
        // A forced safe steal moves Banks (31) to second. NextBatterSlot stays 0 because a steal
        // uses no at-bat, while the team stat and the inning log each record one steal.
        Play(EHitResult.SafeOnSteal);
        Assert.Equal("31", game.Scoreboard.PlayerOnSecond);
        Assert.False(game.ManOnBase(1));
        Assert.Equal(0, game.VisitingTeam.NextBatterSlot);
        Assert.Equal(1, game.VisitingTeam.TeamStats.Get(EStats.StolenBases));
        Assert.Equal(1, game.CurrentInningLog.StealsCount);
        Assert.Equal("Banks stole a base", game.CurrentInningLog.Plays[0]);
    }

    int CountSafeSteals(string runnerID)
    {
        game.Scoreboard.PlayerOnFirst = runnerID;
        int safe = 0;
        for (int i = 0; i < 200; i++)
        {
            // The runner is placed on first once, each of the 200 tries decides the steal anew,
            // and only SafeOnSteal counts.
            sim.DetermineIfRunnerStealsSafely();
            safe += sim.hitResult == EHitResult.SafeOnSteal ? 1 : 0;
        }
        return safe;
    }

    [Fact]
    public void PitcherTiresWithInningsPitchedAndRelieversAreOfferedUntilUsed()
    {
        // The home starter (28: arm 7, control 5, stuff 6) goes 7 innings at full strength.
        TeamData home = game.HomeTeam;
        for (int inning = 0; inning < 7; inning++)
        {
            Assert.False(sim.IsPitcherOnTeamFatiguing(home));
            // While the pitcher is fresh, the arm rating passed in comes back unchanged.
            Assert.Equal(7, sim.GetModifiedArmRatingDueToCurrentPitcherFatigue(7));
            // Credits the inning only to the fielding team's pitcher; the visiting pitcher's count
            // stays 0, as checked below.
            sim.CreditTeamPitcherWithInningPitchedForFatigueComputation();
        }
        Assert.True(sim.IsPitcherOnTeamFatiguing(home));
        Assert.Equal("TIRED", sim.GetPitcherFatigueLevelString(home));
        // After 7 innings the starter is TIRED and an arm of 7 drops to 6; after 9 he is EXHAUSTED
        // and it drops to 4.
        Assert.Equal(6, sim.GetModifiedArmRatingDueToCurrentPitcherFatigue(7));
        sim.CreditTeamPitcherWithInningPitchedForFatigueComputation();
        sim.CreditTeamPitcherWithInningPitchedForFatigueComputation();
        Assert.Equal("EXHAUSTED", sim.GetPitcherFatigueLevelString(home));
        Assert.Equal(4, sim.GetModifiedArmRatingDueToCurrentPitcherFatigue(7));
        Assert.Equal(0, game.VisitingTeam.CurrentPitcherInningsPitched);

        home.CurrentPitcherRunsAllowed = 3;
        // Three runs allowed does not count as struggling over the innings credited so far, but it
        // does over 2 innings.
        Assert.False(sim.IsPitcherOnTeamStruggling(home));
        home.CurrentPitcherInningsPitched = 2;
        Assert.True(sim.IsPitcherOnTeamStruggling(home));

        // With 28 pitching and no one used yet, true offers 29 and false offers 30.
        Assert.Equal("29", sim.GetIDForChangePitcher(true));
        Assert.Equal("30", sim.GetIDForChangePitcher(false));
        home.Pitcher = "29";
        home.UsedPitchers = new[] { "28", "29" };
        home.CurrentPitcherInningsPitched = 1;
        // Once 29 is in and both 28 and 29 are used, true offers 30 and false finds no one, giving
        // null.
        Assert.Equal("30", sim.GetIDForChangePitcher(true));
        Assert.Null(sim.GetIDForChangePitcher(false));
        // A reliever (29: overall 6) is fresh for 2 innings only.
        Assert.False(sim.IsPitcherOnTeamFatiguing(home));
        home.CurrentPitcherInningsPitched = 2;
        Assert.True(sim.IsPitcherOnTeamFatiguing(home));
    }

    [Fact]
    public void StealAndBuntAreOfferedOnlyWithARunnerToMoveInTheUsersHalf()
    {
        // With the bases empty, neither a steal nor a bunt is offered.
        Assert.False(sim.ShouldUserGetChoiceForSteal());
        Assert.False(sim.ShouldUserGetChoiceForBunt());

        game.Scoreboard.PlayerOnFirst = "7";
        Assert.True(sim.ShouldUserGetChoiceForSteal());
        Assert.True(sim.ShouldUserGetChoiceForBunt());

        // Two strikes take away only the bunt. With runners on every base there is no steal offer;
        // with runners on first and second it returns.
        game.Scoreboard.Strikes = 2;
        Assert.False(sim.ShouldUserGetChoiceForBunt());
        game.Scoreboard.PlayerOnSecond = "5";
        game.Scoreboard.PlayerOnThird = "2";
        Assert.False(sim.ShouldUserGetChoiceForSteal());
        game.Scoreboard.PlayerOnThird = ScoreboardData.EMPTY_BASE;
        Assert.True(sim.ShouldUserGetChoiceForSteal());

        // Two outs, a tutorial game and the bottom half (the home team's, not the user's) each
        // stop the steal offer on their own.
        game.Scoreboard.Outs = 2;
        Assert.False(sim.ShouldUserGetChoiceForSteal());
        game.Scoreboard.Outs = 0;
        game.IsTutorial = true;
        Assert.False(sim.ShouldUserGetChoiceForSteal());
        game.IsTutorial = false;
        game.Scoreboard.InningHalf = EInningHalf.Bottom;
        Assert.False(sim.ShouldUserGetChoiceForSteal());
    }

    [Fact]
    public void PinchHitterAndRunnerAreOfferedWhenAnUnusedSubIsBetter()
    {
        // Subs 10, 11, 12: hitting plus power 10, 12, 10; speed 5, 3, 6. Nolan (7) leads off with 15.
        Assert.False(sim.ShouldUserGetChoiceForPinchHitter());
        // No sub beats Nolan's 15, so nothing is offered at slot 0; at slot 1 a sub rates higher
        // than the batter.
        game.VisitingTeam.NextBatterSlot = 1;
        Assert.True(sim.ShouldUserGetChoiceForPinchHitter());
        // A null sub is never a pinch hitter.
        Assert.False(sim.IsSubPossiblyAPinchHitterForCurrentBatter(null, game.VisitingTeam));
        game.Scoreboard.Balls = 1;
        // With a ball already in the count, no pinch hitter is offered.
        Assert.False(sim.ShouldUserGetChoiceForPinchHitter());
        game.Scoreboard.Balls = 0;
        // Once all three subs are used, none is left to offer; UsedSubs is set back to null for
        // the runner checks.
        game.VisitingTeam.UsedSubs = new[] { "10", "11", "12" };
        Assert.False(sim.ShouldUserGetChoiceForPinchHitter());
        game.VisitingTeam.UsedSubs = null;

        Assert.False(sim.ShouldUserGetChoiceForPinchRunner());
        game.Scoreboard.PlayerOnFirst = "1";
        // Smith (1) on first gets no pinch-runner offer, but Nolan (7) does.
        Assert.False(sim.ShouldUserGetChoiceForPinchRunner());
        game.Scoreboard.PlayerOnFirst = "7";
        Assert.True(sim.ShouldUserGetChoiceForPinchRunner());
        // Against 5, sub 12 (speed 6) qualifies as a pinch runner and sub 11 (speed 3) does not.
        Assert.True(sim.IsSubPossiblyAPinchRunnerForCurrentRunner("12", game.VisitingTeam, 5));
        Assert.False(sim.IsSubPossiblyAPinchRunnerForCurrentRunner("11", game.VisitingTeam, 5));
    }

    [Fact]
    public void ExtraBaseIsOfferedToTheLeadRunnerAfterASingleAndAppliedAfterIt()
    {
        sim.hitResult = EHitResult.Single;
        // A single with no runners on base leaves no one to send.
        Assert.False(sim.ShouldUserGetChoiceForExtraBase(false));

        // Smith (1) on 2nd; Nolan (7) singles.
        game.Scoreboard.PlayerOnSecond = "1";
        Assert.True(sim.ShouldUserGetChoiceForExtraBase(false));
        // Nolan's single moves Smith to third rather than home, and Smith is still offered the
        // extra base.
        Play(EHitResult.Single);
        Assert.Equal("1", game.Scoreboard.PlayerOnThird);
        Assert.True(sim.ShouldUserGetChoiceForExtraBase(false));

        sim.hitResult = EHitResult.SafeGoingForExtraBase;
        // Once the result is SafeGoingForExtraBase, the extra base is not offered again. Applied
        // directly, without Play's Reset and log step, it scores Smith (true, 1 run), leaves Nolan
        // on first and does not move the batting order past slot 1.
        Assert.False(sim.ShouldUserGetChoiceForExtraBase(false));
        Assert.True(sim.UpdateGameStatusAtEndOfPlay(Player("7")));
        Assert.Equal(1, game.Scoreboard.VisitingTeamScore);
        Assert.Equal("7", game.Scoreboard.PlayerOnFirst);
        Assert.False(game.ManOnBase(3));
        Assert.Equal(1, game.VisitingTeam.NextBatterSlot);

        game.Scoreboard.PlayerOnSecond = "9";
        game.Scoreboard.Strikes = 3;
        Play(EHitResult.Strikeout);
        // After a strikeout nothing is offered, even with a runner on second.
        Assert.False(sim.ShouldUserGetChoiceForExtraBase(false));
    }

    [Fact]
    public void RatingHintNeedsEnoughInningsPlayedAndAReasonInThePlay()
    {
        // Walker (4) bats 5th with a hitting rating of 3.
        game.VisitingTeam.NextBatterSlot = 4;
        game.Scoreboard.Strikes = 3;
        // Walker strikes out, which gives the play a reason for a rating hint.
        Play(EHitResult.Strikeout);

        // One inning short of the minimum, 0 of 100 tries show a hint; at the minimum, some of the
        // 100 tries do, but not all.
        Assert.Equal(0, CountRatingHints(BaseballSim.MIN_INNINGS_PLAYED_BEFORE_RATING_HINTS - 1));
        Assert.InRange(CountRatingHints(BaseballSim.MIN_INNINGS_PLAYED_BEFORE_RATING_HINTS), 1, 99);
        int value = 0;
        PlayerData player = null;
        // Tries up to 1000 times to get one shown hint, then builds the prompt from that try's out
        // values.
        for (int i = 0; i < 1000 && !sim.ShouldShowOffensivePlayerRatingPromptForThisPlay(30, false, out value, out player); i++)
        {
        }
        Assert.Equal("Walker has a HIT rating of 3", sim.GetPlayerRatingPromptStringForThisPlay(value, player));

        Play(EHitResult.Single);
        // After a single the play gives no reason for a hint, so none shows even at 30 innings.
        Assert.Equal(0, CountRatingHints(30));
    }

    int CountRatingHints(int inningsPlayed)
    {
        int shown = 0;
        for (int i = 0; i < 100; i++)
        {
            int value;
            PlayerData player;
            shown += sim.ShouldShowOffensivePlayerRatingPromptForThisPlay(inningsPlayed, false, out value, out player) ? 1 : 0;
        }
        return shown;
    }
}
