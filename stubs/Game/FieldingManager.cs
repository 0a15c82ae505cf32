// Stand-in for the fielding manager that animates fielders, runners and the ball; here it keeps their state.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps who pitches and who bats, the ball, which fielder has it, and whether fielders and
/// runners are moving. It moves the ball along its flight and lets the pitcher's windup run out
/// each frame.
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

    private void Update()
    {
        ball.Update(Time.deltaTime);
        pitcher.Update(Time.deltaTime);
    }

    public void Init(BaseballSim sim)
    {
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
        SetUpPitcherAndBatter();
    }

    public void Stop()
    {
        bFieldersMoving = false;
        bRunnersRunning = false;
    }

    public void LaunchBall(List<Vector3> trajectory, float time)
    {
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
        bRunnersRunning = true;
    }

    public void SendRunnerBackSafelyOnBalkPickoffThrow()
    {
        bRunnersRunning = true;
    }

    public void ForceSecondBasemanToMoveAfterABalk(float delay)
    {
        bFieldersMoving = true;
    }

    public void StartFieldersAtBeginningOfSteal()
    {
        bFieldersMoving = true;
        bRunnersRunning = true;
    }

    public void StartFieldersAfterBallHit()
    {
        bFieldersMoving = true;
    }

    public void StartBaserunnersAfterBallHit()
    {
        bRunnersRunning = true;
    }

    public void StartBaserunnersAfterStrikeout()
    {
        bRunnersRunning = true;
    }

    public void StartBaserunnersAfterWalk(bool bHitByPitch, float delay)
    {
        bRunnersRunning = true;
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

    public void RestartFieldersWhenBallCaughtOnFly(int iFielder)
    {
        iFielderWithBall = iFielder;
        bFieldersMoving = true;
    }

    public void RestartFieldersWhenBallAtBase(int iBase, int iFielder)
    {
        iFielderWithBall = iFielder;
        bFieldersMoving = true;
    }

    public void StartFieldersAfterGrounderFielded(int iFielder)
    {
        iFielderWithBall = iFielder;
        bFieldersMoving = true;
    }

    public void RestartFieldersAfterFlyBallError(int iFielder)
    {
        iFielderWithBall = -1;
        bFieldersMoving = true;
    }

    public void RestartFieldersAfterGrounderOrThrowingError(int iFielder)
    {
        iFielderWithBall = -1;
        bFieldersMoving = true;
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

    /// <summary>
    /// The fielding team's pitcher and the batting team's next batter: the visitors bat in the top
    /// half, the home team otherwise.
    /// </summary>
    private void SetUpPitcherAndBatter()
    {
        GameData game = GameplayManager.Instance.activeGame;
        TeamData batting;
        TeamData fielding;
        if (game.Scoreboard.InningHalf == EInningHalf.Top)
        {
            batting = game.VisitingTeam;
            fielding = game.HomeTeam;
        }
        else
        {
            batting = game.HomeTeam;
            fielding = game.VisitingTeam;
        }
        pitcher.Data = AppManager.Instance.PlayerDataList.getByID(fielding.Pitcher);
        batter.Data = AppManager.Instance.PlayerDataList.getByID(batting.BattingOrder[batting.NextBatterSlot]);
    }
}
