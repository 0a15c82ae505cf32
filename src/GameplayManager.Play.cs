using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The per-frame loop of the states, the pitch, swing and hit steps, the sounds and saves of a
/// play, and the handlers that the HUD's popups call (each takes no arguments). At the end of a
/// game, after its final score, the user's record, the game, the competition and the progression
/// are saved in that order, the game's prize and a championship's prizes are given, then the one
/// offer that fits the game, and the final score stays up until the user leaves.
/// </summary>
public partial class GameplayManager
{
    /// <summary>
    /// Miles per hour of each pitch type (EPitchType order) from an average arm.
    /// </summary>
    private static readonly float[] PITCH_SPEEDS_MPH = { 90f, 77f, 84f, 81f };

    /// <summary>
    /// Feet from the release point to the front of the plate, and from the plate to the mitt.
    /// </summary>
    private const float RELEASE_DISTANCE = 55f;
    private const float CATCHER_DISTANCE = 2.5f;

    /// <summary>
    /// The strike zone at the plate, in feet: 17 inches across and from the knees to the letters.
    /// </summary>
    private const float STRIKE_ZONE_HALF_WIDTH = 0.71f;
    private const float STRIKE_ZONE_BOTTOM = 1.5f;
    private const float STRIKE_ZONE_TOP = 3.5f;

    private float swingTiming;
    private float timeInTheMitt;
    private bool bContactPending;
    private bool bFoulTip;
    private bool bExtraBaseChoiceMade;
    private bool bScoreShownForPlay;

    /// <summary>
    /// Moves the states on that wait for time, a tap, the ball or the runners; the states that
    /// wait for a popup move on from its handler.
    /// </summary>
    private void Update()
    {
        if (isLoading)
        {
            return;
        }
        switch (state)
        {
            case STATE_PRE_PITCH:
                prePitchTime -= Time.deltaTime;
                if (prePitchTime <= 0f)
                {
                    bContactPending = false;
                    bFoulTip = false;
                    timeInTheMitt = 0f;
                    StartThrowPitch();
                }
                break;
            case STATE_PITCHER_WINDING_UP:
                timeRemainingTilPitcherReleasesPitch -= Time.deltaTime;
                alreadyStartedBuntAnimation = isBunting;
                break;
            case STATE_PITCH_IN_THE_AIR:
                if (Input.GetMouseButtonDown(0) && !isBunting)
                {
                    Hit();
                }
                if (bContactPending && fieldingManager.Ball.CurrentTime() >= PitchTimeAtPlate())
                {
                    ResolveContact();
                }
                else if (fieldingManager.Ball.IsFlightOver())
                {
                    // A tap still swings, late, until two timing windows past the plate.
                    timeInTheMitt += Time.deltaTime;
                    if (!didSwing && fieldingManager.Ball.CurrentTime() + timeInTheMitt < PitchTimeAtPlate() + 2f * BaseballSim.SWING_TIMING_WINDOW)
                    {
                        break;
                    }
                    if (isHitByPitch)
                    {
                        didHitByPitch = true;
                        hitByPitchTime = fieldingManager.Batter.Data.Handedness == EHandedness.Left ? HIT_BY_PITCH_DELAY_LEFTY : HIT_BY_PITCH_DELAY_RIGHTY;
                        SetState(STATE_HIT_BY_PITCH_WAIT);
                    }
                    else
                    {
                        SetState(STATE_POST_PITCH);
                    }
                }
                break;
            case STATE_HIT_BY_PITCH_WAIT:
                hitByPitchTime -= Time.deltaTime;
                if (hitByPitchTime <= 0f)
                {
                    baseballSim.hitResult = BaseballSim.EHitResult.HitByPitch;
                    StoreGameHitResult();
                    fieldingManager.StartBaserunnersAfterWalk(true, 0f);
                    SetState(STATE_END_OF_PLAY);
                }
                break;
            case STATE_POST_PITCH:
                // Strikeouts, walks, steals, wild pitches and passed balls end when the runners are
                // done; other pitches move on when their text is done.
                if (!fieldingManager.RunnersRunning && IsPlateAppearanceEndingOnThisPitch())
                {
                    SetState(STATE_END_OF_PLAY);
                }
                else if (!fieldingManager.RunnersRunning && (IsStealing || baseballSim.hitResult == BaseballSim.EHitResult.WildPitch || baseballSim.hitResult == BaseballSim.EHitResult.PassedBall))
                {
                    SetState(STATE_WAITING_FOR_KEY_RUNNER_TO_COMPLETE);
                }
                break;
            case STATE_PICKOFF_ATTEMPT:
                preCutToBaseTime -= Time.deltaTime;
                if (preCutToBaseTime <= 0f && !fieldingManager.RunnersRunning)
                {
                    SetState(STATE_END_OF_PLAY);
                }
                break;
            case STATE_HIT_IN_THE_AIR:
            case STATE_HIT_LANDS:
            case STATE_HIT_CAUGHT_ON_FLY:
            case STATE_HIT_FIELDED_IN_INFIELD:
            case STATE_HIT_FIELDED_IN_OUTFIELD:
            case STATE_FIELDED_BALL_AT_FIRST_BASE:
            case STATE_FIELDED_BALL_AT_SECOND_BASE:
            case STATE_FIELDED_BALL_AT_THIRD_BASE:
            case STATE_FIELDED_BALL_AT_HOME:
            case STATE_REACT_TO_FLY_BALL_ERROR:
            case STATE_WAITING_FOR_ERRORED_BALL_TO_BE_FIELDED:
            case STATE_REACT_TO_GROUNDER_OR_THROWING_ERROR:
                UpdateBallInPlay();
                break;
            case STATE_WAITING_FOR_KEY_RUNNER_TO_COMPLETE:
                if (bDelayRunnerCompleteToEndOfPlayDueToClosePlay && !fieldingManager.RunnersRunning)
                {
                    fTimerDelayRunnerCompleteToEndOfPlayDueToClosePlay -= Time.deltaTime;
                }
                if (!fieldingManager.RunnersRunning && (!bDelayRunnerCompleteToEndOfPlayDueToClosePlay || fTimerDelayRunnerCompleteToEndOfPlayDueToClosePlay <= 0f))
                {
                    SetState(STATE_END_OF_PLAY);
                }
                break;
            case STATE_END_OF_PLAY:
                ballLandTime -= Time.deltaTime;
                if (ballLandTime <= 0f)
                {
                    AfterPlay();
                }
                break;
            case STATE_PRE_AT_BAT:
                SetState(STATE_PRE_PITCH);
                break;
            case STATE_DO_SIMULATION_FOR_HALF_INNING:
                SimulateHalfInning();
                SetState(STATE_SHOW_END_OF_INNING);
                break;
            case STATE_WAIT_FOR_IDLE_AND_SWITCH_TO_PRE_PITCH:
                if (GameServer.GameServerManager.Instance.ActiveRequests == 0)
                {
                    SetState(STATE_PRE_PITCH);
                }
                break;
        }
    }

