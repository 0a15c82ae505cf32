// Stand-in for the fielding manager that animates fielders, runners and the ball; here it keeps their state and times the play.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps who pitches and who bats, the ball, which fielder has it, and whether fielders and
/// runners are moving. It moves the ball along its flight and lets the pitcher's windup run out
/// each frame. A hit ball comes down where its flight ends: it is caught, or lands and is fielded
/// by the nearest fielder after a moment, who throws to the base the play calls for; each of these
/// is reported to GameplayManager through its fielding fields, as the fielders do in the game.
/// </summary>
public class FieldingManager : MonoBehaviour
{
    /// <summary>
    /// Fielders in scorebook order (pitcher 1 to right field 9, less one), so indexes above 5 are
    /// outfielders.
    /// </summary>
    public enum DefensePosition
    {
        Pitcher,
        Catcher,
        FirstBase,
        SecondBase,
        ThirdBase,
        Shortstop,
        LeftField,
        CenterField,
        RightField
    }

    public enum DefenseType
    {
        Normal,
        InfieldIn
    }

    /// <summary>
    /// Seconds the catcher holds the ball before the throw on a steal.
    /// </summary>
    public const float STOLEN_BASE_THROW_DELAY = 0.4f;

    /// <summary>
    /// Distance from home plate to the outfield wall, and its height, in feet.
    /// </summary>
    private const float WALL_DISTANCE = 330f;
    private const float WALL_HEIGHT = 10f;

    /// <summary>
    /// Set while the current single was hit on the ground.
    /// </summary>
    public static bool bSingleIsAGrounder = false;

    public DefenseType defenseTypeInfield = DefenseType.Normal;

    /// <summary>
    /// The DefensePosition index of the fielder holding the ball, or -1 while it is loose.
    /// </summary>
    private int iFielderWithBall = (int)DefensePosition.Pitcher;
    private bool bFieldersMoving;
    private bool bRunnersRunning;
    private bool bBallLanded;
    private bool bBallCaughtOnFly;
    private bool bBalk;
    private bool bPostPlay;
    private bool bPostInning;
    private bool bBallInPlay;
    private float runningTimeLeft;
    private float fieldingTimeLeft;
    private float throwTimeLeft;
    private int iThrowBase;

    private BaseballSim sim;

    private Pitcher pitcher = new Pitcher();
    private Batter batter = new Batter();
    private Ball ball = new Ball();

    public Pitcher Pitcher
    {
        get { return pitcher; }
    }

    public Batter Batter
    {
        get { return batter; }
    }

    public Ball Ball
    {
        get { return ball; }
    }

    /// <summary>
    /// Runners are on their way to the bases the play gives them.
    /// </summary>
    public bool RunnersRunning
    {
        get { return bRunnersRunning && runningTimeLeft > 0f; }
    }

    public bool BallCaughtOnFly
    {
        get { return bBallCaughtOnFly; }
    }

    public bool BallLanded
    {
        get { return bBallLanded; }
    }

    private void Update()
    {
        float deltaTime = Time.deltaTime;
        ball.Update(deltaTime);
        pitcher.Update(deltaTime);
        runningTimeLeft -= deltaTime;
        if (bBallInPlay && !bBallLanded && !bBallCaughtOnFly && ball.IsFlightOver())
        {
            BallComesDown();
        }
        if (fieldingTimeLeft > 0f)
        {
            fieldingTimeLeft -= deltaTime;
            if (fieldingTimeLeft <= 0f)
            {
                Fielded();
            }
        }
        if (throwTimeLeft > 0f)
        {
            throwTimeLeft -= deltaTime;
            if (throwTimeLeft <= 0f)
            {
                iFielderWithBall = iThrowBase == 4 ? (int)DefensePosition.Catcher : (int)DefensePosition.FirstBase + iThrowBase - 1;
                GameplayManager.Instance.iBaseTouchedByFielder = iThrowBase;
                GameplayManager.Instance.bFielderTouchingBaseWithBall = true;
            }
        }
    }

