using System;
using UnityEngine;

/// <summary>
/// The at-bat rules' state and constants. Ratings run from 1 to 10 with 5 as the median; chances
/// are fractions of 1, rolled against Random.Range(0f, 1f).
/// </summary>
public partial class BaseballSim
{
    public enum EHitResult
    {
        None,
        Strikeout,
        Walk,
        HitByPitch,
        Single,
        SingleRunnersOneBase,
        SingleRunnersTwoBases,
        SingleAndError,
        SingleOnBunt,
        Double,
        DoubleRunnersTwoBases,
        DoubleRunnersScore,
        GroundRuleDouble,
        Triple,
        HomeRun,
        HomeRunWeak,
        GroundOut,
        GroundOutPossibleDP,
        FlyOutRunnersHold,
        FlyOutRunnersAdvance,
        Popout,
        Lineout,
        LineoutPossibleExtraOuts,
        Foul,
        FoulBunt,
        BuntPopout,
        SacrificeBuntRunnersAdvance,
        PoorBuntLeadRunnerOut,
        ErrorOneBaseOnGrounderField,
        ErrorOneBaseOnGrounderThrow,
        ErrorOneBaseOnFlyBall,
        ErrorTwoBasesOnFlyBall,
        ErrorOneBaseOnPopUp,
        SafeGoingForExtraBase,
        OutGoingForExtraBase,
        SafeOnSteal,
        OutOnSteal,
        SafeOnPickoff,
        OutOnPickoff,
        BalkOnPickoff,
        WildPitch,
        PassedBall
    }

    /// <summary>
    /// How the bat met the ball on the most recent contact.
    /// </summary>
    public enum EContactType
    {
        None,
        WeakPopFly,
        WeakGrounder,
        Grounder,
        HardGrounder,
        LineDrive,
        FlyBall,
        DeepFlyBall
    }

    /// <summary>
    /// How the current at bat is expected to end.
    /// </summary>
    public enum ETypicalAtBatEnding
    {
        BallInPlay,
        Strikeout,
        Walk,
        AlmostWalk
    }

    /// <summary>
    /// One more than the top rating, so that subtracting a rating from it inverts the 1-10 scale;
    /// it is also the innings a user plays before rating hints are shown.
    /// </summary>
    public const int MIN_INNINGS_PLAYED_BEFORE_RATING_HINTS = 11;

    public const float BUNT_GOES_FOUL_MEDIAN_CHANCE = 0.25f;
    public const float BUNT_GOES_FOUL_OFFSET_PER_GOOD_RATING_POINT = -0.04f;
    public const float BUNT_GOES_FOUL_OFFSET_PER_BAD_RATING_POINT = 0.05f;
    public const float BUNT_WORKS_MEDIAN_CHANCE = 0.6f;
    public const float BUNT_WORKS_CHANCE_OFFSET_PER_GOOD_RATING_POINT = 0.06f;
    public const float BUNT_WORKS_CHANCE_OFFSET_PER_BAD_RATING_POINT = -0.1f;
    public const float BATTER_BEATS_OUT_BUNT_OFFSET_PER_GOOD_SPEED_RATING_POINT = 0.05f;

    public EHitResult hitResult = EHitResult.None;
    public EContactType contactType = EContactType.None;
    public ETypicalAtBatEnding atBatExpectedStyle = ETypicalAtBatEnding.BallInPlay;

    public bool bAllowCameraToRotate;
    public bool bAllowCameraToPullBackFartherThanNormalOnWideRotate;
    public bool bGroundOutHitVeryHard;
    public float fCameraRelativeHitAngle;
    public float fFinalHitAngleUsed;

    private FieldingManager fieldingManager;

    public void Init(FieldingManager fm)
    {
        fieldingManager = fm;
    }

    /// <summary>
    /// Clears the contact and camera state of the last play. The hit result is kept: the next
    /// pre-pitch state still reads it.
    /// </summary>
    public void Reset()
    {
        contactType = EContactType.None;
        bAllowCameraToRotate = false;
        bAllowCameraToPullBackFartherThanNormalOnWideRotate = false;
        bGroundOutHitVeryHard = false;
        fCameraRelativeHitAngle = 0f;
        fFinalHitAngleUsed = 0f;
    }

    public void ResetHitResult()
    {
        hitResult = EHitResult.None;
    }

    public void ForceHitResultToStrikeout()
    {
        hitResult = EHitResult.Strikeout;
    }

    public void ForceHitResultToWalk()
    {
        hitResult = EHitResult.Walk;
    }

    public bool IsHitResultAFoul()
    {
        return hitResult == EHitResult.Foul || hitResult == EHitResult.FoulBunt;
    }

    public bool IsHitResultAStealAttempt()
    {
        return hitResult == EHitResult.SafeOnSteal || hitResult == EHitResult.OutOnSteal;
    }

    public bool WasMostRecentContactHitWell()
    {
        return contactType == EContactType.HardGrounder || contactType == EContactType.LineDrive || contactType == EContactType.DeepFlyBall;
    }

    public bool WasMostRecentContactHitPoorly()
    {
        return contactType == EContactType.WeakPopFly || contactType == EContactType.WeakGrounder;
    }

    public void CalculateBatBallCollision(Ball ball, Bat bat, ref float hitBallTime, ref float hitAngle, ref Vector3 hitPosition, ref Vector3 hitDirection)
    {
        throw new NotImplementedException();
    }

    public void DetermineHitResult(PlayerData pitcherData, PlayerData batterData, float hitAngle, int inningsPlayed, bool bExperiencedPlayer)
    {
        throw new NotImplementedException();
    }