    /// <summary>
    /// A hit ball moves on as the fielders report: an error, a catch, a ball fielded on the infield
    /// or in the outfield, a throw reaching a base; once a fielding state says the play is over, the
    /// play ends when the runners are done.
    /// </summary>
    private void UpdateBallInPlay()
    {
        if (bBallErrored)
        {
            bBallErrored = false;
            SetState(fieldingManager.BallCaughtOnFly || baseballSim.contactType == BaseballSim.EContactType.FlyBall || baseballSim.contactType == BaseballSim.EContactType.DeepFlyBall || baseballSim.contactType == BaseballSim.EContactType.WeakPopFly
                ? STATE_REACT_TO_FLY_BALL_ERROR : STATE_REACT_TO_GROUNDER_OR_THROWING_ERROR);
            SetState(STATE_WAITING_FOR_ERRORED_BALL_TO_BE_FIELDED);
        }
        else if (bBallFieldedOrCaught)
        {
            bBallFieldedOrCaught = false;
            if (state == STATE_WAITING_FOR_ERRORED_BALL_TO_BE_FIELDED)
            {
                SetState(STATE_WAITING_FOR_KEY_RUNNER_TO_COMPLETE);
            }
            else if (fieldingManager.BallCaughtOnFly)
            {
                SetState(STATE_HIT_CAUGHT_ON_FLY);
            }
            else
            {
                SetState(iFieldingPlayerWithBall > (int)FieldingManager.DefensePosition.Shortstop ? STATE_HIT_FIELDED_IN_OUTFIELD : STATE_HIT_FIELDED_IN_INFIELD);
            }
        }
        else if (bFielderTouchingBaseWithBall)
        {
            bFielderTouchingBaseWithBall = false;
            SetState(STATE_FIELDED_BALL_AT_FIRST_BASE + iBaseTouchedByFielder - 1);
        }
        else if (state == STATE_HIT_IN_THE_AIR && fieldingManager.BallLanded)
        {
            SetState(IsHitAWideFoulThatWontBeCaught() ? STATE_END_OF_PLAY : STATE_HIT_LANDS);
        }
        else if (!fieldingManager.RunnersRunning && IsPlayOverInThisFieldingState())
        {
            SetState(STATE_WAITING_FOR_KEY_RUNNER_TO_COMPLETE);
        }
    }

    private bool IsPlayOverInThisFieldingState()
    {
        switch (state)
        {
            case STATE_HIT_LANDS:
                // Only a ball out of play is not fielded after it lands.
                return baseballSim.hitResult == BaseballSim.EHitResult.HomeRun || baseballSim.hitResult == BaseballSim.EHitResult.HomeRunWeak || baseballSim.hitResult == BaseballSim.EHitResult.GroundRuleDouble;
            case STATE_HIT_CAUGHT_ON_FLY:
                return baseballSim.IsPlayOverBallCaughtOnFly();
            case STATE_HIT_FIELDED_IN_INFIELD:
                return baseballSim.IsPlayOverHitFieldedInInfield();
            case STATE_HIT_FIELDED_IN_OUTFIELD:
                return baseballSim.IsPlayOverHitFieldedInOutfield();
            case STATE_FIELDED_BALL_AT_FIRST_BASE:
            case STATE_FIELDED_BALL_AT_SECOND_BASE:
            case STATE_FIELDED_BALL_AT_THIRD_BASE:
            case STATE_FIELDED_BALL_AT_HOME:
                return baseballSim.IsPlayOverWhenBallAtBase(state - STATE_FIELDED_BALL_AT_FIRST_BASE + 1);
            default:
                return false;
        }
    }

    /// <summary>
    /// When the pitch crosses the front of the plate, in the ball's flight time.
    /// </summary>
    private float PitchTimeAtPlate()
    {
        return targetTime * RELEASE_DISTANCE / (RELEASE_DISTANCE + CATCHER_DISTANCE);
    }

    private bool IsPitchInStrikeZone()
    {
        return Mathf.Abs(targetWorldPoint.x) <= STRIKE_ZONE_HALF_WIDTH && targetWorldPoint.y >= STRIKE_ZONE_BOTTOM && targetWorldPoint.y <= STRIKE_ZONE_TOP;
    }

    /// <summary>
    /// The swing meets the ball at the plate: where it goes, then what it is by the rules (the
    /// bunt rules for a bunt, the lesson's result in the tutorial).
    /// </summary>
    private void ResolveContact()
    {
        bContactPending = false;
        didHit = true;
        fieldingManager.Batter.Bat.swingTiming = swingTiming;
        baseballSim.CalculateBatBallCollision(fieldingManager.Ball, fieldingManager.Batter.Bat, ref hitBallTime, ref hitAngle, ref hitPosition, ref hitDirection);
        int inningsPlayed = AppManager.Instance.UserData.UserStatData.InningsPlayed;
        if (isBunting)
        {
            baseballSim.DetermineBuntResult(fieldingManager.Pitcher.Data, fieldingManager.Batter.Data, activeGame.Scoreboard.Strikes < 2);
        }
        else if (activeGame.IsTutorial)
        {
            baseballSim.DetermineTutorialHitResult(activeGame.TutorialStep);
        }
        else
        {
            baseballSim.DetermineHitResult(fieldingManager.Pitcher.Data, fieldingManager.Batter.Data, hitAngle, inningsPlayed, inningsPlayed > EXPERIENCED_PLAYER_INNINGS_PLAYED_THRESHOLD);
        }
        if (OnHit != null)
        {
            OnHit();
        }
        if (!baseballSim.IsHitResultAFoul())
        {
            StoreGameHitResult();
        }
        SetState(STATE_HIT_IN_THE_AIR);
    }

    /// <summary>
    /// Whether the throw at a base is for an out: the throws of grounders, bunts, a runner doubled
    /// off and a runner thrown out going for an extra base.
    /// </summary>
    private bool IsThrowForAnOut()
    {
        switch (baseballSim.hitResult)
        {
            case BaseballSim.EHitResult.GroundOut:
            case BaseballSim.EHitResult.GroundOutPossibleDP:
            case BaseballSim.EHitResult.SacrificeBuntRunnersAdvance:
            case BaseballSim.EHitResult.PoorBuntLeadRunnerOut:
            case BaseballSim.EHitResult.LineoutPossibleExtraOuts:
            case BaseballSim.EHitResult.OutGoingForExtraBase:
                return true;
            default:
                return false;
        }
    }

    private bool IsPlateAppearanceEndingOnThisPitch()
    {
        return baseballSim.hitResult == BaseballSim.EHitResult.Strikeout || baseballSim.hitResult == BaseballSim.EHitResult.Walk;
    }

    private bool IsAnyStrategyChoiceOffered()
    {
        return baseballSim.ShouldUserGetChoiceForBunt() || baseballSim.ShouldUserGetChoiceForSteal() ||
            baseballSim.ShouldUserGetChoiceForPinchHitter() || baseballSim.ShouldUserGetChoiceForPinchRunner();
    }

    /// <summary>
    /// The same batter gets the next pitch, with the strategy choices first when there are any.
    /// </summary>
    private void NextPitch()
    {
        if (IsAnyStrategyChoiceOffered())
        {
            SetState(STATE_SHOW_CHOOSE_STRATEGY_DIALOG);
        }
        else
        {
            StartAtBatOrPitch();
        }
    }

    /// <summary>
    /// A new batter's first pitch comes after the at bat's setup; later pitches come at once.
    /// </summary>
    private void StartAtBatOrPitch()
    {
        SetState(activeGame.Scoreboard.Balls == 0 && activeGame.Scoreboard.Strikes == 0 ? STATE_PRE_AT_BAT : STATE_PRE_PITCH);
    }

    /// <summary>
    /// The sub bats for the batter: he takes the batter's place in the order and his spot on the
    /// roster, and both are used up for the game.
    /// </summary>
    private void PinchHit(PlayerData sub)
    {
        TeamData team = activeGame.BattingTeam;
        PutInSub(team, sub, team.BattingOrder[team.NextBatterSlot]);
        StoreGameSilent(true);
        SetState(STATE_SHOW_BATTER_INFO);
    }

    /// <summary>
    /// The sub runs for the runner on first (else second) and takes his place in the order.
    /// </summary>
    private void PinchRun(PlayerData sub)
    {
        ScoreboardData scoreboard = activeGame.Scoreboard;
        bool bOnFirst = activeGame.ManOnBase(1);
        PutInSub(activeGame.BattingTeam, sub, bOnFirst ? scoreboard.PlayerOnFirst : scoreboard.PlayerOnSecond);
        if (bOnFirst)
        {
            scoreboard.PlayerOnFirst = sub.ID;
        }
        else
        {
            scoreboard.PlayerOnSecond = sub.ID;
        }
        StoreGameSilent(true);
        SetState(STATE_SHOW_RUNNER_CHANGE_CONFIRMATION);
    }