    public void Init(BaseballSim sim)
    {
        this.sim = sim;
        SetUpPitcherAndBatter();
    }

    /// <summary>
    /// Everyone back to position for the next pitch: the pitcher has the ball, and the pitcher and
    /// batter are those of the game's current half inning.
    /// </summary>
    public void Reset()
    {
        iFielderWithBall = (int)DefensePosition.Pitcher;
        bFieldersMoving = false;
        bRunnersRunning = false;
        bBallLanded = false;
        bBallCaughtOnFly = false;
        bBalk = false;
        bPostPlay = false;
        bPostInning = false;
        bBallInPlay = false;
        runningTimeLeft = 0f;
        fieldingTimeLeft = 0f;
        throwTimeLeft = 0f;
        SetUpPitcherAndBatter();
    }

    public void Stop()
    {
        bFieldersMoving = false;
        bRunnersRunning = false;
    }

    public void LaunchBall(List<Vector3> trajectory, float time)
    {
        // A ball launched while it is loose is hit off the pitch, and comes down where its flight
        // ends whether or not the fielders were started.
        bBallInPlay = iFielderWithBall < 0;
        ball.Launch(trajectory, time, 0f);
        iFielderWithBall = -1;
    }

    /// <summary>
    /// A point on the outfield wall along the hit angle (degrees off the line to center field),
    /// with the wall's height as y.
    /// </summary>
    public Vector3 GetWallPosAndHeight(float hitAngle)
    {
        double radians = hitAngle * System.Math.PI / 180.0;
        return new Vector3((float)System.Math.Sin(radians) * WALL_DISTANCE, WALL_HEIGHT, (float)System.Math.Cos(radians) * WALL_DISTANCE);
    }

    public void HaveCatcherCatchPitch()
    {
        iFielderWithBall = (int)DefensePosition.Catcher;
    }

    public void DoPickoffThrow()
    {
        iFielderWithBall = (int)DefensePosition.FirstBase;
    }

    public void DoBalkPickoffThrow()
    {
        bBalk = true;
        iFielderWithBall = (int)DefensePosition.FirstBase;
    }

    public void SendRunnerBackSafelyOnPickoffThrow()
    {
        Run(1f);
    }

    public void SendRunnerBackSafelyOnBalkPickoffThrow()
    {
        Run(1.5f);
    }

    public void ForceSecondBasemanToMoveAfterABalk(float delay)
    {
        bFieldersMoving = true;
    }

    public void StartFieldersAtBeginningOfSteal()
    {
        bFieldersMoving = true;
        Run(STOLEN_BASE_THROW_DELAY + 2f);
    }

    public void StartFieldersAfterBallHit()
    {
        bFieldersMoving = true;
    }

    /// <summary>
    /// The batter runs as far as the hit takes him, about a second and a half a base.
    /// </summary>
    public void StartBaserunnersAfterBallHit()
    {
        switch (sim.hitResult)
        {
            case BaseballSim.EHitResult.HomeRun:
            case BaseballSim.EHitResult.HomeRunWeak:
                Run(6f);
                break;
            case BaseballSim.EHitResult.Triple:
                Run(4.5f);
                break;
            case BaseballSim.EHitResult.Double:
            case BaseballSim.EHitResult.DoubleRunnersTwoBases:
            case BaseballSim.EHitResult.DoubleRunnersScore:
            case BaseballSim.EHitResult.GroundRuleDouble:
            case BaseballSim.EHitResult.ErrorTwoBasesOnFlyBall:
            case BaseballSim.EHitResult.SingleAndError:
                Run(3f);
                break;
            default:
                Run(1.5f);
                break;
        }
    }

    public void StartBaserunnersAfterStrikeout()
    {
        Run(1f);
    }

    public void StartBaserunnersAfterWalk(bool bHitByPitch, float delay)
    {
        Run(delay + 1.5f);
    }

    public void LetRunnersKnowThatHitBallLanded()
    {
        bBallLanded = true;
    }

