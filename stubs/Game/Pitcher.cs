// Stand-in for the animated pitcher: keeps the pitch and target he chose and calls back at release.
using System;
using UnityEngine;

public class Pitcher
{
    /// <summary>
    /// Seconds from the start of the windup to the release; GameplayManager counts the same time.
    /// </summary>
    private const float WINDUP_TIME = 0.784f;

    public enum EReaction
    {
        None,
        Hit,
        Miss,
        Happy,
        Unhappy
    }

    public PlayerData Data;
    public EPitchType currentPitch = EPitchType.Fastball;
    public EHorizontalTarget currentHorizontalTarget = EHorizontalTarget.Center;
    public EVerticalTarget currentVerticalTarget = EVerticalTarget.Medium;
    public EReaction reaction;

    private bool bBallReleased;
    private Action releaseCallback;
    private float windupTimeLeft;

    public EHandedness Handedness
    {
        get { return Data.Handedness; }
    }

    /// <summary>
    /// Picks a pitch type and a target in the strike zone grid (left/center/right by
    /// high/medium/low) at random. In the tutorial the pitches are the ones its lessons' popups
    /// speak of: fastballs down the middle to hit, balls wide of the plate to lay off, then curves
    /// wide of the plate until two balls before a fastball down the middle.
    /// </summary>
    public void determinePitchTypeAndTarget(int inningsPlayed)
    {
        Model.GameData game = GameplayManager.Instance.activeGame;
        if (game.IsTutorial)
        {
            bool bLayOff = game.TutorialStep == 1 || (game.TutorialStep == 2 && game.Scoreboard.Balls < 2);
            currentPitch = game.TutorialStep == 2 && bLayOff ? EPitchType.Curveball : EPitchType.Fastball;
            currentHorizontalTarget = bLayOff ? EHorizontalTarget.PitchoutRight : EHorizontalTarget.Center;
            currentVerticalTarget = EVerticalTarget.Medium;
            return;
        }
        currentPitch = (EPitchType)UnityEngine.Random.Range(0, Enum.GetValues(typeof(EPitchType)).Length);
        currentHorizontalTarget = (EHorizontalTarget)UnityEngine.Random.Range((int)EHorizontalTarget.Left, (int)EHorizontalTarget.Right + 1);
        currentVerticalTarget = (EVerticalTarget)UnityEngine.Random.Range((int)EVerticalTarget.High, (int)EVerticalTarget.Low + 1);
    }

    /// <summary>
    /// A wild pitch is a low fastball far wide of the batter.
    /// </summary>
    public void OverridePitchTypeAndTargetForWildPitch(Batter batter)
    {
        currentPitch = EPitchType.Fastball;
        currentHorizontalTarget = AwayFrom(batter);
        currentVerticalTarget = EVerticalTarget.Low;
    }

    /// <summary>
    /// A passed ball is a catchable low pitch that the catcher lets by.
    /// </summary>
    public void OverridePitchTypeAndTargetForPassedBall(Batter batter)
    {
        currentVerticalTarget = EVerticalTarget.Low;
    }

    /// <summary>
    /// A pitch that hits the batter is a fastball far inside, at medium height.
    /// </summary>
    public void OverridePitchTypeAndTargetForHitByPitch(Batter batter)
    {
        currentPitch = EPitchType.Fastball;
        currentHorizontalTarget = AwayFrom(batter) == EHorizontalTarget.PitchoutRight ? EHorizontalTarget.PitchoutLeft : EHorizontalTarget.PitchoutRight;
        currentVerticalTarget = EVerticalTarget.Medium;
    }

    /// <summary>
    /// Starts the windup; onRelease is called once WINDUP_TIME has passed.
    /// </summary>
    public void StartThrowPitch(Action onRelease)
    {
        releaseCallback = onRelease;
        windupTimeLeft = WINDUP_TIME;
        bBallReleased = false;
        reaction = EReaction.None;
    }

    public void ReleaseBall()
    {
        bBallReleased = true;
    }

    public void OnHit()
    {
        reaction = EReaction.Hit;
    }

    public void OnMiss()
    {
        reaction = EReaction.Miss;
    }

    public void Update(float deltaTime)
    {
        if (releaseCallback == null)
        {
            return;
        }
        windupTimeLeft -= deltaTime;
        if (windupTimeLeft <= 0f)
        {
            Action callback = releaseCallback;
            releaseCallback = null;
            callback();
        }
    }

    /// <summary>
    /// The wide target away from the batter: to the catcher's right for a right-handed batter, and
    /// for a switch hitter facing a left-handed pitcher (as GameplayManager aims pitchouts).
    /// </summary>
    private EHorizontalTarget AwayFrom(Batter batter)
    {
        EHandedness hand = batter.Data.Handedness;
        if (hand == EHandedness.Right || (hand == EHandedness.Both && Data.Handedness == EHandedness.Left))
        {
            return EHorizontalTarget.PitchoutRight;
        }
        return EHorizontalTarget.PitchoutLeft;
    }
}