    private static void PutInSub(TeamData team, PlayerData sub, string replacedID)
    {
        int slot = Array.IndexOf(team.BattingOrder, replacedID);
        if (slot >= 0)
        {
            team.BattingOrder[slot] = sub.ID;
        }
        ERosterPositionType replacedPosition = ERosterPositionType.Inactive;
        ERosterPositionType subPosition = ERosterPositionType.Inactive;
        for (ERosterPositionType position = ERosterPositionType.Catcher; position <= ERosterPositionType.SSBenchSlot3; position++)
        {
            string id = team.RosterData.GetID(position);
            replacedPosition = id == replacedID ? position : replacedPosition;
            subPosition = id == sub.ID ? position : subPosition;
        }
        team.RosterData.SetID(replacedPosition, sub.ID);
        team.RosterData.SetID(subPosition, replacedID);
        team.UsedSubs = Append(Append(team.UsedSubs, sub.ID), replacedID);
        team.BoxScoreOrderBatters = Append(team.BoxScoreOrderBatters, sub.ID);
    }

    private static string[] Append(string[] ids, string id)
    {
        List<string> list = new List<string>(ids ?? new string[0]);
        list.Add(id);
        return list.ToArray();
    }

    private void ChangePitcher(string pitcherID)
    {
        TeamData team = activeGame.FieldingTeam;
        team.Pitcher = pitcherID;
        team.UsedPitchers = Append(team.UsedPitchers, pitcherID);
        team.BoxScoreOrderPitchers = Append(team.BoxScoreOrderPitchers, pitcherID);
        team.CurrentPitcherInningsPitched = 0;
        team.CurrentPitcherRunsAllowed = 0;
        SetState(STATE_SHOW_PITCHING_CHANGE_CONFIRMATION);
    }

    /// <summary>
    /// The ice wrap lets the user's better-rated reliever start the game instead.
    /// </summary>
    private void IceWrapTheStarter()
    {
        TeamData team = activeGame.UserTeam;
        PlayerData first = AppManager.Instance.PlayerDataList.getByID(team.RosterData.ReliefPitcher1);
        PlayerData second = AppManager.Instance.PlayerDataList.getByID(team.RosterData.ReliefPitcher2);
        string starter = (second != null && (first == null || second.OverallRating > first.OverallRating)) ? second.ID : first.ID;
        team.Pitcher = starter;
        team.UsedPitchers = new string[] { starter };
        team.BoxScoreOrderPitchers = new string[] { starter };
        bThisUserSuccessfullyUsedAnIceWrap = true;
        ContinueOpening(STATE_SHOW_START_OF_GAME_ICE_WRAP_CHOICE);
    }

    private void UseConsumable(string category)
    {
        AppManager.Instance.UserData.ConsumablesOwned.Add(AppManager.Instance.Configuration.Consumables.FindByCategory(category), -1);
        GameActions.StoreActions.SaveAttributes(new List<string>() { "ConsumablesOwned" }, null);
    }

    private void SetBuyPrice(string category)
    {
        Consumable item = AppManager.Instance.Configuration.Consumables.FindByCategory(category);
        buySingleConsumableCost = item.Cost;
        buySingleConsumableCurrency = item.CurrencyType;
    }

    /// <summary>
    /// Spends the price on the server and adds one to the items owned, then onBought runs; a
    /// balance too short shows the not-enough-currency dialog and onRefused runs.
    /// </summary>
    private void BuyConsumable(string category, Action onBought, Action onRefused)
    {
        Consumable item = AppManager.Instance.Configuration.Consumables.FindByCategory(category);
        Pay(item.CurrencyType, item.Cost, new List<string>() { "ConsumablesOwned" }, () => AppManager.Instance.UserData.ConsumablesOwned.Add(item, 1), () => AppManager.Instance.UserData.ConsumablesOwned.Add(item, -1), onBought, onRefused);
    }

    private void BuyBattingBoost(int index)
    {
        BattingBoost boost = AppManager.Instance.Configuration.BattingBoosts[index];
        _battingBoostUserAttemptedToPurchase = boost;
        Pay(boost.CurrencyType, boost.Cost, null, null, null, () => SetBattingBoost(boost), () => SetState(STATE_SHOW_DO_YOU_WANT_TO_BUY_PRIME_EVENT_BATTING_BOOST));
    }

    private void Pay(ECurrencyType currency, int cost, List<string> attributeNames, Action take, Action giveBack, Action onBought, Action onRefused)
    {
        UserData user = AppManager.Instance.UserData;
        if (!user.IsEnoughCurrency(currency, cost))
        {
            IAPPopupsManager.ShowNotEnoughCurrencyDialog(currency);
            onRefused();
            return;
        }
        if (take != null)
        {
            take();
        }
        Persistence.Currency.SpendCurrency(user, currency.ToString(), cost, attributeNames, status =>
        {
            if (status == GameServer.ResponseStatus.NO_ERROR)
            {
                onBought();
                return;
            }
            if (giveBack != null)
            {
                giveBack();
            }
            if (status != GameServer.ResponseStatus.INSUFFICIENT_FUNDS)
            {
                NetworkPopupsManager.ShowNetworkRestart();
                return;
            }
            IAPPopupsManager.ShowNotEnoughCurrencyDialog(currency);
            onRefused();
        });
    }

    private void SetBattingBoost(BattingBoost boost)
    {
        activeGame.UserTeam.BattingBoostID = boost.ID;
        ContinueOpening(STATE_SHOW_DO_YOU_WANT_TO_BUY_PRIME_EVENT_BATTING_BOOST);
    }

    /// <summary>
    /// A prime event's boost is earned by watching a video to its end.
    /// </summary>
    private void WatchVideoForBattingBoost(int index)
    {
        AppManager.Instance.PlayVideoForItem(VideoRewardType.Prime, rewarded =>
        {
            if (rewarded)
            {
                SetBattingBoost(AppManager.Instance.Configuration.BattingBoosts[index]);
            }
            else
            {
                SetState(STATE_SHOW_DO_YOU_WANT_TO_BUY_PRIME_EVENT_BATTING_BOOST);
            }
        });
    }

    /// <summary>
    /// After a play has been applied: a count that a steal or wild pitch finished becomes a
    /// strikeout or walk, then the runner's extra-base choice, the end of the half (or of the game,
    /// whose last half ends like any other), the new score, and the next batter or the next pitch,
    /// in that order.
    /// </summary>
    private void AfterPlay()
    {
        activeGame.DataSavedWhenHitResultDetermined = false;
        if (activeGame.IsTutorial)
        {
            AfterTutorialPlay();
            return;
        }
        if (!IsPlateAppearanceEndingOnThisPitch() && (activeGame.Scoreboard.Strikes >= 3 || activeGame.Scoreboard.Balls >= 4))
        {
            if (activeGame.Scoreboard.Strikes >= 3)
            {
                baseballSim.ForceHitResultToStrikeout();
            }
            else
            {
                baseballSim.ForceHitResultToWalk();
            }
            StoreGameHitResult();
            SetState(STATE_END_OF_PLAY);
            return;
        }
        if (!bExtraBaseChoiceMade && activeGame.Scoreboard.Outs < 3 && baseballSim.ShouldUserGetChoiceForExtraBase(didRunsScore))
        {
            SetState(STATE_DECIDE_RUNNER_EXTRA_BASE);
            return;
        }
        if (activeGame.Scoreboard.Outs >= 3 || activeGame.IsGameNowOver())
        {
            bExtraBaseChoiceMade = false;
            bScoreShownForPlay = false;
            isStealing = false;
            isPickoff = false;
            baseballSim.ResetHitResult();
            SetState(STATE_SHOW_END_OF_INNING);
            return;
        }
        if (didRunsScore && !bScoreShownForPlay)
        {
            SetState(STATE_SHOW_UPDATED_SCORE);
            return;
        }
        bExtraBaseChoiceMade = false;
        bScoreShownForPlay = false;
        didRunsScore = false;
        isStealing = false;
        isPickoff = false;
        TeamData batting = activeGame.BattingTeam;
        if (fieldingManager.Batter.Data.ID != batting.BattingOrder[batting.NextBatterSlot])
        {
            bRestrictOrganCheerForNextBatter = false;
            isBunting = false;
            baseballSim.ResetHitResult();
            SetState(STATE_SHOW_BATTER_INFO);
        }
        else
        {
            // The pre-pitch state still reads a foul or a steal attempt; other results are done.
            if (!baseballSim.IsHitResultAFoul() && !baseballSim.IsHitResultAStealAttempt())
            {
                baseballSim.ResetHitResult();
            }
            NextPitch();
        }
    }