    public void LetRunnersKnowThatHitBallWasCaughtOnTheFly()
    {
        bBallCaughtOnFly = true;
    }

    /// <summary>
    /// Infielders step out of the runners' paths after delay seconds; iExceptFielder (or -1)
    /// stays.
    /// </summary>
    public void ForceInfieldersAwayFromBaserunnerPaths(float delay, int iExceptFielder)
    {
        bFieldersMoving = true;
    }

    /// <summary>
    /// The play goes on after the catch: the ball goes to first, where a runner has to get back.
    /// </summary>
    public void RestartFieldersWhenBallCaughtOnFly(int iFielder)
    {
        Throw(iFielder, 1);
    }

    /// <summary>
    /// The play goes on at the base: the relay goes to first.
    /// </summary>
    public void RestartFieldersWhenBallAtBase(int iBase, int iFielder)
    {
        Throw(iFielder, 1);
    }

    /// <summary>
    /// The infielder throws to second to start a double play, to the lead runner's base on a poor
    /// bunt, and to first otherwise.
    /// </summary>
    public void StartFieldersAfterGrounderFielded(int iFielder)
    {
        GameData game = GameplayManager.Instance.activeGame;
        int iBase = 1;
        if (sim.hitResult == BaseballSim.EHitResult.GroundOutPossibleDP && game.ManOnBase(1) && game.Scoreboard.Outs < 2)
        {
            iBase = 2;
        }
        else if (sim.hitResult == BaseballSim.EHitResult.PoorBuntLeadRunnerOut && game.ManOnBase(1))
        {
            iBase = !game.ManOnBase(2) ? 2 : (!game.ManOnBase(3) ? 3 : 4);
        }
        Throw(iFielder, iBase);
    }

    /// <summary>
    /// The misplayed ball rolls away and is picked up a moment later.
    /// </summary>
    public void RestartFieldersAfterFlyBallError(int iFielder)
    {
        iFielderWithBall = -1;
        bFieldersMoving = true;
        fieldingTimeLeft = 1.5f;
    }

    public void RestartFieldersAfterGrounderOrThrowingError(int iFielder)
    {
        iFielderWithBall = -1;
        bFieldersMoving = true;
        fieldingTimeLeft = 1.5f;
    }

    /// <summary>
    /// The outfielder throws the ball straight back to the infield, so it is loose until caught.
    /// </summary>
    public void TossBallInFromOutfieldImmediately(int iFielder)
    {
        iFielderWithBall = -1;
    }

    public void MakeBatterTapHome()
    {
        batter.reaction = Batter.EReaction.TapHome;
    }

    public void MakePitcherHappy()
    {
        pitcher.reaction = Pitcher.EReaction.Happy;
    }

    public void MakePitcherUnhappy()
    {
        pitcher.reaction = Pitcher.EReaction.Unhappy;
    }

    public void SwitchToPostPlay()
    {
        bFieldersMoving = false;
        bRunnersRunning = false;
        bPostPlay = true;
    }

    public void SwitchToPostInning()
    {
        bFieldersMoving = false;
        bRunnersRunning = false;
        bPostInning = true;
    }

    private void Run(float seconds)
    {
        bRunnersRunning = true;
        runningTimeLeft = seconds;
    }

    private void Throw(int iFielder, int iBase)
    {
        iFielderWithBall = iFielder;
        bFieldersMoving = true;
        iThrowBase = iBase;
        throwTimeLeft = 0.8f;
    }

