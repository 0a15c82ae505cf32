using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rules that meet the ball's flight: contact, the hit's launch, and when a play in the field is over.
/// Positions are in feet with home plate at the origin, y up and z toward center field; a hit angle is
/// in degrees off the line to center field, negative toward left field, and foul beyond 45.
/// </summary>
public partial class BaseballSim
{
    /// <summary>
    /// How early or late (seconds) a swing can be and still meet the ball.
    /// </summary>
    public const float SWING_TIMING_WINDOW = 0.1f;

    /// <summary>
    /// A bunt met higher than this (feet) pops up.
    /// </summary>
    private const float BUNT_POP_UP_HEIGHT = 3f;

    /// <summary>
    /// The swing meets the ball where it is now. A swing on time sends it up the middle; an early
    /// one pulls it (to left field for a right-handed batter), a late one pushes it the other way.
    /// </summary>
    public void CalculateBatBallCollision(Ball ball, Bat bat, ref float hitBallTime, ref float hitAngle, ref Vector3 hitPosition, ref Vector3 hitDirection)
    {
        PlayerData batter = fieldingManager.Batter.Data;
        float pullSide = (batter != null && batter.Handedness == EHandedness.Left) ? 1f : -1f;
        hitBallTime = ball.CurrentTime();
        hitPosition = ball.CurrentPosition();
        hitAngle = pullSide * Mathf.Clamp(-bat.swingTiming / SWING_TIMING_WINDOW, -1f, 1f) * 50f + UnityEngine.Random.Range(-8f, 8f);
        hitDirection = new Vector3(Mathf.Sin(hitAngle * Mathf.Deg2Rad), 0f, Mathf.Cos(hitAngle * Mathf.Deg2Rad));
        // A bunt is soft contact: met high it pops up, otherwise it rolls on the ground.
        if (GameplayManager.Instance.IsBunting)
        {
            contactType = hitPosition.y > BUNT_POP_UP_HEIGHT ? EContactType.WeakPopFly : EContactType.WeakGrounder;
        }
    }