    /// <summary>
    /// The half inning just shown ended (the end-of-inning state moved the half on: Top to Middle,
    /// the half in which the home team bats, or Middle to Bottom, which closes the inning). The
    /// count, outs and bases are cleared, and a tired pitcher of the user's that takes the field
    /// next is offered a change; the turn goes on only to simulate the other team's half,
    /// otherwise this session ends and the game is saved for whoever bats next.
    /// </summary>
    private void NextHalfInning()
    {
        if (activeGame.IsGameNowOver())
        {
            EndGame();
            return;
        }
        ScoreboardData scoreboard = activeGame.Scoreboard;
        if (scoreboard.InningHalf == EInningHalf.Bottom)
        {
            scoreboard.Inning++;
            scoreboard.InningHalf = EInningHalf.Top;
        }
        scoreboard.Outs = 0;
        scoreboard.Balls = 0;
        scoreboard.Strikes = 0;
        scoreboard.PlayerOnFirst = ScoreboardData.EMPTY_BASE;
        scoreboard.PlayerOnSecond = ScoreboardData.EMPTY_BASE;
        scoreboard.PlayerOnThird = ScoreboardData.EMPTY_BASE;
        activeGame.CurrentInningLog = new InningLogEntry();
        TeamData fielding = activeGame.FieldingTeam;
        if (fielding.UserID == AppManager.Instance.UserData.ID && (baseballSim.IsPitcherOnTeamFatiguing(fielding) || baseballSim.IsPitcherOnTeamStruggling(fielding)))
        {
            SetState(STATE_SHOW_PITCHER_STATUS);
            return;
        }
        ContinueToNextHalf();
    }

    /// <summary>
    /// The other team's half is simulated now, or this session ends.
    /// </summary>
    private void ContinueToNextHalf()
    {
        ScoreboardData scoreboard = activeGame.Scoreboard;
        if (activeGame.BattingTeam.UserID != AppManager.Instance.UserData.ID && ShouldHalfInningBeSimulated(scoreboard.Inning, scoreboard.InningHalf))
        {
            SetState(STATE_SHOW_START_OF_INNING);
        }
        else
        {
            SetState(STATE_END_OF_CURRENT_SESSION);
        }
    }

    /// <summary>
    /// The other team's half inning, played out by the rules from the ratings, plate appearance by
    /// plate appearance; fouls are rolled again.
    /// </summary>
    private void SimulateHalfInning()
    {
        int inningsPlayed = AppManager.Instance.UserData.UserStatData.InningsPlayed;
        for (int plays = 0; plays < 100 && activeGame.Scoreboard.Outs < 3 && !activeGame.IsGameNowOver(); plays++)
        {
            fieldingManager.Reset();
            PlayerData pitcher = fieldingManager.Pitcher.Data;
            PlayerData batter = fieldingManager.Batter.Data;
            baseballSim.ComputeAndSetAtBatExpectedStyle(pitcher, batter, inningsPlayed);
            if (baseballSim.atBatExpectedStyle == BaseballSim.ETypicalAtBatEnding.Strikeout)
            {
                baseballSim.ForceHitResultToStrikeout();
            }
            else if (baseballSim.atBatExpectedStyle == BaseballSim.ETypicalAtBatEnding.Walk)
            {
                baseballSim.ForceHitResultToWalk();
            }
            else
            {
                do
                {
                    baseballSim.DetermineHitResult(pitcher, batter, UnityEngine.Random.Range(-40f, 40f), inningsPlayed, true);
                }
                while (baseballSim.IsHitResultAFoul());
            }
            baseballSim.UpdateGameStatusAtEndOfPlay(batter);
            baseballSim.UpdateInningLogLastFewPlaysEntry(batter);
        }
        fieldingManager.Reset();
    }

    /// <summary>
    /// The start-of-turn choices follow one another in Start's order; after the last one the
    /// user's first turn is set up, and a saved hit result is played out or the inning starts.
    /// </summary>
    private void ContinueOpening(int finishedState)
    {
        int[] steps = { STATE_SHOW_START_OF_GAME_ICE_WRAP_CHOICE, STATE_SHOW_HANDICAP_CHOICE, STATE_SHOW_DO_YOU_WANT_TO_BUY_PRIME_EVENT_BATTING_BOOST, STATE_SHOW_MATCHUP_SCREEN };
        for (int i = Array.IndexOf(steps, finishedState) + 1; i < steps.Length; i++)
        {
            if ((steps[i] == STATE_SHOW_HANDICAP_CHOICE && activeGame.IsHandicapChoiceAllowed()) ||
                (steps[i] == STATE_SHOW_DO_YOU_WANT_TO_BUY_PRIME_EVENT_BATTING_BOOST && activeGame.IsBattingBoostChoiceAllowed()) ||
                (steps[i] == STATE_SHOW_MATCHUP_SCREEN && activeGame.IsAutoMatchupScreenAppropriate()))
            {
                SetState(steps[i]);
                return;
            }
        }
        activeGame.UserTeam.FirstTurnUpdate = true;
        if (activeGame.DataSavedWhenHitResultDetermined)
        {
            UpdateGameDataPerPreviouslySavedHitResult();
        }
        else
        {
            SetState(STATE_SHOW_START_OF_INNING);
        }
    }

    private void EndGame()
    {
        activeGame.Complete = true;
        SetState(STATE_SHOW_END_OF_GAME);
    }

    private void LeaveToMenus()
    {
        Stop();
        Application.LoadLevel("Shell");
    }

    /// <summary>
    /// The HUD's exit: resign, or back to the menus with the game as last saved.
    /// </summary>
    private void ExitPressed()
    {
        HUDController.Instance.Show2ChoicesPopup(Zenmetor.Localization.Strings.GetString("Leave this game?"), Zenmetor.Localization.Strings.GetString("Resign"),
            Zenmetor.Localization.Strings.GetString("Main Menu"), ResignAndLeave, LeaveToMenus);
    }

    /// <summary>
    /// The popups under the exit's are closed unanswered, so that the resigned game does not play
    /// on to an end of its own.
    /// </summary>
    private void ResignAndLeave()
    {
        HUDController.Instance.CloseAllPopups();
        GameActions.GameActions.ResignFromGame(activeGame, LeaveToMenus);
    }

    /// <summary>
    /// The tutorial's steps after each play.
    /// </summary>
    private void AfterTutorialPlay()
    {
        // A lesson is passed by a hit (hitting, then crushing a fastball), the second one by
        // taking a walk; any other end of the at bat is tried again.
        BaseballSim.EHitResult result = baseballSim.hitResult;
        int step = activeGame.TutorialStep;
        bool bHit = didHit && (result == BaseballSim.EHitResult.DoubleRunnersTwoBases || result == BaseballSim.EHitResult.SingleRunnersTwoBases);
        if ((step == 1 && result == BaseballSim.EHitResult.Walk) || (step != 1 && bHit))
        {
            activeGame.TutorialStep++;
            iTutorialAttemptsOnThisStep = 0;
            SetState(SHOW_TUTORIAL_DIALOG_FOR_CURRENT_STEP);
        }
        else if (IsPlateAppearanceEndingOnThisPitch() || (didHit && !baseballSim.IsHitResultAFoul()))
        {
            iTutorialAttemptsOnThisStep++;
            SetState(SHOW_TUTORIAL_TRY_AGAIN_DIALOG);
        }
        else
        {
            NextPitch();
        }
    }