    /// <summary>
    /// The end of the hit's flight: a fly ball or line drive that makes an out is caught; one that
    /// is misplayed is an error; a ball out of play (home run, ground rule double, foul) is dead;
    /// any other ball is fielded, at once on the infield and after a second in the outfield.
    /// </summary>
    private void BallComesDown()
    {
        GameplayManager manager = GameplayManager.Instance;
        switch (sim.hitResult)
        {
            case BaseballSim.EHitResult.FlyOutRunnersHold:
            case BaseballSim.EHitResult.FlyOutRunnersAdvance:
            case BaseballSim.EHitResult.Popout:
            case BaseballSim.EHitResult.Lineout:
            case BaseballSim.EHitResult.LineoutPossibleExtraOuts:
            case BaseballSim.EHitResult.BuntPopout:
                bBallCaughtOnFly = true;
                iFielderWithBall = NearestFielder(ball.CurrentPosition());
                manager.iFieldingPlayerWithBall = iFielderWithBall;
                manager.bBallFieldedOrCaught = true;
                break;
            case BaseballSim.EHitResult.ErrorOneBaseOnFlyBall:
            case BaseballSim.EHitResult.ErrorTwoBasesOnFlyBall:
            case BaseballSim.EHitResult.ErrorOneBaseOnPopUp:
            case BaseballSim.EHitResult.ErrorOneBaseOnGrounderField:
            case BaseballSim.EHitResult.ErrorOneBaseOnGrounderThrow:
                bBallLanded = true;
                manager.bBallErrored = true;
                break;
            case BaseballSim.EHitResult.HomeRun:
            case BaseballSim.EHitResult.HomeRunWeak:
            case BaseballSim.EHitResult.GroundRuleDouble:
            case BaseballSim.EHitResult.Foul:
            case BaseballSim.EHitResult.FoulBunt:
                bBallLanded = true;
                break;
            default:
                bBallLanded = true;
                fieldingTimeLeft = NearestFielder(ball.CurrentPosition()) > (int)DefensePosition.Shortstop ? 1f : 0.001f;
                break;
        }
    }

    private void Fielded()
    {
        iFielderWithBall = NearestFielder(ball.CurrentPosition());
        GameplayManager.Instance.iFieldingPlayerWithBall = iFielderWithBall;
        GameplayManager.Instance.bBallFieldedOrCaught = true;
        // On a single that takes the runner from first to third, the outfielder throws to third.
        if (iFielderWithBall > (int)DefensePosition.Shortstop && sim.hitResult == BaseballSim.EHitResult.SingleRunnersTwoBases && GameplayManager.Instance.activeGame.ManOnBase(1))
        {
            Throw(iFielderWithBall, 3);
        }
    }

    /// <summary>
    /// The fielder whose part of the field the point is in: the catcher behind the plate and the
    /// pitcher in front of it, the infielders within 150 feet and the outfielders beyond, left to
    /// right by the angle off the line to center field.
    /// </summary>
    private static int NearestFielder(Vector3 point)
    {
        float distance = Mathf.Sqrt(point.x * point.x + point.z * point.z);
        float angle = Mathf.Atan2(point.x, point.z) * Mathf.Rad2Deg;
        if (point.z < 0f)
        {
            return (int)DefensePosition.Catcher;
        }
        if (distance < 40f)
        {
            return (int)DefensePosition.Pitcher;
        }
        if (distance < 150f)
        {
            return angle < -20f ? (int)DefensePosition.ThirdBase : angle < 0f ? (int)DefensePosition.Shortstop : angle < 20f ? (int)DefensePosition.SecondBase : (int)DefensePosition.FirstBase;
        }
        return angle < -15f ? (int)DefensePosition.LeftField : angle < 15f ? (int)DefensePosition.CenterField : (int)DefensePosition.RightField;
    }

    /// <summary>
    /// The fielding team's pitcher and the batting team's next batter: the visitors bat in the top
    /// half, the home team otherwise.
    /// </summary>
    private void SetUpPitcherAndBatter()
    {
        GameData game = GameplayManager.Instance.activeGame;
        TeamData batting = game.BattingTeam;
        TeamData fielding = game.FieldingTeam;
        pitcher.Data = AppManager.Instance.PlayerDataList.getByID(fielding.Pitcher);
        batter.Data = AppManager.Instance.PlayerDataList.getByID(batting.BattingOrder[batting.NextBatterSlot]);
    }
}