    public void DetermineHitBallPhysicsFromHitResultThenLaunchBall(Vector3 hitPosition, Vector3 hitDirection, float hitAngle, out Vector3 rotationAxis, out float rotationSpeed)
    {
        throw new NotImplementedException();
    }

    public string DetermineHitResultStringToShow()
    {
        throw new NotImplementedException();
    }

    public void DetermineIfRunnerStealsSafely()
    {
        throw new NotImplementedException();
    }

    public void ComputeAndSetAtBatExpectedStyle(PlayerData pitcherData, PlayerData batterData, int inningsPlayed)
    {
        throw new NotImplementedException();
    }

    public void ConsiderChangingAtBatTypeWalkToAlmostWalkToKeepUserHonest()
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Returns whether any runs scored on the play.
    /// </summary>
    public bool UpdateGameStatusAtEndOfPlay(PlayerData batterData)
    {
        throw new NotImplementedException();
    }

    public void UpdateInningLogLastFewPlaysEntry(PlayerData batterData)
    {
        throw new NotImplementedException();
    }

    public bool IsPlayOverBallCaughtOnFly()
    {
        throw new NotImplementedException();
    }

    public bool IsPlayOverHitFieldedInInfield()
    {
        throw new NotImplementedException();
    }

    public bool IsPlayOverHitFieldedInOutfield()
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// iBase is 1 to 3 for the bases and 4 for home.
    /// </summary>
    public bool IsPlayOverWhenBallAtBase(int iBase)
    {
        throw new NotImplementedException();
    }

    public int GetIndexForCriticalRunnerThatCameraShouldFollow()
    {
        throw new NotImplementedException();
    }

    public bool ShouldThePitcherTryToIntentionallyWalkThisHitter(PlayerData pitcherData, PlayerData batterData)
    {
        throw new NotImplementedException();
    }

    public bool ShouldThePitcherThrowAWildPitch(PlayerData pitcherData)
    {
        throw new NotImplementedException();
    }

    public bool ShouldTheCatcherAllowAPassedBall()
    {
        throw new NotImplementedException();
    }

    public bool ShouldTheDefenseThrowAWastedPitchout(bool bUserChoseToSteal)
    {
        throw new NotImplementedException();
    }

    public bool ShouldBatterBeHitByAPitch(PlayerData pitcherData, bool bForce)
    {
        throw new NotImplementedException();
    }

    public bool IsThisAPossibleBalkSituation()
    {
        throw new NotImplementedException();
    }

    public bool ShouldUserGetChoiceForBunt()
    {
        throw new NotImplementedException();
    }

    public bool ShouldUserGetChoiceForSteal()
    {
        throw new NotImplementedException();
    }

    public bool ShouldUserGetChoiceForPinchHitter()
    {
        throw new NotImplementedException();
    }

    public bool ShouldUserGetChoiceForPinchRunner()
    {
        throw new NotImplementedException();
    }

    public bool ShouldUserGetChoiceForExtraBase(bool bRunsScored)
    {
        throw new NotImplementedException();
    }

    public bool IsSubPossiblyAPinchHitterForCurrentBatter(string subID, TeamData battingTeam)
    {
        throw new NotImplementedException();
    }

    public bool IsSubPossiblyAPinchRunnerForCurrentRunner(string subID, TeamData battingTeam, int runnerSpeedRating)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// The ID of the first (bFirstChoice) or second reliever the fielding team could bring in, or
    /// null when there is none.
    /// </summary>
    public string GetIDForChangePitcher(bool bFirstChoice)
    {
        throw new NotImplementedException();
    }

    public int GetModifiedArmRatingDueToCurrentPitcherFatigue(int armRating)
    {
        throw new NotImplementedException();
    }

    public bool IsPitcherOnTeamFatiguing(TeamData teamData)
    {
        throw new NotImplementedException();
    }

    public bool IsPitcherOnTeamStruggling(TeamData teamData)
    {
        throw new NotImplementedException();
    }

    public string GetPitcherFatigueLevelString(TeamData teamData)
    {
        throw new NotImplementedException();
    }

    public void CreditTeamPitcherWithInningPitchedForFatigueComputation()
    {
        throw new NotImplementedException();
    }

    public bool ShouldShowGoodOrBadBatterPitchupMatchupNoteForThisPlay(int inningsPlayed, PlayerData batterData, PlayerData pitcherData)
    {
        throw new NotImplementedException();
    }

    public bool ShouldShowOffenseUpgradePromptForThisPlay(int inningsPlayed, bool bRunsScored, PlayerData runnerForDecision)
    {
        throw new NotImplementedException();
    }

    public bool ShouldShowDefenseUpgradePromptForThisPlay(int inningsPlayed, bool bRunsScored, out int promptIndex)
    {
        throw new NotImplementedException();
    }

    public bool ShouldShowOffensivePlayerRatingPromptForThisPlay(int inningsPlayed, bool bRunsScored, out int promptValue, out PlayerData promptPlayer)
    {
        throw new NotImplementedException();
    }

    public bool ShouldShowOpposingPitcherPlayerRatingPromptForThisPlay(int inningsPlayed, TrajectoryManager.PitchStyle pitchStyle, out int promptValue, out PlayerData promptPlayer)
    {
        throw new NotImplementedException();
    }

    public string GetUpgradePromptStringForThisPlay(int promptIndex)
    {
        throw new NotImplementedException();
    }

    public string GetPlayerRatingPromptStringForThisPlay(int promptValue, PlayerData promptPlayer)
    {
        throw new NotImplementedException();
    }
}