    /// <summary>
    /// Works out the pitch's trajectory to the target for the pitcher's hand and arm rating.
    /// bInit marks the warm-up pass in Start.
    /// </summary>
    private void ThrowPitch(int iHorizontalTarget, int iVerticalTarget, EPitchType pitchType, EHandedness pitcherHandedness, int armRating, bool bInit)
    {
        float mph = PITCH_SPEEDS_MPH[(int)pitchType] * (1f + (armRating - 5) * GAMEPLAY_PITCH_SPEED_OFFSET_FOR_ARM_RATING);
        fSpeedCurrentPitch = Mathf.RoundToInt(mph);
        fCurrentPitchFeetPerSecondUsedInGameplay = mph * 5280f / 3600f * GAMEPLAY_PITCH_SPEED_MULTIPLIER;

        // The pitcher misses his target by up to a quarter foot with the best control, and by
        // nearly a foot with the worst; in the tutorial he hits it, as its lessons plan.
        float spread = bInit || activeGame.IsTutorial ? 0f : 0.25f + (PlayerData.MAX_RATING - fieldingManager.Pitcher.Data.ControlRating) * 0.07f;
        float[] targetX = { -0.55f, 0f, 0.55f, -3f, 3f };
        float[] targetY = { 3.2f, 2.5f, 1.8f };
        targetWorldPoint = new Vector3(targetX[iHorizontalTarget] + UnityEngine.Random.Range(-spread, spread), targetY[iVerticalTarget] + UnityEngine.Random.Range(-spread, spread), 0f);
        targetPitchType = pitchType;

        Vector3 release = new Vector3(pitcherHandedness == EHandedness.Left ? 1.5f : -1.5f, 6f, RELEASE_DISTANCE);
        Vector3 mitt = targetWorldPoint + (targetWorldPoint - release) * (CATCHER_DISTANCE / RELEASE_DISTANCE);
        targetTrajectory = new List<Vector3>();
        for (int i = 0; i <= 20; i++)
        {
            targetTrajectory.Add(release + (mitt - release) * (i / 20f));
        }
        targetTime = (RELEASE_DISTANCE + CATCHER_DISTANCE) / fCurrentPitchFeetPerSecondUsedInGameplay;
        targetVelocity = (mitt - release) * (1f / targetTime);
        targetRotationAxis = Vector3.up;
        targetRotationSpeed = pitchType == EPitchType.Fastball ? 1500f : 2500f;
    }

    private void Hit()
    {
        if (didSwing)
        {
            return;
        }
        didSwing = true;
        if (OnSwing != null)
        {
            OnSwing();
        }
        // A bunter holds the bat out, so he is always on time.
        swingTiming = isBunting ? 0f : fieldingManager.Ball.CurrentTime() + timeInTheMitt - PitchTimeAtPlate();
        bSwungTooEarly = swingTiming < -BaseballSim.SWING_TIMING_WINDOW;
        bSwungTooLate = swingTiming > BaseballSim.SWING_TIMING_WINDOW;
        bSwungAtBadPitch = !IsPitchInStrikeZone();
        bool bOutOfReach = isPitchout || isIntentionalWalk || isHitByPitch || baseballSim.hitResult == BaseballSim.EHitResult.WildPitch;
        // An on-time swing at a pitch out of the zone misses.
        bContactPending = !bSwungTooEarly && !bSwungTooLate && !bOutOfReach && !bSwungAtBadPitch;
        bFoulTip = (bSwungTooEarly || bSwungTooLate) && !bOutOfReach && Mathf.Abs(swingTiming) < 1.5f * BaseballSim.SWING_TIMING_WINDOW;
    }

    private bool WasPitchAStrike()
    {
        if (didSwing)
        {
            return true;
        }
        return !isPitchout && !isIntentionalWalk && !isHitByPitch && IsPitchInStrikeZone();
    }

    private bool WasItAFoulTip()
    {
        return bFoulTip;
    }

    private bool DidBatterSwingAndMiss()
    {
        return didSwing && !didHit;
    }

    private string GetWherePitchMissedString()
    {
        if (targetWorldPoint.y > STRIKE_ZONE_TOP)
        {
            return Zenmetor.Localization.Strings.GetString("Too High");
        }
        if (targetWorldPoint.y < STRIKE_ZONE_BOTTOM)
        {
            return Zenmetor.Localization.Strings.GetString("Too Low");
        }
        // A right-handed batter stands on the catcher's left.
        bool bLeftSide = targetWorldPoint.x < 0f;
        bool bBatterOnLeft = fieldingManager.Batter.Data.Handedness != EHandedness.Left;
        return Zenmetor.Localization.Strings.GetString(bLeftSide == bBatterOnLeft ? "Inside" : "Outside");
    }

    private bool IsHitAWideFoulThatWontBeCaught()
    {
        return baseballSim.hitResult == BaseballSim.EHitResult.Foul || baseballSim.hitResult == BaseballSim.EHitResult.FoulBunt;
    }

    private bool IsCameraRelativeHitAngleNearCornersOfField()
    {
        return Mathf.Abs(baseballSim.fCameraRelativeHitAngle) > 30f;
    }

    private bool ShouldHalfInningBeSimulated(int inning, EInningHalf inningHalf)
    {
        if (activeGame.IsTutorial || (activeGame.Matchup != MatchType.Simulation && activeGame.Matchup != MatchType.ShortSimulation &&
            activeGame.Matchup != MatchType.PlayoffSimulation && activeGame.Matchup != MatchType.LeagueSimulation &&
            activeGame.Matchup != MatchType.TournamentSimulation && activeGame.Matchup != MatchType.PrimeEventSimulation))
        {
            return false;
        }
        TeamData batting = inningHalf == EInningHalf.Top ? activeGame.VisitingTeam : activeGame.HomeTeam;
        return bUserWantsToAutoSimOneTurn || batting.UserID != AppManager.Instance.UserData.ID;
    }

    private void DisplayInfieldPositioningMessageIfAppropriate()
    {
        if (fieldingManager.defenseTypeInfield == FieldingManager.DefenseType.InfieldIn)
        {
            HUDController.Instance.ShowSmallText(Zenmetor.Localization.Strings.GetString("The Infield is In!"), true);
            bNeedToDismissDefendingPositioningMessage = true;
        }
    }

    private float ComputePrePlayCrowdVolume()
    {
        float volume = 0.2f;
        for (int iBase = 1; iBase <= 3; iBase++)
        {
            if (activeGame.ManOnBase(iBase))
            {
                volume += 0.1f;
            }
        }
        if (activeGame.Scoreboard.Inning >= 7 && Mathf.Abs(activeGame.Scoreboard.HomeTeamScore - activeGame.Scoreboard.VisitingTeamScore) <= 1)
        {
            volume += 0.2f;
        }
        return Mathf.Min(volume, 1f);
    }

    private float ComputeHitBallBackgroundCrowdVolumeChange(out bool bNeedToRampUpCrowd)
    {
        bNeedToRampUpCrowd = !baseballSim.WasMostRecentContactHitPoorly();
        if (baseballSim.WasMostRecentContactHitWell())
        {
            return 0.3f;
        }
        return bNeedToRampUpCrowd ? 0.1f : -0.1f;
    }

    private void PlayOrganRallyIfAppropriate()
    {
        // The rally plays once for a batter with a runner in scoring position.
        if (!bRestrictOrganCheerForNextBatter && (activeGame.ManOnBase(2) || activeGame.ManOnBase(3)))
        {
            soundManager.PlayAudioSource(AudioCrowdMediumCheer, 0.5f, ComputePrePlayCrowdVolume());
            bRestrictOrganCheerForNextBatter = true;
        }
    }

    private void HaveCrowdReactToError(bool bBigReaction)
    {
        soundManager.PlayAudioSource(bBigReaction ? AudioCrowdBigCheer : AudioCrowdSurprise, 0.1f, soundManager.CrowdCurrentVolume() + 0.2f);
    }

    /// <summary>
    /// iBase is 1 to 3 for the bases and 4 for home.
    /// </summary>
    private void PlayUmpSafeOrOutCallAsNeededWhenBallAtBase(int iBase)
    {
        if (IsThrowForAnOut())
        {
            soundManager.PlayUmpOutAfterBriefDelay(Vector3.zero);
        }
    }