    /// <summary>
    /// Sends the ball from the bat along an arc that ends where the hit result says: a foul into
    /// foul ground, pop ups and bunts near the plate, grounders and line drives on the infield, outs
    /// in the air and hits in the outfield, home runs beyond the wall.
    /// </summary>
    public void DetermineHitBallPhysicsFromHitResultThenLaunchBall(Vector3 hitPosition, Vector3 hitDirection, float hitAngle, out Vector3 rotationAxis, out float rotationSpeed)
    {
        float distance;
        float height;
        float seconds;
        float angle = Mathf.Clamp(hitAngle, -44f, 44f);
        FieldingManager.bSingleIsAGrounder = false;
        switch (hitResult)
        {
            case EHitResult.Foul:
            case EHitResult.FoulBunt:
                angle = hitAngle < 0f ? Mathf.Min(hitAngle, -50f) : Mathf.Max(hitAngle, 50f);
                distance = hitResult == EHitResult.FoulBunt ? 30f : 150f;
                height = 30f;
                seconds = 2f;
                break;
            case EHitResult.Popout:
            case EHitResult.BuntPopout:
            case EHitResult.ErrorOneBaseOnPopUp:
                distance = 90f;
                height = 90f;
                seconds = 3.5f;
                break;
            case EHitResult.FlyOutRunnersHold:
            case EHitResult.FlyOutRunnersAdvance:
            case EHitResult.ErrorOneBaseOnFlyBall:
            case EHitResult.ErrorTwoBasesOnFlyBall:
                distance = 290f;
                height = 80f;
                seconds = 3.5f;
                break;
            case EHitResult.Lineout:
            case EHitResult.LineoutPossibleExtraOuts:
                distance = 120f;
                height = 6f;
                seconds = 0.8f;
                break;
            case EHitResult.Single:
            case EHitResult.SingleRunnersOneBase:
            case EHitResult.SingleRunnersTwoBases:
            case EHitResult.SingleAndError:
                FieldingManager.bSingleIsAGrounder = contactType == EContactType.Grounder || contactType == EContactType.WeakGrounder || contactType == EContactType.HardGrounder;
                distance = 190f;
                height = FieldingManager.bSingleIsAGrounder ? 1f : 15f;
                seconds = 1.6f;
                break;
            case EHitResult.Double:
            case EHitResult.DoubleRunnersTwoBases:
            case EHitResult.DoubleRunnersScore:
                distance = 300f;
                height = 40f;
                seconds = 2.5f;
                break;
            case EHitResult.GroundRuleDouble:
                distance = 340f;
                height = 40f;
                seconds = 2.8f;
                break;
            case EHitResult.Triple:
                distance = 320f;
                height = 50f;
                seconds = 3f;
                angle = angle < 0f ? -40f : 40f;
                break;
            case EHitResult.HomeRun:
            case EHitResult.HomeRunWeak:
                distance = hitResult == EHitResult.HomeRun ? 410f : 345f;
                height = 100f;
                seconds = 4f;
                break;
            default:
                // Grounders and bunts that are played on the infield.
                distance = (hitResult == EHitResult.SingleOnBunt || hitResult == EHitResult.SacrificeBuntRunnersAdvance || hitResult == EHitResult.PoorBuntLeadRunnerOut) ? 35f : 110f;
                height = 1f;
                seconds = 1f;
                break;
        }

        Vector3 landing = new Vector3(Mathf.Sin(angle * Mathf.Deg2Rad) * distance, 0f, Mathf.Cos(angle * Mathf.Deg2Rad) * distance);
        List<Vector3> path = new List<Vector3>();
        const int POINTS = 20;
        for (int i = 0; i <= POINTS; i++)
        {
            float t = (float)i / POINTS;
            Vector3 point = hitPosition + (landing - hitPosition) * t;
            point.y = hitPosition.y * (1f - t) + 4f * height * t * (1f - t);
            path.Add(point);
        }
        fieldingManager.LaunchBall(path, seconds);

        fFinalHitAngleUsed = angle;
        fCameraRelativeHitAngle = angle;
        bAllowCameraToRotate = distance > 250f;
        bAllowCameraToPullBackFartherThanNormalOnWideRotate = distance > 330f;
        rotationAxis = new Vector3(hitDirection.z, 0f, -hitDirection.x);
        rotationSpeed = WasMostRecentContactHitWell() ? 2000f : 1000f;
    }

    /// <summary>
    /// Over at the catch, except on a line drive that can double a runner off first.
    /// </summary>
    public bool IsPlayOverBallCaughtOnFly()
    {
        GameData game = AppManager.Instance.ActiveGame;
        return !(hitResult == EHitResult.LineoutPossibleExtraOuts && game.ManOnBase(1) && game.Scoreboard.Outs < 2);
    }

    /// <summary>
    /// A grounder or bunt fielded on the infield is thrown to a base, unless the batter has
    /// already beaten out a bunt.
    /// </summary>
    public bool IsPlayOverHitFieldedInInfield()
    {
        return hitResult == EHitResult.SingleOnBunt;
    }

    /// <summary>
    /// A ball fielded in the outfield only goes back to the infield, except on a single that takes
    /// the runner from first to third, where the throw plays out.
    /// </summary>
    public bool IsPlayOverHitFieldedInOutfield()
    {
        return !(hitResult == EHitResult.SingleRunnersTwoBases && AppManager.Instance.ActiveGame.ManOnBase(1));
    }

    /// <summary>
    /// iBase is 1 to 3 for the bases and 4 for home. The play goes on only when the ball reaches
    /// second to start a double play.
    /// </summary>
    public bool IsPlayOverWhenBallAtBase(int iBase)
    {
        GameData game = AppManager.Instance.ActiveGame;
        return !(iBase == 2 && hitResult == EHitResult.GroundOutPossibleDP && game.ManOnBase(1) && game.Scoreboard.Outs < 2);
    }

    /// <summary>
    /// The lead runner: the highest occupied base, or 0 for the batter.
    /// </summary>
    public int GetIndexForCriticalRunnerThatCameraShouldFollow()
    {
        GameData game = AppManager.Instance.ActiveGame;
        for (int iBase = 3; iBase >= 1; iBase--)
        {
            if (game.ManOnBase(iBase))
            {
                return iBase;
            }
        }
        return 0;
    }
}