    private void PlayCrowdReactionToSafeOrOutCallAsNeededWhenBallAtBase(int iBase)
    {
        if (IsThrowForAnOut())
        {
            soundManager.PlayAudioSource(AudioCrowdGroan, 0.3f, soundManager.CrowdCurrentVolume());
        }
        else
        {
            soundManager.PlayAudioSource(AudioCrowdSmallCheer, 0.3f, soundManager.CrowdCurrentVolume());
        }
    }

    private void PlayPostPlayAnnouncerSound(BaseballSim.EHitResult result, int runsScored, bool bDoublePlayPossible, int outsGained)
    {
        if (outsGained > 1)
        {
            soundManager.PlayAnnouncerOhMy(Vector3.zero, bDoublePlayPossible);
        }
        else if (runsScored > 0)
        {
            soundManager.PlayAnnouncerItsAHitAfterBriefDelay(Vector3.zero);
        }
    }

    private void PlayPostPlayCrowdSoundsAndAdjustVolume(BaseballSim.EHitResult result, int runsScored, int outsGained)
    {
        if (runsScored > 0)
        {
            soundManager.PlayAudioSource(AudioCrowdBigCheer, 0.1f, Mathf.Min(0.4f + 0.2f * runsScored, 1f));
        }
        else if (outsGained > 0)
        {
            soundManager.PlayAudioSource(AudioCrowdGroan, 0.1f, soundManager.CrowdCurrentVolume());
        }
        soundManager.SetBackgroundCrowdVolumeGradual(ComputePrePlayCrowdVolume(), false);
    }

    private void PlayPostPlayStingerIfAppropriate(int runsScored, int outsGained)
    {
        if (runsScored >= 2 || outsGained >= 2)
        {
            soundManager.PlayLongPostPlayStinger(Vector3.zero);
        }
    }

    /// <summary>
    /// Saves the game as it is when the hit result is determined, with that result, so a reload
    /// replays it for its at bat on the board of that moment.
    /// </summary>
    private void StoreGameHitResult()
    {
        if (activeGame.IsTutorial)
        {
            return;
        }
        activeGame.DataSavedWhenHitResultDetermined = true;
        activeGame.SavedHitResult = baseballSim.hitResult;
        GameActions.GameActions.SaveGame(activeGame, null);
    }

    private void StoreGameSilent(bool bForce)
    {
        // The tutorial game is never saved. Unless forced, a background save waits for a quiet
        // moment rather than queue behind requests still out.
        if (!activeGame.IsTutorial && (bForce || GameServer.GameServerManager.Instance.ActiveRequests == 0))
        {
            GameActions.GameActions.SaveGame(activeGame, null);
        }
    }

    private void StoreGameToServer()
    {
        activeGame.GiveTurnToNextBattingTeam();
        SetState(STATE_WAITING_FOR_SERVER_RESPONSE);
        if (activeGame.IsTutorial)
        {
            LeaveToMenus();
            return;
        }
        GameActions.GameActions.SaveGame(activeGame, LeaveToMenus);
    }

    private void UpdateGameDataPerPreviouslySavedHitResult()
    {
        baseballSim.hitResult = activeGame.SavedHitResult;
        activeGame.DataSavedWhenHitResultDetermined = false;
        SetState(STATE_END_OF_PLAY);
    }

    private void UpdateGameDataAsNeededIfUserDataHasChanged()
    {
        UserData user = AppManager.Instance.UserData;
        TeamData team = activeGame.UserTeam;
        if (activeGame.IsTutorial || team.UserID != user.ID)
        {
            return;
        }
        team.Name = user.Name;
        team.ClubName = user.LastKnownClubName;
        team.Uniform = user.ActiveUniform;
        if (user.UpgradesOwned != null)
        {
            team.UpgradesOwned = user.UpgradesOwned;
        }
    }

    private void UpdateLeaderboardEntriesForUserRunsAndHits(InningLogEntry inningLog, bool bGameOver)
    {
        // Called as the half inning ends: the team that batted is the user's when its half was
        // played rather than simulated.
        TeamData batting = activeGame.BattingTeam;
        if (activeGame.IsTutorial || batting.UserID != AppManager.Instance.UserData.ID || ShouldHalfInningBeSimulated(activeGame.Scoreboard.Inning, activeGame.Scoreboard.InningHalf))
        {
            return;
        }
        if (inningLog.RunsCount > 0)
        {
            Persistence.Leaderboard.UpdateLeaderboardData("Runs", inningLog.RunsCount, null);
        }
        if (inningLog.HitsCount > 0)
        {
            Persistence.Leaderboard.UpdateLeaderboardData("Hits", inningLog.HitsCount, null);
        }
    }







    /// <summary>
    /// Marks complete the configured achievements that the user's record has reached; returns
    /// whether the user's achievement data changed and needs saving.
    /// </summary>
    public bool UpdateUserAchievementsAsAppropriate(bool bGameOver)
    {
        UserData user = AppManager.Instance.UserData;
        bool bChanged = false;
        foreach (AchievementConfig achievement in AppManager.Instance.Configuration.Achievements)
        {
            if (achievement.IsReachedBy(user.UserStatData) && !user.UserAchievementData.Items.Exists(item => item.ID == achievement.ID))
            {
                user.UserAchievementData.Items.Add(new UserAchievement { ID = achievement.ID, Complete = true });
                bChanged = true;
            }
        }
        return bChanged;
    }

    private void BuntAction()
    {
        isBunting = true;
        StartAtBatOrPitch();
    }

    private void HitAwayAction()
    {
        isBunting = false;
        StartAtBatOrPitch();
    }

    private void StealAction()
    {
        isStealing = true;
        StartAtBatOrPitch();
    }

    private void PinchHitAction()
    {
        SetState(STATE_SHOW_PINCH_HITTER_SELECTION);
    }

    private void PinchRunAction()
    {
        SetState(STATE_SHOW_PINCH_RUNNER_SELECTION);
    }

    private void ChangePinchHitterSelectionChoice1()
    {
        PinchHit(pinchHitter1);
    }

    private void ChangePinchHitterSelectionChoice2()
    {
        PinchHit(pinchHitter2);
    }

    private void ChangePinchHitterSelectionKeepGoing()
    {
        SetState(STATE_SHOW_CHOOSE_STRATEGY_DIALOG);
    }

    private void ChangePinchRunnerSelectionChoice1()
    {
        PinchRun(pinchHitter1);
    }

    private void ChangePinchRunnerSelectionChoice2()
    {
        PinchRun(pinchHitter2);
    }

    private void ChangePitcherAction()
    {
        SetState(STATE_SHOW_PITCHER_SELECTION);
    }

    private void ChangePitcherKeepGoing()
    {
        ContinueToNextHalf();
    }

    private void ChangePitcherUseEnergyDrink()
    {
        // A drink takes the pitcher's innings and runs off him: he is as fresh as when he came in.
        UseConsumable("Energy Drink");
        TeamData team = activeGame.FieldingTeam;
        team.CurrentPitcherInningsPitched = 0;
        team.CurrentPitcherRunsAllowed = 0;
        ContinueToNextHalf();
    }

    private void ChangePitcherPurchaseAndUseEnergyDrink()
    {
        BuyConsumable("Energy Drink", ChangePitcherUseEnergyDrink, TransitionToShowPitcherStatus);
    }

    private void ChangePitcherSelectionChoice1()
    {
        ChangePitcher(baseballSim.GetIDForChangePitcher(true));
    }

    private void ChangePitcherSelectionChoice2()
    {
        ChangePitcher(baseballSim.GetIDForChangePitcher(false));
    }

    private void ChangePitcherSelectionKeepGoing()
    {
        ContinueToNextHalf();
    }

    private void UseIceWrap()
    {
        UseConsumable("Ice Wrap");
        IceWrapTheStarter();
    }

    private void UseFreeIceWrap()
    {
        IceWrapTheStarter();
    }

    private void PurchaseAndUseIceWrap()
    {
        BuyConsumable("Ice Wrap", UseIceWrap, TransitionToShowStartOfGameIceWrapChoice);
    }

    private void ClubPurchaseAction()
    {
        // The club's shared ice wraps pay for this one.
        Dictionary<string, int> inventory = AppManager.Instance.UserData.userClubData.club.inventory;
        inventory["Club Ice Wrap"] = inventory["Club Ice Wrap"] - 1;
        IceWrapTheStarter();
    }

    private void EnableHandicap()
    {
        // The weaker team bats with the strongest boost for this game.
        BattingBoost[] boosts = AppManager.Instance.Configuration.BattingBoosts;
        activeGame.UserTeam.BattingBoostID = boosts[boosts.Length - 1].ID;
        ContinueOpening(STATE_SHOW_HANDICAP_CHOICE);
    }

    private void OnAutoMatchupComplete()
    {
        ContinueOpening(STATE_SHOW_MATCHUP_SCREEN);
    }

    private void OnBattingBoost1Selected()
    {
        BuyBattingBoost(0);
    }

    private void OnBattingBoost2Selected()
    {
        BuyBattingBoost(1);
    }

    private void OnBattingBoost3Selected()
    {
        BuyBattingBoost(2);
    }

    private void OnBattingBoost3ClubSelected()
    {
        UserClubData clubData = AppManager.Instance.UserData.userClubData;
        int owned;
        if (!clubData.UserHasValidClubData() || !clubData.club.inventory.TryGetValue("Club Batting Boost", out owned) || owned <= 0)
        {
            BuyBattingBoost(2);
            return;
        }
        clubData.club.inventory["Club Batting Boost"] = owned - 1;
        SetBattingBoost(AppManager.Instance.Configuration.BattingBoosts[2]);
    }

    private void OnPrimeBoost1SelectedCVA()
    {
        WatchVideoForBattingBoost(0);
    }

    private void OnPrimeBoost2SelectedCVA()
    {
        WatchVideoForBattingBoost(1);
    }

    private void OnPrimeBoost3SelectedCVA()
    {
        WatchVideoForBattingBoost(2);
    }

    private void OnBattingBoostChoiceComplete()
    {
        ContinueOpening(STATE_SHOW_DO_YOU_WANT_TO_BUY_PRIME_EVENT_BATTING_BOOST);
    }

    private void DecideRunnerGoChoiceAndUpdateStates()
    {
        Time.timeScale = 1f;
        bExtraBaseChoiceMade = true;
        // A runner of average speed makes it half the time, a tagging runner more often; each
        // speed point is worth 7%.
        float chance = 0.5f + 0.07f * (playerRunnerForDecision.SpeedRating - 5) + (iBasesGainedByRunnersBeforeExtraBaseChoice == 0 ? 0.15f : 0f);
        baseballSim.hitResult = UnityEngine.Random.Range(0f, 1f) < chance ? BaseballSim.EHitResult.SafeGoingForExtraBase : BaseballSim.EHitResult.OutGoingForExtraBase;
        StoreGameHitResult();
        fieldingManager.StartBaserunnersAfterBallHit();
        SetState(STATE_WAITING_FOR_KEY_RUNNER_TO_COMPLETE);
    }

    private void DecideRunnerStayChoice()
    {
        Time.timeScale = 1f;
        bExtraBaseChoiceMade = true;
        AfterPlay();
    }

    private void OnPostPitchTextDone()
    {
        if (state == STATE_POST_PITCH && !IsPlateAppearanceEndingOnThisPitch())
        {
            NextPitch();
        }
    }

    private void DismissStartOfGamePopup()
    {
        ContinueOpening(STATE_SHOW_START_OF_GAME_ICE_WRAP_CHOICE);
    }

    private void DismissHandicapPopup()
    {
        ContinueOpening(STATE_SHOW_HANDICAP_CHOICE);
    }

    private void DismissStartOfInningPopup()
    {
        // A new half starts with no play behind it, whatever the warm-up pass of Start rolled.
        baseballSim.ResetHitResult();
        SetState(STATE_SHOW_PITCHER_INFO);
    }

    private void DismissPitcherPopup()
    {
        SetState(STATE_SHOW_BATTER_INFO);
    }

    private void DismissBatterPopup()
    {
        SetState(IsAnyStrategyChoiceOffered() ? STATE_SHOW_CHOOSE_STRATEGY_DIALOG : STATE_PRE_AT_BAT);
    }

    private void DismissTutorialPopup()
    {
        if (activeGame.TutorialStep > 2)
        {
            LeaveToMenus();
            return;
        }
        // Each lesson starts from a fresh count with the bases empty.
        ScoreboardData scoreboard = activeGame.Scoreboard;
        scoreboard.Balls = 0;
        scoreboard.Strikes = 0;
        scoreboard.PlayerOnFirst = ScoreboardData.EMPTY_BASE;
        scoreboard.PlayerOnSecond = ScoreboardData.EMPTY_BASE;
        scoreboard.PlayerOnThird = ScoreboardData.EMPTY_BASE;
        baseballSim.ResetHitResult();
        SetState(STATE_PRE_AT_BAT);
    }

    private void DismissTutorialTryAgainPopup()
    {
        SetState(SHOW_TUTORIAL_DIALOG_FOR_CURRENT_STEP);
    }

    private void DismissTakingOffBuntConfirmationPopup()
    {
        isBunting = false;
        NextPitch();
    }

    private void DismissPitchingChangeConfirmationPopup()
    {
        ContinueToNextHalf();
    }

    private void DismissPinchRunnerChangeConfirmationPopup()
    {
        NextPitch();
    }

    private void DismissUpdatedScorePopup()
    {
        bScoreShownForPlay = true;
        AfterPlay();
    }

    private void DismissEndOfInningPopup()
    {
        // The half's saves land before the next half's or the end of the game's saves are sent.
        StartCoroutine(WaitForActiveRequests(NextHalfInning));
    }




    private void DismissNotYourTurnPopup()
    {
        LeaveToMenus();
    }

    private void DismissDebugInfoPopup()
    {
        SetState(STATE_PRE_PITCH);
    }

    private void TransitionToShowStartOfGameIceWrapChoice()
    {
        SetState(STATE_SHOW_START_OF_GAME_ICE_WRAP_CHOICE);
    }

    private void TransitionToDoYouWantToBuyAnIceWrap()
    {
        SetBuyPrice("Ice Wrap");
        SetState(STATE_SHOW_DO_YOU_WANT_TO_BUY_AN_ICE_WRAP);
    }

    private void TransitionToDoYouWantToBuyAnEnergyDrink()
    {
        SetBuyPrice("Energy Drink");
        SetState(STATE_SHOW_DO_YOU_WANT_TO_BUY_AN_ENERGY_DRINK);
    }

    private void TransitionToShowPitcherStatus()
    {
        SetState(STATE_SHOW_PITCHER_STATUS);
    }

    private void TransitionToNotYourTurn()
    {
        SetState(STATE_NOT_YOUR_TURN);
    }

    /// <summary>
    /// The device keeps the user's answer to the rating prompt, which is then not asked again.
    /// </summary>
    private const string RATE_GAME_ANSWER_KEY = "RateGameAnswer";

    /// <summary>
    /// A won prime event game that the event counted adds the points of the new winning streak to
    /// the event's leaderboard (tagged with the event ID).
    /// </summary>
    private void UpdateUserPrimeEventLeaderboardData()
    {
        UserPrimeEventData data = AppManager.Instance.UserData.PrimeEventData;
        if (data.Rounds.Exists(round => round.GameID == activeGame.ID))
        {
            Persistence.Leaderboard.UpdateLeaderboardData(activeGame.CompetitionID,
                AppManager.Instance.Configuration.PrimeEventConfig.GetScoreForPrimeEventWinningStreakLen(data.OverallWinStreakIndex), null);
        }
        UpdateUserLeaderboardRank();
    }

    /// <summary>
    /// The user's standing in the prime event is its record (score, streak and rounds), saved with
    /// the progression; the server ranks the leaderboard's points itself.
    /// </summary>
    private void UpdateUserLeaderboardRank()
    {
        AppManager.Instance.UserData.SaveManagedUserData(new List<string>() { "PrimeEventData" }, UserProgressionSaveComplete);
    }

    private void SaveUserBracketPlayoffToServer()
    {
        AppManager.Instance.UserData.SaveManagedUserData(new List<string>() { "BracketTournamentData" }, UserProgressionSaveComplete);
    }

    /// <summary>
    /// The user's record in the league is written when the user is in it, then the progression.
    /// </summary>
    private void SaveLeagueInfoForLeagueAndLocalUserToServer(string leagueID)
    {
        Action saveProgression = () => AppManager.Instance.UserData.SaveManagedUserData(null, UserProgressionSaveComplete);
        LeagueData league = AppManager.Instance.UserData.LeagueList.Get(leagueID);
        if (league != null && league.GetLeagueUserDataForID(null) != null)
        {
            GameActions.LeagueActions.UpdateLeagueUserData(league, saveProgression);
        }
        else
        {
            saveProgression();
        }
    }

    private void UpdateAndSaveUserDataForRewardTypeToServer()
    {
        GameActions.AwardActions.AwardRewardWithSave(reward, () => SetState(STATE_SHOW_REWARDS_AND_PROGRESSION_STATUS));
    }

    private void UpdateAndSaveUserDataProgressionLevelUpRewardsToServer()
    {
        GameActions.AwardActions.AwardRewardsWithSave(progressionRewards, () => SetState(STATE_SHOW_PROGRESSION_CHAMPIONSHIP_AND_REWARDS));
    }

    private void DismissEndOfGamePopup()
    {
        SetState(STATE_UPDATE_STATS_FOR_USER_TEAM_AND_PLAYERS);
    }

    private void DismissGamePrizeAndProgressionInfoPopup()
    {
        UserProgressionData upd = AppManager.Instance.UserData.UserProgressionData;
        if (upd.JustWonPlayoffsAndGotPromoted || upd.JustWonPlayoffsForHighestDivChampionship)
        {
            SetState(DETERMINE_AND_SAVE_PROGRESSION_CHAMPIONSHIP_REWARDS);
        }
        else
        {
            ShowEndOfGameOffer();
        }
    }

    private void DismissPostLevelUpProgressionRewardsInfoPopup()
    {
        ShowEndOfGameOffer();
    }

    /// <summary>
    /// After the prizes, the offer that fits the game: a tournament game just lost may be played
    /// again, a game between people may be followed by a rematch, a win asks for a rating until the
    /// device has an answer. Otherwise the final score stays up until the user leaves.
    /// </summary>
    private void ShowEndOfGameOffer()
    {
        BracketTournamentData btd = AppManager.Instance.UserData.BracketTournamentData;
        BracketTournamentRoundData round = btd.GetRoundDataFromIndex(btd.RoundIndex);
        if (btd.Complete && round != null && round.GameID == activeGame.ID)
        {
            SetState(STATE_SHOW_DO_YOU_WANT_TO_BUY_ANOTHER_CHANCE_IN_TOURNAMENT_GAME);
        }
        else if (activeGame.Matchup == MatchType.Friend || activeGame.Matchup == MatchType.RandomOpponent || activeGame.Matchup == MatchType.Rematch)
        {
            SetState(STATE_SHOW_DO_YOU_WANT_A_REMATCH);
        }
        else if (activeGame.DidCurrentUserWon() && !PlayerPrefs.HasKey(RATE_GAME_ANSWER_KEY))
        {
            SetState(STATE_SHOW_RATE_DIALOG);
        }
        else
        {
            SetState(STATE_NOT_YOUR_TURN);
        }
    }

    /// <summary>
    /// A new game against the same opponent, played at once; the rematch offer ends when the
    /// opponent is not found.
    /// </summary>
    private void CreateARematch()
    {
        string opponentId = activeGame.OpponentTeam.UserID;
        GameActions.GameActions.CreateRematchGame(opponentId, (id, game) =>
        {
            if (game != null)
            {
                PlayNewGame(game);
            }
            else
            {
                SetState(STATE_NOT_YOUR_TURN);
            }
        });
    }

    /// <summary>
    /// Buys the lost game back at the round's replay cost. With too little currency the action
    /// shows the not-enough-currency dialog and leaves the tournament over: the offer is made again.
    /// </summary>
    private void TryToRestartTournamentGame()
    {
        BracketTournamentData btd = AppManager.Instance.UserData.BracketTournamentData;
        GameActions.TournamentActions.RestartTournamentGameForCurrency(btd, RecreateTournamentGame);
        if (btd.Complete)
        {
            SetState(STATE_SHOW_DO_YOU_WANT_TO_BUY_ANOTHER_CHANCE_IN_TOURNAMENT_GAME);
        }
    }

    private void DontRestartTournamentGame()
    {
        SetState(STATE_NOT_YOUR_TURN);
    }

    /// <summary>
    /// A tournament video watched to its end takes the loss back for free; when none is available
    /// or it is not watched to its end, the offer is made again.
    /// </summary>
    private void RestartTournamentGameForFree()
    {
        if (!AppManager.Instance.IsVideoForItemAvailable(VideoRewardType.Tournament))
        {
            SetState(STATE_SHOW_DO_YOU_WANT_TO_BUY_ANOTHER_CHANCE_IN_TOURNAMENT_GAME);
            return;
        }
        AppManager.Instance.PlayVideoForItem(VideoRewardType.Tournament, rewarded =>
        {
            if (!rewarded)
            {
                SetState(STATE_SHOW_DO_YOU_WANT_TO_BUY_ANOTHER_CHANCE_IN_TOURNAMENT_GAME);
                return;
            }
            BracketTournamentData btd = AppManager.Instance.UserData.BracketTournamentData;
            BracketTournamentRoundData round = btd.GetRoundDataFromIndex(btd.RoundIndex);
            round.Losses--;
            round.FinalScoreUserMostRecentGame = 0;
            round.FinalScoreOpponentMostRecentGame = 0;
            btd.Complete = false;
            GameActions.StoreActions.SaveAttributes(new List<string>() { "BracketTournamentData", "MiscUserData" }, RecreateTournamentGame);
        });
    }

    /// <summary>
    /// The round's opponent again, in a new game (the round's game from now on) played at once.
    /// </summary>
    private void RecreateTournamentGame()
    {
        BracketTournamentData btd = AppManager.Instance.UserData.BracketTournamentData;
        BracketTournamentRoundData round = btd.GetRoundDataFromIndex(btd.RoundIndex);
        UserData opponent = new UserData()
        {
            ID = round.OpponentId, Name = round.OpponentName, LastKnownClubName = round.OpponentClubName,
            RosterData = round.RosterData, UpgradesOwned = round.OpponentUpgradesOwned, Gameplan = round.OpponentGameplan,
            ActiveUniform = round.OpponentUniform, UserProgressionData = round.OpponentUserProgressionData
        };
        GameActions.GameActions.RecreateTournamentGameForRestart(AppManager.Instance.UserData, opponent, PlayNewGame);
    }

    private void PlayNewGame(GameData game)
    {
        Stop();
        Loading.LoadGameplay(game, Loading.LoadFrom.MAINMENU);
    }

    /// <summary>
    /// No store exists to rate the game in: the answer is kept and the game moves on.
    /// </summary>
    private void ILikeItAction()
    {
        PlayerPrefs.SetString(RATE_GAME_ANSWER_KEY, "LikeIt");
        SetState(STATE_NOT_YOUR_TURN);
    }

    private void RateNotThisVersionAction()
    {
        PlayerPrefs.SetString(RATE_GAME_ANSWER_KEY, "NotThisVersion");
        SetState(STATE_NOT_YOUR_TURN);
    }

    /// <summary>
    /// With the user's record saved, the game is saved finished and counted for the user's team,
    /// so that opening it again counts nothing twice; the competition and progression follow.
    /// </summary>
    private void UserStatsSaveComplete()
    {
        GameActions.GameActions.SaveGame(activeGame, () => SetState(STATE_UPDATE_PROGRESSION_DATA_FOR_USER));
    }

    private void UserProgressionSaveComplete()
    {
        SetState(STATE_UPDATE_USER_REWARDS);
    }
}
