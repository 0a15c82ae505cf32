/*
 * Decides how each at bat and each event between pitches turns out, from player ratings, team
 * upgrades and random rolls, and writes the outcome to hitResult. ComputeAndSetAtBatExpectedStyle
 * runs before an at bat and sets atBatExpectedStyle. DetermineHitResult then rolls a contact type
 * and a hit or an out, and the launch and fielding methods read hitResult and contactType to fly
 * the ball. UpdateGameStatusAtEndOfPlay moves runners on a working copy of the bases (playBases,
 * playScorers, playOuts) and then writes outs, bases, score, stats and the batting order to the
 * active game. The text, inning-log and hint methods afterwards read hitResult and the last-play
 * fields, so they must run after that method.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenmetor.Localization;

/// <summary>
/// The at-bat rules' state and constants. Ratings run from 1 to 10 with 5 as the median; chances
/// are fractions of 1, rolled against Random.Range(0f, 1f).
/// </summary>
public partial class BaseballSim
{
    /// <summary>
    /// Every outcome hitResult can hold: balls in play and also the events between pitches (steals,
    /// pickoffs, balks, wild and passed balls), since one field carries both. None has no entry in
    /// PLAY_TEXT_KEYS, so it shows no text and logs no line.
    /// </summary>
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
        /// <summary>
        /// The numeric order of these values indexes HIT_CHANCE_BY_CONTACT, so a value added or
        /// moved here must be matched in that array; None maps to a chance of 0.
        /// </summary>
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
        /// <summary>
        /// The default style: DetermineHitResult adds no style offset to the hit chance for it.
        /// </summary>
        BallInPlay,
        Strikeout,
        Walk,
        /// <summary>
        /// Set only by ConsiderChangingAtBatTypeWalkToAlmostWalkToKeepUserHonest;
        /// DetermineHitResult gives it the same batter-friendly offset as Walk.
        /// </summary>
        AlmostWalk
    }

    /// <summary>
    /// The innings a user plays before rating hints are shown.
    /// </summary>
    public const int MIN_INNINGS_PLAYED_BEFORE_RATING_HINTS = 11;

    /// <summary>
    /// Bunt chances carry one offset for each rating point above the median 5 (GOOD) and another
    /// for each point below it (BAD); by their signs a better rating lowers the foul chance and
    /// raises the chance the bunt works.
    /// </summary>
    public const float BUNT_GOES_FOUL_MEDIAN_CHANCE = 0.25f;
    public const float BUNT_GOES_FOUL_OFFSET_PER_GOOD_RATING_POINT = -0.04f;
    public const float BUNT_GOES_FOUL_OFFSET_PER_BAD_RATING_POINT = 0.05f;
    public const float BUNT_WORKS_MEDIAN_CHANCE = 0.6f;
    public const float BUNT_WORKS_CHANCE_OFFSET_PER_GOOD_RATING_POINT = 0.06f;
    public const float BUNT_WORKS_CHANCE_OFFSET_PER_BAD_RATING_POINT = -0.1f;
    public const float BATTER_BEATS_OUT_BUNT_OFFSET_PER_GOOD_SPEED_RATING_POINT = 0.05f;

    // Contact and hit results. Hit angles are degrees off the line to center field.
    private const float FOUL_LINE_ANGLE = 45f;
    /// <summary>
    /// A weak pop fly hit between the foul line (45 degrees) and 60 degrees is caught half the
    /// time; past 60 degrees it is always a Foul, as is any other contact past 45.
    /// </summary>
    private const float FOUL_POP_CATCHABLE_ANGLE = 60f;
    private const float FOUL_POP_CAUGHT_CHANCE = 0.5f;
    /// <summary>
    /// A fair ball more than 15 degrees to the batter's pull side counts as pulled and more than 15
    /// the other way as pushed; within 15 of center it is neither and gets no offset.
    /// </summary>
    private const float PULL_ANGLE = 15f;
    /// <summary>
    /// Weak contact chance is 0.2 plus 0.025 for each point the pitcher's stuff beats the batter's
    /// hitting, clamped to 0.05..0.5. Stuff 9 against hitting 3 gives 0.2 + 0.15 = 0.35; stuff 1
    /// against hitting 10 gives -0.025, raised to 0.05.
    /// </summary>
    private const float WEAK_CONTACT_MEDIAN_CHANCE = 0.2f;
    private const float WEAK_CONTACT_OFFSET_PER_RATING_POINT = 0.025f;
    private const float MIN_WEAK_CONTACT_CHANCE = 0.05f;
    private const float MAX_WEAK_CONTACT_CHANCE = 0.5f;
    /// <summary>
    /// Chance the contact is in the air, 0.45 plus 0.04 per power point above 5; power 10 gives
    /// 0.65.
    /// </summary>
    private const float AIR_CONTACT_MEDIAN_CHANCE = 0.45f;
    private const float AIR_CONTACT_OFFSET_PER_POWER_POINT = 0.04f;
    /// <summary>
    /// One roll splits air contact: below the deep-fly chance it is a deep fly, within the next
    /// 0.35 a line drive, above that a plain fly. At power 5 that is 0 to 0.2 deep, 0.2 to 0.55
    /// line drive, the rest fly ball.
    /// </summary>
    private const float DEEP_FLY_MEDIAN_CHANCE = 0.2f;
    private const float DEEP_FLY_OFFSET_PER_POWER_POINT = 0.04f;
    private const float LINE_DRIVE_CHANCE = 0.35f;
    /// <summary>
    /// Ground contact is hard with 0.3 plus 0.03 per power point above 5, otherwise a plain
    /// grounder.
    /// </summary>
    private const float HARD_GROUNDER_MEDIAN_CHANCE = 0.3f;
    private const float HARD_GROUNDER_OFFSET_PER_POWER_POINT = 0.03f;
    /// <summary>
    /// The chance that a ball in play is a hit, by EContactType, before the ratings' offsets.
    /// </summary>
    private static readonly float[] HIT_CHANCE_BY_CONTACT = { 0f, 0.02f, 0.12f, 0.22f, 0.35f, 0.65f, 0.12f, 0.55f };
    /// <summary>
    /// Each hitting point above 5 adds 0.02, each stuff point above 5 takes 0.015 off, and each
    /// level by which the batting team's offense upgrade beats the fielding team's defense upgrade
    /// adds 0.004; the sum is clamped to 0.01..0.9.
    /// </summary>
    private const float HIT_CHANCE_OFFSET_PER_HITTING_POINT = 0.02f;
    private const float HIT_CHANCE_OFFSET_PER_STUFF_POINT = -0.015f;
    private const float HIT_CHANCE_OFFSET_PER_UPGRADE_LEVEL = 0.004f;
    private const float BEGINNER_HIT_CHANCE_BONUS = 0.03f;
    private const float PULLED_BALL_HIT_CHANCE_OFFSET = 0.03f;
    private const float PUSHED_BALL_HIT_CHANCE_OFFSET = -0.02f;
    private const float STRIKEOUT_STYLE_HIT_CHANCE_OFFSET = -0.04f;
    private const float WALK_STYLE_HIT_CHANCE_OFFSET = 0.02f;
    private const float MIN_HIT_CHANCE = 0.01f;
    private const float MAX_HIT_CHANCE = 0.9f;
    /// <summary>
    /// On a deep fly that is a hit, a home run comes with 0.45 plus 0.06 per power point. The weak
    /// home run chance subtracts its offset, so stronger batters hit fewer weak ones: power 9 gives
    /// 0.69 for a home run, of which 0.19 are weak.
    /// </summary>
    private const float HOME_RUN_MEDIAN_CHANCE = 0.45f;
    private const float HOME_RUN_OFFSET_PER_POWER_POINT = 0.06f;
    private const float WEAK_HOME_RUN_MEDIAN_CHANCE = 0.35f;
    private const float WEAK_HOME_RUN_OFFSET_PER_POWER_POINT = 0.04f;
    /// <summary>
    /// 0.05 plus 0.02 per speed point above 5; at speed 2 it is -0.01, so such a batter never
    /// triples.
    /// </summary>
    private const float TRIPLE_MEDIAN_CHANCE = 0.05f;
    private const float TRIPLE_OFFSET_PER_SPEED_POINT = 0.02f;
    /// <summary>
    /// A line drive that is a hit goes for extra bases with 0.25 plus 0.03 per power point above 5.
    /// </summary>
    private const float LINE_DRIVE_EXTRA_BASES_MEDIAN_CHANCE = 0.25f;
    private const float LINE_DRIVE_EXTRA_BASES_OFFSET_PER_POWER_POINT = 0.03f;
    /// <summary>
    /// Flat chances: a fly-ball or hard-grounder hit becomes a double, and a double from contact in
    /// the air bounces over the wall.
    /// </summary>
    private const float FLY_BALL_DOUBLE_CHANCE = 0.4f;
    private const float HARD_GROUNDER_DOUBLE_CHANCE = 0.15f;
    private const float GROUND_RULE_DOUBLE_CHANCE = 0.1f;
    /// <summary>
    /// Used twice: in RollSingle for the lead runner taking two bases, and in RollDouble for the
    /// runner on 1st scoring. Speed 9 gives 0.25 + 0.24 = 0.49; speed 1 gives 0.01.
    /// </summary>
    private const float RUNNERS_TWO_BASES_MEDIAN_CHANCE = 0.25f;
    private const float RUNNERS_TWO_BASES_OFFSET_PER_SPEED_POINT = 0.06f;
    /// <summary>
    /// RollSingle uses this flat for SingleAndError. RollOutType lowers it by 0.002 per defense
    /// upgrade level with a floor of 0.01, so level 5 gives 0.02 and level 10 reaches the floor.
    /// </summary>
    private const float ERROR_MEDIAN_CHANCE = 0.03f;
    private const float ERROR_OFFSET_PER_DEFENSE_UPGRADE_LEVEL = -0.002f;
    private const float MIN_ERROR_CHANCE = 0.01f;
    /// <summary>
    /// A line-drive out with a runner on and fewer than two outs becomes LineoutPossibleExtraOuts
    /// with this chance.
    /// </summary>
    private const float LINEOUT_DOUBLED_OFF_CHANCE = 0.2f;
    /// <summary>
    /// Double-play chance is 0.5, plus 0.2 on a hard grounder, minus 0.06 per batter speed point
    /// above 5. A speed-9 batter on a hard grounder gives 0.5 + 0.2 - 0.24 = 0.46; a speed-2 batter
    /// on a soft one gives 0.68.
    /// </summary>
    private const float DOUBLE_PLAY_MEDIAN_CHANCE = 0.5f;
    private const float HARD_GROUNDER_DOUBLE_PLAY_OFFSET = 0.2f;
    private const float DOUBLE_PLAY_OFFSET_PER_SPEED_POINT = -0.06f;

    // Steals, at-bat styles and the pre-pitch events.
    private const float STEAL_MEDIAN_CHANCE = 0.65f;
    private const float STEAL_OFFSET_PER_SPEED_POINT = 0.06f;
    private const float STEAL_OFFSET_PER_CATCHER_ARM_POINT = -0.05f;
    private const float STEAL_OFFSET_PER_OFFENSE_UPGRADE_LEVEL = 0.01f;
    private const float STEAL_OF_THIRD_OFFSET = -0.1f;
    /// <summary>
    /// Per-at-bat strikeout and walk rates. After their offsets the strikeout rate is clamped to
    /// 0.02..0.45 and the walk rate to 0.02..0.25.
    /// </summary>
    private const float STRIKEOUT_MEDIAN_RATE = 0.18f;
    private const float STRIKEOUT_RATE_OFFSET_PER_STUFF_POINT = 0.02f;
    private const float STRIKEOUT_RATE_OFFSET_PER_HITTING_POINT = -0.015f;
    private const float STRIKEOUT_RATE_OFFSET_PER_PITCHING_UPGRADE_LEVEL = 0.005f;
    private const float BEGINNER_STRIKEOUT_RATE_OFFSET = -0.05f;
    private const float WALK_MEDIAN_RATE = 0.08f;
    private const float WALK_RATE_OFFSET_PER_CONTROL_POINT = -0.012f;
    private const float WALK_RATE_OFFSET_PER_HITTING_POINT = 0.004f;
    private const float MIN_AT_BAT_STYLE_RATE = 0.02f;
    private const float MAX_STRIKEOUT_RATE = 0.45f;
    private const float MAX_WALK_RATE = 0.25f;
    /// <summary>
    /// Credits for one styled at bat. Each at bat adds round(Random.Range(0, 2 * rate) * 100),
    /// which averages rate * 100, so a rate of 0.2 styles about one at bat in five.
    /// </summary>
    private const int AT_BAT_STYLE_CREDITS_NEEDED = 100;
    /// <summary>
    /// A planned walk turns into an almost-walk with 0.25 plus 0.03 per control point above 5, so
    /// better control keeps the pitcher in the at bat more often.
    /// </summary>
    private const float ALMOST_WALK_MEDIAN_CHANCE = 0.25f;
    private const float ALMOST_WALK_OFFSET_PER_CONTROL_POINT = 0.03f;
    /// <summary>
    /// From the 7th inning, against a batter whose hitting plus power is at least 15 and whose
    /// hitting beats the pitcher's stuff, the walk is tried half the time.
    /// </summary>
    private const int INTENTIONAL_WALK_MIN_INNING = 7;
    private const int INTENTIONAL_WALK_MIN_BATTER_RATING = 15;
    private const float INTENTIONAL_WALK_CHANCE = 0.5f;
    /// <summary>
    /// Pitch mishap chances, each lowered per rating point above 5 and never below
    /// MIN_PITCH_MISHAP_CHANCE. Control 10 would put a wild pitch at 0.02 - 0.03 = -0.01, which the
    /// floor raises to 0.003.
    /// </summary>
    private const float WILD_PITCH_MEDIAN_CHANCE = 0.02f;
    private const float WILD_PITCH_OFFSET_PER_CONTROL_POINT = -0.006f;
    private const float PASSED_BALL_MEDIAN_CHANCE = 0.015f;
    private const float PASSED_BALL_OFFSET_PER_ARM_POINT = -0.004f;
    private const float HIT_BY_PITCH_MEDIAN_CHANCE = 0.01f;
    private const float HIT_BY_PITCH_OFFSET_PER_CONTROL_POINT = -0.003f;
    private const float MIN_PITCH_MISHAP_CHANCE = 0.003f;
    /// <summary>
    /// Pitchout chance with a steal possible: 0.04, or 0.2 when the user called the steal, plus
    /// 0.01 per runner speed point above 5.
    /// </summary>
    private const float PITCHOUT_MEDIAN_CHANCE = 0.04f;
    private const float PITCHOUT_ON_STEAL_CHANCE = 0.2f;
    private const float PITCHOUT_OFFSET_PER_SPEED_POINT = 0.01f;
    /// <summary>
    /// A pitcher with control below 8 can balk on a pickoff move.
    /// </summary>
    private const int BALK_MAX_CONTROL_RATING = 8;

    // Pitcher fatigue.
    private const int STARTER_BASE_STAMINA_INNINGS = 4;
    private const int RELIEVER_BASE_STAMINA_INNINGS = 1;
    /// <summary>
    /// Three or more innings past stamina shows EXHAUSTED; one or two shows TIRED.
    /// </summary>
    private const int EXHAUSTED_INNINGS_PAST_STAMINA = 3;
    /// <summary>
    /// Struggling means at least 3 runs allowed and no fewer runs than innings pitched: 3 runs in 2
    /// innings counts, 3 in 4 does not.
    /// </summary>
    private const int STRUGGLING_MIN_RUNS_ALLOWED = 3;

    // Hints. Upgrade prompts are indexed like UpgradesOwned, rating prompts by RATING_*.
    private const float HINT_CHANCE = 0.3f;
    /// <summary>
    /// A matchup note needs batter hitting and pitcher stuff at least 3 apart, in either direction.
    /// </summary>
    private const int MATCHUP_NOTE_MIN_RATING_GAP = 3;
    private const int FAST_RUNNER_SPEED_RATING = 6;
    private const int WEAK_RATING = 3;
    private const int STRONG_RATING = 8;
    /// <summary>
    /// The UPGRADE_* values index UPGRADE_PROMPT_KEYS, so their order must match it.
    /// UPGRADE_OFFENSE also stands for no defense prompt in
    /// ShouldShowDefenseUpgradePromptForThisPlay.
    /// </summary>
    private const int UPGRADE_OFFENSE = 0;
    private const int UPGRADE_INFIELD = 1;
    private const int UPGRADE_OUTFIELD = 2;
    private const int UPGRADE_PITCHING = 3;
    /// <summary>
    /// Localisation keys, passed to Strings.GetString by GetUpgradePromptStringForThisPlay.
    /// </summary>
    private static readonly string[] UPGRADE_PROMPT_KEYS =
    {
        "Upgrade your Offense to run the bases better!",
        "Their Infield upgrade made that play. Upgrade yours!",
        "Their Outfield upgrade made that catch. Upgrade yours!",
        "Their Pitching upgrade got that strikeout. Upgrade yours!"
    };
    /// <summary>
    /// The RATING_* values index RATING_LABEL_KEYS and pick a case in GetRating; the order of the
    /// three must agree.
    /// </summary>
    private const int RATING_HITTING = 0;
    private const int RATING_POWER = 1;
    private const int RATING_SPEED = 2;
    private const int RATING_ARM = 3;
    private const int RATING_CONTROL = 4;
    private const int RATING_STUFF = 5;
    private static readonly string[] RATING_LABEL_KEYS = { "HIT", "PWR", "SPD", "ARM", "CTL", "STF" };

    /// <summary>
    /// By hit result: the text shown for the play, and the inning log's line about the batter or
    /// runner ({0}), null when the play makes none.
    /// </summary>
    private static readonly Dictionary<EHitResult, string[]> PLAY_TEXT_KEYS = new Dictionary<EHitResult, string[]>
    {
        { EHitResult.Strikeout, new string[] { "Strikeout!", "{0} struck out" } },
        { EHitResult.Walk, new string[] { "Walk", "{0} walked" } },
        { EHitResult.HitByPitch, new string[] { "Hit by Pitch!", "{0} was hit by a pitch" } },
        { EHitResult.Single, new string[] { "Single!", "{0} singled" } },
        { EHitResult.SingleRunnersOneBase, new string[] { "Single!", "{0} singled" } },
        { EHitResult.SingleRunnersTwoBases, new string[] { "Single!", "{0} singled" } },
        { EHitResult.SingleAndError, new string[] { "Single and an Error!", "{0} singled and took 2nd on an error" } },
        { EHitResult.SingleOnBunt, new string[] { "Single!", "{0} bunted for a hit" } },
        { EHitResult.Double, new string[] { "Double!", "{0} doubled" } },
        { EHitResult.DoubleRunnersTwoBases, new string[] { "Double!", "{0} doubled" } },
        { EHitResult.DoubleRunnersScore, new string[] { "Double!", "{0} doubled" } },
        { EHitResult.GroundRuleDouble, new string[] { "Ground Rule Double!", "{0} doubled" } },
        { EHitResult.Triple, new string[] { "Triple!", "{0} tripled" } },
        { EHitResult.HomeRun, new string[] { "Home Run!", "{0} homered" } },
        { EHitResult.HomeRunWeak, new string[] { "Home Run!", "{0} homered" } },
        { EHitResult.GroundOut, new string[] { "Ground Out", "{0} grounded out" } },
        { EHitResult.GroundOutPossibleDP, new string[] { "Ground Out", "{0} grounded out" } },
        { EHitResult.FlyOutRunnersHold, new string[] { "Fly Out", "{0} flied out" } },
        { EHitResult.FlyOutRunnersAdvance, new string[] { "Fly Out", "{0} flied out" } },
        { EHitResult.Popout, new string[] { "Pop Out", "{0} popped out" } },
        { EHitResult.Lineout, new string[] { "Line Out", "{0} lined out" } },
        { EHitResult.LineoutPossibleExtraOuts, new string[] { "Line Out", "{0} lined out" } },
        { EHitResult.Foul, new string[] { "Foul Ball", null } },
        { EHitResult.FoulBunt, new string[] { "Foul Bunt", null } },
        { EHitResult.BuntPopout, new string[] { "Pop Out", "{0} popped out" } },
        { EHitResult.SacrificeBuntRunnersAdvance, new string[] { "Sacrifice Bunt", "{0} sacrificed" } },
        { EHitResult.PoorBuntLeadRunnerOut, new string[] { "Lead Runner Out", "{0} bunted into a force out" } },
        { EHitResult.ErrorOneBaseOnGrounderField, new string[] { "Error!", "{0} reached on an error" } },
        { EHitResult.ErrorOneBaseOnGrounderThrow, new string[] { "Error!", "{0} reached on an error" } },
        { EHitResult.ErrorOneBaseOnFlyBall, new string[] { "Error!", "{0} reached on an error" } },
        { EHitResult.ErrorTwoBasesOnFlyBall, new string[] { "Error!", "{0} reached on an error" } },
        { EHitResult.ErrorOneBaseOnPopUp, new string[] { "Error!", "{0} reached on an error" } },
        { EHitResult.SafeGoingForExtraBase, new string[] { "Safe!", "{0} took the extra base" } },
        { EHitResult.OutGoingForExtraBase, new string[] { "Out!", "{0} was thrown out on the bases" } },
        { EHitResult.SafeOnSteal, new string[] { "Stolen Base!", "{0} stole a base" } },
        { EHitResult.OutOnSteal, new string[] { "Caught Stealing!", "{0} was caught stealing" } },
        { EHitResult.SafeOnPickoff, new string[] { "Safe!", null } },
        { EHitResult.OutOnPickoff, new string[] { "Picked Off!", "{0} was picked off" } },
        { EHitResult.BalkOnPickoff, new string[] { "Balk!", "Runners moved up on a balk" } },
        { EHitResult.WildPitch, new string[] { "Wild Pitch!", "Runners moved up on a wild pitch" } },
        { EHitResult.PassedBall, new string[] { "Passed Ball!", "Runners moved up on a passed ball" } }
    };

    /// <summary>
    /// Set by DetermineHitResult, DetermineIfRunnerStealsSafely and the Force methods, and
    /// rewritten by UpdateGameStatusAtEndOfPlay for a two-strike foul bunt. It goes back to None
    /// only through ResetHitResult, since Reset leaves it.
    /// </summary>
    public EHitResult hitResult = EHitResult.None;
    /// <summary>
    /// Set by DetermineHitResult, or for a bunt by CalculateBatBallCollision; Reset clears it to
    /// None.
    /// </summary>
    public EContactType contactType = EContactType.None;
    /// <summary>
    /// Carried across pitches and at bats until ComputeAndSetAtBatExpectedStyle sets it again.
    /// </summary>
    public ETypicalAtBatEnding atBatExpectedStyle = ETypicalAtBatEnding.BallInPlay;

    /// <summary>
    /// Set first by DetermineHitResult and then by
    /// DetermineHitBallPhysicsFromHitResultThenLaunchBall from the flight's distance; Reset clears
    /// them.
    /// </summary>
    public bool bAllowCameraToRotate;
    public bool bAllowCameraToPullBackFartherThanNormalOnWideRotate;
    /// <summary>
    /// Set true only in RollOutType's grounder branch for a hard grounder that becomes an out;
    /// ShouldShowDefenseUpgradePromptForThisPlay reads it for the infield prompt.
    /// </summary>
    public bool bGroundOutHitVeryHard;
    /// <summary>
    /// DetermineHitResult stores the raw angle; the launch method replaces both with the angle it
    /// actually flies.
    /// </summary>
    public float fCameraRelativeHitAngle;
    public float fFinalHitAngleUsed;

    /// <summary>
    /// Given by Init. ShouldTheCatcherAllowAPassedBall checks it for null; the launch and collision
    /// methods use it without a check.
    /// </summary>
    private FieldingManager fieldingManager;

    // The play being applied to the scoreboard: the batter at index 0 and the runners on 1st to
    // 3rd, who has scored, and the outs.
    private string[] playBases;
    /// <summary>
    /// Runners who crossed the plate on this play, in order; emptied when the play makes the third
    /// out.
    /// </summary>
    private readonly List<string> playScorers = new List<string>();
    /// <summary>
    /// Starts at the scoreboard's outs before the play, so it holds the inning's total, not the
    /// play's; it is capped at 3 when written back.
    /// </summary>
    private int playOuts;

    // What the last play applied to the scoreboard did, for its texts and hints.
    private int iLastPlayOutsMade;
    /// <summary>
    /// iLastPlayOutsMade over 1 marks a double play for GetPlayTextKeys; the run count feeds the
    /// inning log's suffix.
    /// </summary>
    private int iLastPlayRunsScored;
    /// <summary>
    /// The runner ID is set only for steals, pickoffs and extra-base tries; then the log line and
    /// prompts name that runner instead of the batter.
    /// </summary>
    private string lastPlayBatterID;
    private string lastPlayRunnerID;
    /// <summary>
    /// True from UpdateGameStatusAtEndOfPlay until Reset; it changes how
    /// ShouldUserGetChoiceForExtraBase reads the bases.
    /// </summary>
    private bool bPlayAppliedToScoreboard;

    /// <summary>
    /// The first-pitch decision of ShouldThePitcherTryToIntentionallyWalkThisHitter, kept for the
    /// rest of the at bat.
    /// </summary>
    private bool bIntentionalWalkUnderway;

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
        // Clearing this makes the next play's extra-base choice count from the runners' starting
        // bases again.
        bPlayAppliedToScoreboard = false;
        contactType = EContactType.None;
        bAllowCameraToRotate = false;
        bAllowCameraToPullBackFartherThanNormalOnWideRotate = false;
        bGroundOutHitVeryHard = false;
        fCameraRelativeHitAngle = 0f;
        fFinalHitAngleUsed = 0f;
    }

    /// <summary>
    /// The only way hitResult returns to None.
    /// </summary>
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

    /// <summary>
    /// True for either foul kind; a two-strike foul bunt no longer counts once
    /// UpdateGameStatusAtEndOfPlay has turned it into a Strikeout.
    /// </summary>
    public bool IsHitResultAFoul()
    {
        return hitResult == EHitResult.Foul || hitResult == EHitResult.FoulBunt;
    }

    public bool IsHitResultAStealAttempt()
    {
        return hitResult == EHitResult.SafeOnSteal || hitResult == EHitResult.OutOnSteal;
    }

    /// <summary>
    /// The launch method gives these three contact types the faster spin.
    /// </summary>
    public bool WasMostRecentContactHitWell()
    {
        return contactType == EContactType.HardGrounder || contactType == EContactType.LineDrive || contactType == EContactType.DeepFlyBall;
    }

    public bool WasMostRecentContactHitPoorly()
    {
        return contactType == EContactType.WeakPopFly || contactType == EContactType.WeakGrounder;
    }

    /// <summary>
    /// Contact is rolled first, then fair or foul from the angle, then hit or out from a hit chance
    /// built from ratings, upgrades, experience, pull side and the at bat's style. It also adds the
    /// expected hit and out averages and the pulled, pushed and weak-contact tallies to the
    /// scoreboard.
    /// </summary>
    public void DetermineHitResult(PlayerData pitcherData, PlayerData batterData, float hitAngle, int inningsPlayed, bool bExperiencedPlayer)
    {
        GameData game = AppManager.Instance.ActiveGame;
        ScoreboardData scoreboard = game.Scoreboard;

        // The contact must be rolled before the foul test, because catching a foul pop depends on
        // it being a WeakPopFly.
        contactType = RollContactType(pitcherData, batterData);
        bool bInTheAir = contactType == EContactType.LineDrive || contactType == EContactType.FlyBall || contactType == EContactType.DeepFlyBall;
        bGroundOutHitVeryHard = false;
        fFinalHitAngleUsed = hitAngle;
        fCameraRelativeHitAngle = hitAngle;

        // Beyond the foul lines; a pop-up close to them may still be caught.
        if (Mathf.Abs(hitAngle) > FOUL_LINE_ANGLE)
        {
            // A foul never lets the camera rotate; the early return skips every fair-ball tally
            // below.
            bAllowCameraToRotate = false;
            // A WeakPopFly at 52 degrees is caught half the time; at 65 degrees, or any other
            // contact past 45, it is always a Foul.
            bool bCaught = contactType == EContactType.WeakPopFly && Mathf.Abs(hitAngle) < FOUL_POP_CATCHABLE_ANGLE && Chance(FOUL_POP_CAUGHT_CHANCE);
            hitResult = bCaught ? EHitResult.Popout : EHitResult.Foul;
            return;
        }
        bAllowCameraToRotate = bInTheAir;

        // A right-handed batter, or a switch hitter facing a left-hander, pulls the ball to left
        // field (negative angles).
        bool bBatsRight = batterData.Handedness == EHandedness.Right || (batterData.Handedness == EHandedness.Both && pitcherData.Handedness == EHandedness.Left);
        // pullAngle is positive toward the batter's pull side: a right-handed batter's ball at -20
        // degrees gives 20, which is over 15, so it counts as pulled.
        float pullAngle = bBatsRight ? -hitAngle : hitAngle;
        bool bPulled = pullAngle > PULL_ANGLE;
        bool bPushed = pullAngle < -PULL_ANGLE;

        UpgradesOwned fieldingUpgrades = GetUpgrades(game.FieldingTeam);
        // Balls in the air face the fielding team's outfield upgrade, grounders and weak contact
        // its infield upgrade; the same level feeds RollOutType's error chance.
        int iDefenseLevel = bInTheAir ? fieldingUpgrades.Outfield : fieldingUpgrades.Infield;

        // A missing boost list is read as empty, and no matching ID leaves boost null, which adds
        // no hitting bonus.
        BattingBoost boost = Array.Find(AppManager.Instance.Configuration.BattingBoosts ?? new BattingBoost[0], item => item.ID == game.BattingTeam.BattingBoostID);
        // Hitting 7 with no boost, stuff 4, batting offense 2 against infield 1 on a hard grounder
        // gives 0.35 + 0.04 + 0.015 + 0.004 = 0.409 before the bonuses below.
        float hitChance = HIT_CHANCE_BY_CONTACT[(int)contactType]
            + (batterData.HittingRating + (boost == null ? 0 : boost.HittingBonus) - 5) * HIT_CHANCE_OFFSET_PER_HITTING_POINT
            + (pitcherData.StuffRating - 5) * HIT_CHANCE_OFFSET_PER_STUFF_POINT
            + (GetUpgrades(game.BattingTeam).Offense - iDefenseLevel) * HIT_CHANCE_OFFSET_PER_UPGRADE_LEVEL;
        // A user not yet experienced gets 0.03 more on every fair ball.
        if (!bExperiencedPlayer)
        {
            hitChance += BEGINNER_HIT_CHANCE_BONUS;
        }
        if (bPulled)
        {
            hitChance += PULLED_BALL_HIT_CHANCE_OFFSET;
        }
        else if (bPushed)
        {
            hitChance += PUSHED_BALL_HIT_CHANCE_OFFSET;
        }
        // A pitcher expected to dominate the at bat also gets weaker contact; one behind in the
        // count gives the batter a better pitch to hit.
        if (atBatExpectedStyle == ETypicalAtBatEnding.Strikeout)
        {
            hitChance += STRIKEOUT_STYLE_HIT_CHANCE_OFFSET;
        }
        else if (atBatExpectedStyle != ETypicalAtBatEnding.BallInPlay)
        {
            hitChance += WALK_STYLE_HIT_CHANCE_OFFSET;
        }
        // The clamp keeps a hit always possible and never certain: a line drive with every bonus
        // stops at 0.9.
        hitChance = Mathf.Clamp(hitChance, MIN_HIT_CHANCE, MAX_HIT_CHANCE);
        // Sums of the chances used, so across fair balls these totals give the expected hits and
        // outs.
        scoreboard.TotalBattingAverageUsed += hitChance;
        scoreboard.TotalOutsAverageUsed += 1f - hitChance;

        bool bHit = Chance(hitChance);
        // Both rolls read contactType set above; RollOutType may set bGroundOutHitVeryHard, which
        // was cleared first.
        hitResult = bHit ? RollHitType(game, batterData, bInTheAir) : RollOutType(game, batterData, iDefenseLevel);

        // Fouls returned earlier, so these tallies count fair balls only.
        if (bPulled)
        {
            scoreboard.BallPulledFair++;
            scoreboard.HitsOnPulledBalls += bHit ? 1 : 0;
        }
        else if (bPushed)
        {
            scoreboard.BallPushedFair++;
            scoreboard.HitsOnPushedBalls += bHit ? 1 : 0;
        }
        if (WasMostRecentContactHitPoorly())
        {
            scoreboard.WeakContacts++;
            scoreboard.WeakContactHits += bHit ? 1 : 0;
        }

        // Only home runs pull the camera back here; the launch method later sets this from the
        // flight's distance instead.
        bAllowCameraToPullBackFartherThanNormalOnWideRotate = hitResult == EHitResult.HomeRun || hitResult == EHitResult.HomeRunWeak;
        // A static flag shared with the fielding code: true for all ground contact; the launch
        // method overwrites it for singles.
        FieldingManager.bSingleIsAGrounder = !bInTheAir;
    }

    /// <summary>
    /// An empty string when hitResult has no text, such as None. The double-play text depends on
    /// iLastPlayOutsMade, so it shows only after UpdateGameStatusAtEndOfPlay has applied the play.
    /// </summary>
    public string DetermineHitResultStringToShow()
    {
        string resultKey = GetPlayTextKeys()[0];
        return resultKey == null ? string.Empty : Strings.GetString(resultKey);
    }

    /// <summary>
    /// The runner on 2nd if any, else the one on 1st, against the fielding team's catcher.
    /// </summary>
    public void DetermineIfRunnerStealsSafely()
    {
        GameData game = AppManager.Instance.ActiveGame;
        // A runner on 2nd is taken to steal third, matching GetStealingRunnerBase when the play is
        // applied.
        bool bStealingThird = game.ManOnBase(2);
        PlayerData runner = GetPlayer(bStealingThird ? game.Scoreboard.PlayerOnSecond : game.Scoreboard.PlayerOnFirst);
        PlayerData catcher = GetPlayer(game.FieldingTeam.RosterData.Catcher);

        float stealChance = STEAL_MEDIAN_CHANCE
            + (runner.SpeedRating - 5) * STEAL_OFFSET_PER_SPEED_POINT
            + (catcher.ArmRating - 5) * STEAL_OFFSET_PER_CATCHER_ARM_POINT
            + GetUpgrades(game.BattingTeam).Offense * STEAL_OFFSET_PER_OFFENSE_UPGRADE_LEVEL;
        if (bStealingThird)
        {
            stealChance += STEAL_OF_THIRD_OFFSET;
        }
        // Only the outcome is set here; UpdateGameStatusAtEndOfPlay moves or removes the runner.
        hitResult = Chance(stealChance) ? EHitResult.SafeOnSteal : EHitResult.OutOnSteal;
    }

    /// <summary>
    /// Each team earns strikeout and walk credits every at bat, on average its expected rate; an at
    /// bat is styled as a strikeout or a walk when a credit fills up, so the rates hold over a game.
    /// </summary>
    public void ComputeAndSetAtBatExpectedStyle(PlayerData pitcherData, PlayerData batterData, int inningsPlayed)
    {
        GameData game = AppManager.Instance.ActiveGame;
        TeamData battingTeam = game.BattingTeam;

        // Stuff 8, hitting 4 and pitching upgrade 2 give 0.18 + 0.06 + 0.015 + 0.01 = 0.265, and a
        // beginner gets 0.215.
        float strikeoutRate = STRIKEOUT_MEDIAN_RATE
            + (pitcherData.StuffRating - 5) * STRIKEOUT_RATE_OFFSET_PER_STUFF_POINT
            + (batterData.HittingRating - 5) * STRIKEOUT_RATE_OFFSET_PER_HITTING_POINT
            + GetUpgrades(game.FieldingTeam).Pitching * STRIKEOUT_RATE_OFFSET_PER_PITCHING_UPGRADE_LEVEL;
        // Beginners are told apart by inningsPlayed against GameplayManager's threshold, not by a
        // passed flag as in DetermineHitResult.
        if (inningsPlayed < GameplayManager.EXPERIENCED_PLAYER_INNINGS_PLAYED_THRESHOLD)
        {
            strikeoutRate += BEGINNER_STRIKEOUT_RATE_OFFSET;
        }
        // Control 8 and hitting 4 give 0.08 - 0.036 - 0.004 = 0.04, below the 0.02 floor only at
        // extreme ratings.
        float walkRate = WALK_MEDIAN_RATE
            + (pitcherData.ControlRating - 5) * WALK_RATE_OFFSET_PER_CONTROL_POINT
            + (batterData.HittingRating - 5) * WALK_RATE_OFFSET_PER_HITTING_POINT;
        strikeoutRate = Mathf.Clamp(strikeoutRate, MIN_AT_BAT_STYLE_RATE, MAX_STRIKEOUT_RATE);
        walkRate = Mathf.Clamp(walkRate, MIN_AT_BAT_STYLE_RATE, MAX_WALK_RATE);
        // The expected walks grow by the clamped rate each at bat, whatever the rolls below
        // decide.
        game.Scoreboard.ExpectedWalks += walkRate;

        // A rate of 0.2 adds 0 to 40 credits, 20 on average, so the bucket fills about every fifth
        // at bat.
        battingTeam.BattingStrikeoutCredits += Mathf.RoundToInt(UnityEngine.Random.Range(0f, 2f * strikeoutRate) * AT_BAT_STYLE_CREDITS_NEEDED);
        battingTeam.BattingWalkCredits += Mathf.RoundToInt(UnityEngine.Random.Range(0f, 2f * walkRate) * AT_BAT_STYLE_CREDITS_NEEDED);

        // A walk wins ties and needs at least as many credits as strikeouts; only the chosen
        // bucket is spent, so the other keeps its credits for a later at bat.
        if (battingTeam.BattingWalkCredits >= AT_BAT_STYLE_CREDITS_NEEDED && battingTeam.BattingWalkCredits >= battingTeam.BattingStrikeoutCredits)
        {
            atBatExpectedStyle = ETypicalAtBatEnding.Walk;
            battingTeam.BattingWalkCredits -= AT_BAT_STYLE_CREDITS_NEEDED;
        }
        else if (battingTeam.BattingStrikeoutCredits >= AT_BAT_STYLE_CREDITS_NEEDED)
        {
            atBatExpectedStyle = ETypicalAtBatEnding.Strikeout;
            battingTeam.BattingStrikeoutCredits -= AT_BAT_STYLE_CREDITS_NEEDED;
        }
        else
        {
            atBatExpectedStyle = ETypicalAtBatEnding.BallInPlay;
        }
    }

    /// <summary>
    /// On three balls, a pitcher with better control more often finds the zone again, so that
    /// taking every pitch does not always pay.
    /// </summary>
    public void ConsiderChangingAtBatTypeWalkToAlmostWalkToKeepUserHonest()
    {
        PlayerData pitcher = GetPlayer(AppManager.Instance.ActiveGame.FieldingTeam.Pitcher);
        // Control 9 gives 0.25 + 0.12 = 0.37; control 1 gives 0.13.
        if (atBatExpectedStyle == ETypicalAtBatEnding.Walk && Chance(ALMOST_WALK_MEDIAN_CHANCE + (pitcher.ControlRating - 5) * ALMOST_WALK_OFFSET_PER_CONTROL_POINT))
        {
            atBatExpectedStyle = ETypicalAtBatEnding.AlmostWalk;
        }
    }

    /// <summary>
    /// Returns whether any runs scored on the play.
    /// </summary>
    public bool UpdateGameStatusAtEndOfPlay(PlayerData batterData)
    {
        // Copies the bases into playBases, applies hitResult to the copy, then writes outs, bases,
        // score, stats, errors, the count and the next batter back. Returns whether runs scored.
        GameData game = AppManager.Instance.ActiveGame;
        ScoreboardData scoreboard = game.Scoreboard;
        TeamData battingTeam = game.BattingTeam;
        TeamData fieldingTeam = game.FieldingTeam;
        bool bVisitorsBatting = battingTeam == game.VisitingTeam;

        // A foul bunt with two strikes is strike three.
        if (hitResult == EHitResult.FoulBunt && scoreboard.Strikes >= 2)
        {
            // Once rewritten, the play takes the Strikeout branch below and shows and logs as a
            // strikeout.
            hitResult = EHitResult.Strikeout;
        }

        // Index 0 is the batter at the plate; indexes 1 to 3 are overwritten at once from the
        // scoreboard.
        playBases = new string[] { batterData.ID, ScoreboardData.EMPTY_BASE, ScoreboardData.EMPTY_BASE, ScoreboardData.EMPTY_BASE };
        playBases[1] = game.ManOnBase(1) ? scoreboard.PlayerOnFirst : ScoreboardData.EMPTY_BASE;
        playBases[2] = game.ManOnBase(2) ? scoreboard.PlayerOnSecond : ScoreboardData.EMPTY_BASE;
        playBases[3] = game.ManOnBase(3) ? scoreboard.PlayerOnThird : ScoreboardData.EMPTY_BASE;
        playScorers.Clear();
        // Outs are counted on from the current total; PutOut adds to it.
        playOuts = scoreboard.Outs;
        lastPlayBatterID = batterData.ID;
        // Left null unless a steal, pickoff or extra-base try names a runner.
        lastPlayRunnerID = null;
        // Stays 0 on errors and outs, so CountHit runs only for real hits.
        int iHitBases = 0;
        bool bError = false;
        // Cases that leave the batter at the plate set this false, so the count and the batting
        // order stay.
        bool bPlateAppearanceOver = true;

        switch (hitResult)
        {
            case EHitResult.Single:
            case EHitResult.SingleRunnersOneBase:
            case EHitResult.SingleOnBunt:
                BatterReaches(1, 1);
                iHitBases = 1;
                break;
            case EHitResult.SingleRunnersTwoBases:
                // Runners take two bases: the one on 2nd scores and the one on 1st goes to 3rd.
                BatterReaches(1, 2);
                iHitBases = 1;
                break;
            case EHitResult.SingleAndError:
                // The batter is credited with a single (iHitBases 1) but stands on 2nd, and the
                // fielding team is charged an error.
                BatterReaches(2, 2);
                iHitBases = 1;
                bError = true;
                break;
            case EHitResult.Double:
            case EHitResult.DoubleRunnersTwoBases:
            case EHitResult.GroundRuleDouble:
                BatterReaches(2, 2);
                iHitBases = 2;
                break;
            case EHitResult.DoubleRunnersScore:
                // Runners move four bases, so every runner scores on this double.
                BatterReaches(2, 4);
                iHitBases = 2;
                break;
            case EHitResult.Triple:
                // Every runner scores ahead of the batter, who stops on 3rd.
                BatterReaches(3, 4);
                iHitBases = 3;
                break;
            case EHitResult.HomeRun:
            case EHitResult.HomeRunWeak:
                BatterReaches(4, 4);
                iHitBases = 4;
                break;
            case EHitResult.ErrorOneBaseOnGrounderField:
            case EHitResult.ErrorOneBaseOnGrounderThrow:
            case EHitResult.ErrorOneBaseOnFlyBall:
            case EHitResult.ErrorOneBaseOnPopUp:
                BatterReaches(1, 1);
                bError = true;
                break;
            case EHitResult.ErrorTwoBasesOnFlyBall:
                BatterReaches(2, 2);
                bError = true;
                break;
            case EHitResult.Walk:
            case EHitResult.HitByPitch:
                // Only the runners forced by the batter move up.
                int iFirstOpenBase = 1;
                while (iFirstOpenBase < 4 && playBases[iFirstOpenBase] != ScoreboardData.EMPTY_BASE)
                {
                    iFirstOpenBase++;
                }
                // Moving from the top down empties each base before the runner behind steps onto
                // it.
                for (int iBase = iFirstOpenBase - 1; iBase >= 0; iBase--)
                {
                    AdvanceRunner(iBase, 1);
                }
                // A hit batsman moves runners the same way but adds no walk stats.
                if (hitResult == EHitResult.Walk)
                {
                    AddStat(battingTeam, batterData.ID, EStats.Walks);
                    game.CurrentInningLog.WalksCount++;
                    scoreboard.Walks++;
                }
                break;
            case EHitResult.Strikeout:
            case EHitResult.FlyOutRunnersHold:
            case EHitResult.Popout:
            case EHitResult.Lineout:
            case EHitResult.BuntPopout:
                // The batter is removed and an out added; runners stay where they are.
                PutOut(0);
                break;
            case EHitResult.GroundOut:
            case EHitResult.SacrificeBuntRunnersAdvance:
                PutOut(0);
                // Every runner moves up one, so a runner on 3rd scores unless this out is the
                // third.
                AdvanceRunners(1);
                break;
            case EHitResult.GroundOutPossibleDP:
                // The runner on 1st is forced first, only with fewer than two outs before the
                // play: with none out and a runner on 1st the play ends with two outs and the
                // runner gone; the others still move up.
                if (playBases[1] != ScoreboardData.EMPTY_BASE && playOuts < 2)
                {
                    PutOut(1);
                }
                PutOut(0);
                AdvanceRunners(1);
                break;
            case EHitResult.FlyOutRunnersAdvance:
                // The runners on 2nd and 3rd tag up; the one on 1st holds.
                PutOut(0);
                // The runner on 3rd is moved before the one on 2nd so 3rd is empty when he
                // arrives.
                AdvanceRunner(3, 1);
                AdvanceRunner(2, 1);
                break;
            case EHitResult.LineoutPossibleExtraOuts:
                // The lead runner is doubled off his base.
                PutOut(0);
                // The lead runner is found after the batter's out; with nobody on, the play is a
                // single out.
                if (GetLeadRunnerBase() > 0)
                {
                    PutOut(GetLeadRunnerBase());
                }
                break;
            case EHitResult.PoorBuntLeadRunnerOut:
                // With runners on 1st and 2nd, the runner on 2nd is out, the runner on 1st moves
                // to 2nd and the batter reaches 1st; with nobody on, the batter is out.
                if (GetLeadRunnerBase() > 0)
                {
                    PutOut(GetLeadRunnerBase());
                    BatterReaches(1, 1);
                }
                else
                {
                    PutOut(0);
                }
                break;
            case EHitResult.Foul:
            case EHitResult.FoulBunt:
                // A foul never makes strike three; a two-strike foul bunt was already turned into
                // a strikeout above.
                if (scoreboard.Strikes < 2)
                {
                    scoreboard.Strikes++;
                }
                bPlateAppearanceOver = false;
                break;
            case EHitResult.WildPitch:
            case EHitResult.PassedBall:
            case EHitResult.BalkOnPickoff:
                // Every runner moves up one and a runner on 3rd scores; the batter on index 0
                // stays, since AdvanceRunners starts at 1.
                AdvanceRunners(1);
                bPlateAppearanceOver = false;
                break;
            case EHitResult.SafeOnSteal:
                // The ID is read before the move, because AdvanceRunner empties the base.
                lastPlayRunnerID = playBases[GetStealingRunnerBase()];
                AdvanceRunner(GetStealingRunnerBase(), 1);
                AddStat(battingTeam, lastPlayRunnerID, EStats.StolenBases);
                game.CurrentInningLog.StealsCount++;
                bPlateAppearanceOver = false;
                break;
            case EHitResult.OutOnSteal:
                lastPlayRunnerID = playBases[GetStealingRunnerBase()];
                PutOut(GetStealingRunnerBase());
                bPlateAppearanceOver = false;
                break;
            case EHitResult.OutOnPickoff:
                // Only the runner on 1st is picked off.
                lastPlayRunnerID = playBases[1];
                PutOut(1);
                bPlateAppearanceOver = false;
                break;
            // The hit itself was applied already: the runner now on 3rd tries for home, else the
            // one on 2nd for 3rd.
            case EHitResult.SafeGoingForExtraBase:
                // The runner's ID is read before AdvanceRunner or PutOut empties his base.
                lastPlayRunnerID = playBases[GetExtraBaseRunnerBase()];
                AdvanceRunner(GetExtraBaseRunnerBase(), 1);
                bPlateAppearanceOver = false;
                break;
            case EHitResult.OutGoingForExtraBase:
                lastPlayRunnerID = playBases[GetExtraBaseRunnerBase()];
                PutOut(GetExtraBaseRunnerBase());
                bPlateAppearanceOver = false;
                break;
            // None, SafeOnPickoff and other results leave the bases and outs alone and keep the
            // batter up.
            default:
                bPlateAppearanceOver = false;
                break;
        }

        int iOutsBefore = scoreboard.Outs;
        // The cap holds a double play on two outs at 3, and iLastPlayOutsMade is taken after it.
        scoreboard.Outs = Mathf.Min(playOuts, 3);
        iLastPlayOutsMade = scoreboard.Outs - iOutsBefore;
        // No run counts on a play that ends the half inning; the end of the inning clears the bases.
        if (scoreboard.Outs < 3)
        {
            // Bases are written back only while the half inning goes on.
            scoreboard.PlayerOnFirst = playBases[1];
            scoreboard.PlayerOnSecond = playBases[2];
            scoreboard.PlayerOnThird = playBases[3];
        }
        else
        {
            // The third out wipes the play's runs, so none are scored or credited below.
            playScorers.Clear();
        }

        iLastPlayRunsScored = playScorers.Count;
        if (iLastPlayRunsScored > 0)
        {
            // The batting team's margin before the runs, positive when ahead.
            int iLeadBefore = bVisitorsBatting ? scoreboard.VisitingTeamScore - scoreboard.HomeTeamScore : scoreboard.HomeTeamScore - scoreboard.VisitingTeamScore;
            if (bVisitorsBatting)
            {
                scoreboard.VisitingTeamScore += iLastPlayRunsScored;
            }
            else
            {
                scoreboard.HomeTeamScore += iLastPlayRunsScored;
            }
            game.CurrentInningLog.RunsCount += iLastPlayRunsScored;
            foreach (string runnerID in playScorers)
            {
                AddStat(battingTeam, runnerID, EStats.Runs);
            }
            // Runs allowed feed IsPitcherOnTeamStruggling.
            fieldingTeam.CurrentPitcherRunsAllowed += iLastPlayRunsScored;

            // The pitchers in the game when a team takes the lead are in line for the decision.
            if (iLeadBefore <= 0 && iLeadBefore + iLastPlayRunsScored > 0)
            {
                // Trailing 2-3 and scoring 2 turns a lead of -1 into +1, so both current pitchers
                // are marked; going from a tie to a lead counts too, adding to a lead does not.
                battingTeam.PotentialWinningPitcher = battingTeam.Pitcher;
                fieldingTeam.PotentialLosingPitcher = fieldingTeam.Pitcher;
            }
        }

        if (iHitBases > 0)
        {
            // A two-strike foul bunt rewritten above has no hit bases, so only real hits are
            // counted.
            CountHit(game, battingTeam, batterData.ID, iHitBases);
        }
        if (bError)
        {
            if (bVisitorsBatting)
            {
                // The error is charged to the team in the field.
                scoreboard.HomeTeamErrors++;
            }
            else
            {
                scoreboard.VisitingTeamErrors++;
            }
        }

        // A play that ends the half inning, such as a runner caught for the third out, also clears
        // the count although the batter is still up.
        if (bPlateAppearanceOver || scoreboard.Outs >= 3)
        {
            scoreboard.Balls = 0;
            scoreboard.Strikes = 0;
        }
        if (bPlateAppearanceOver)
        {
            // The slot wraps to the top of the order; it moves only when the plate appearance is
            // over.
            battingTeam.NextBatterSlot = (battingTeam.NextBatterSlot + 1) % battingTeam.BattingOrder.Length;
        }

        bPlayAppliedToScoreboard = true;
        // Runs cut by a third out do not count here.
        return iLastPlayRunsScored > 0;
    }

    public void UpdateInningLogLastFewPlaysEntry(PlayerData batterData)
    {
        // Fouls, SafeOnPickoff and None have no log line, so nothing is added.
        string logKey = GetPlayTextKeys()[1];
        if (logKey == null)
        {
            return;
        }

        // Runner plays name the runner; all other plays name the batter passed in.
        PlayerData player = lastPlayRunnerID != null ? GetPlayer(lastPlayRunnerID) : batterData;
        // Lines without {0}, such as balks and wild pitches, leave the name out.
        string line = string.Format(Strings.GetString(logKey), player.Lastname);
        if (iLastPlayRunsScored == 1)
        {
            line += " " + Strings.GetString("(1 run scored)");
        }
        else if (iLastPlayRunsScored > 1)
        {
            line += " " + string.Format(Strings.GetString("({0} runs scored)"), iLastPlayRunsScored);
        }
        AppManager.Instance.ActiveGame.CurrentInningLog.Plays.Add(line);
    }

    /// <summary>
    /// Late in the game, with first base open and a runner in scoring position, a dangerous hitter
    /// who outclasses the pitcher may be walked. Decided on the first pitch and kept for the at bat
    /// while no strike is thrown.
    /// </summary>
    public bool ShouldThePitcherTryToIntentionallyWalkThisHitter(PlayerData pitcherData, PlayerData batterData)
    {
        GameData game = AppManager.Instance.ActiveGame;
        ScoreboardData scoreboard = game.Scoreboard;
        // After the first pitch the decision is only kept while no strike has been thrown; it is
        // not rolled again.
        if (scoreboard.Balls > 0 || scoreboard.Strikes > 0)
        {
            return bIntentionalWalkUnderway && scoreboard.Strikes == 0;
        }

        // Inning 8, 1st open, a runner on 2nd and a batter with hitting 8 and power 7 (15) against
        // stuff 6 meets every test, leaving the 50 percent roll.
        bIntentionalWalkUnderway = scoreboard.Inning >= INTENTIONAL_WALK_MIN_INNING && !game.ManOnBase(1) && (game.ManOnBase(2) || game.ManOnBase(3))
            && batterData.HittingRating + batterData.PowerRating >= INTENTIONAL_WALK_MIN_BATTER_RATING
            && batterData.HittingRating > pitcherData.StuffRating && Chance(INTENTIONAL_WALK_CHANCE);
        return bIntentionalWalkUnderway;
    }

    public bool ShouldThePitcherThrowAWildPitch(PlayerData pitcherData)
    {
        // With the bases empty no wild pitch is thrown.
        return IsAnyRunnerOn(AppManager.Instance.ActiveGame)
            && Chance(Mathf.Max(MIN_PITCH_MISHAP_CHANCE, WILD_PITCH_MEDIAN_CHANCE + (pitcherData.ControlRating - 5) * WILD_PITCH_OFFSET_PER_CONTROL_POINT));
    }

    /// <summary>
    /// Only a breaking or off-speed pitch gets by the catcher, more often by one with a weak arm.
    /// </summary>
    public bool ShouldTheCatcherAllowAPassedBall()
    {
        GameData game = AppManager.Instance.ActiveGame;
        if (!IsAnyRunnerOn(game))
        {
            return false;
        }
        // The current pitch's style comes from TrajectoryManager's table; power pitches never get
        // by. Without a fieldingManager this check is skipped.
        if (fieldingManager != null && TrajectoryManager.pitchData[(int)fieldingManager.Pitcher.currentPitch].pitchStyle == TrajectoryManager.PitchStyle.Power)
        {
            return false;
        }
        PlayerData catcher = GetPlayer(game.FieldingTeam.RosterData.Catcher);
        // Arm 9 gives 0.015 - 0.016, raised to the 0.003 floor.
        return Chance(Mathf.Max(MIN_PITCH_MISHAP_CHANCE, PASSED_BALL_MEDIAN_CHANCE + (catcher.ArmRating - 5) * PASSED_BALL_OFFSET_PER_ARM_POINT));
    }

    /// <summary>
    /// A pitchout is thrown only when a runner can steal, more often against a faster runner and
    /// when the user has called for the steal.
    /// </summary>
    public bool ShouldTheDefenseThrowAWastedPitchout(bool bUserChoseToSteal)
    {
        GameData game = AppManager.Instance.ActiveGame;
        if (!IsStealPossible(game))
        {
            return false;
        }
        // The runner on 2nd with 3rd open is the one who could steal; otherwise the runner on 1st,
        // matching IsStealPossible.
        PlayerData runner = GetPlayer(game.ManOnBase(2) && !game.ManOnBase(3) ? game.Scoreboard.PlayerOnSecond : game.Scoreboard.PlayerOnFirst);
        float pitchoutChance = bUserChoseToSteal ? PITCHOUT_ON_STEAL_CHANCE : PITCHOUT_MEDIAN_CHANCE;
        // A called steal with a speed-9 runner gives 0.2 + 0.04 = 0.24.
        return Chance(pitchoutChance + (runner.SpeedRating - 5) * PITCHOUT_OFFSET_PER_SPEED_POINT);
    }

    public bool ShouldBatterBeHitByAPitch(PlayerData pitcherData, bool bForce)
    {
        // bForce skips the roll and always hits the batter.
        return bForce || Chance(Mathf.Max(MIN_PITCH_MISHAP_CHANCE, HIT_BY_PITCH_MEDIAN_CHANCE + (pitcherData.ControlRating - 5) * HIT_BY_PITCH_OFFSET_PER_CONTROL_POINT));
    }

    /// <summary>
    /// With runners on, a pitcher without top control may balk on a pickoff move.
    /// </summary>
    public bool IsThisAPossibleBalkSituation()
    {
        GameData game = AppManager.Instance.ActiveGame;
        return IsAnyRunnerOn(game) && GetPlayer(game.FieldingTeam.Pitcher).ControlRating < BALK_MAX_CONTROL_RATING;
    }

    public bool ShouldUserGetChoiceForBunt()
    {
        GameData game = AppManager.Instance.ActiveGame;
        // A bunt is offered only with fewer than two strikes and fewer than two outs, and a runner
        // to move up.
        return IsUserTeamBattingWithChoices(game) && game.Scoreboard.Strikes < 2 && game.Scoreboard.Outs < 2 && IsAnyRunnerOn(game);
    }

    public bool ShouldUserGetChoiceForSteal()
    {
        GameData game = AppManager.Instance.ActiveGame;
        return IsUserTeamBattingWithChoices(game) && game.Scoreboard.Outs < 2 && IsStealPossible(game);
    }

    /// <summary>
    /// Offered before the first pitch of an at bat, when a bench player would hit better.
    /// </summary>
    public bool ShouldUserGetChoiceForPinchHitter()
    {
        GameData game = AppManager.Instance.ActiveGame;
        // Only at a 0-0 count, before the first pitch.
        if (!IsUserTeamBattingWithChoices(game) || game.Scoreboard.Balls > 0 || game.Scoreboard.Strikes > 0)
        {
            return false;
        }
        TeamData battingTeam = game.BattingTeam;
        RosterData roster = battingTeam.RosterData;
        // Any one of the three subs who would hit better is enough.
        return IsSubPossiblyAPinchHitterForCurrentBatter(roster.Sub1, battingTeam) || IsSubPossiblyAPinchHitterForCurrentBatter(roster.Sub2, battingTeam) || IsSubPossiblyAPinchHitterForCurrentBatter(roster.Sub3, battingTeam);
    }

    /// <summary>
    /// Offered for the runner on 1st, else the one on 2nd, when a bench player is faster.
    /// </summary>
    public bool ShouldUserGetChoiceForPinchRunner()
    {
        GameData game = AppManager.Instance.ActiveGame;
        if (!IsUserTeamBattingWithChoices(game) || (!game.ManOnBase(1) && !game.ManOnBase(2)))
        {
            return false;
        }
        TeamData battingTeam = game.BattingTeam;
        RosterData roster = battingTeam.RosterData;
        // The runner on 1st is the one compared when there is one; otherwise the runner on 2nd.
        int runnerSpeed = GetPlayer(game.ManOnBase(1) ? game.Scoreboard.PlayerOnFirst : game.Scoreboard.PlayerOnSecond).SpeedRating;
        return IsSubPossiblyAPinchRunnerForCurrentRunner(roster.Sub1, battingTeam, runnerSpeed) || IsSubPossiblyAPinchRunnerForCurrentRunner(roster.Sub2, battingTeam, runnerSpeed) || IsSubPossiblyAPinchRunnerForCurrentRunner(roster.Sub3, battingTeam, runnerSpeed);
    }

    /// <summary>
    /// After a single, a double or a fly out with the runners holding, the runner who would try
    /// (see the extra-base dialog) may be sent. Answers the same before the play is applied to the
    /// scoreboard, when that runner is still on the base he started from, and after it. Not after a
    /// run that ended the game.
    /// </summary>
    public bool ShouldUserGetChoiceForExtraBase(bool bRunsScored)
    {
        GameData game = AppManager.Instance.ActiveGame;
        int iBasesGained = 0;
        int iOutsOnPlay = 0;
        switch (hitResult)
        {
            case EHitResult.Single:
                iBasesGained = 1;
                break;
            case EHitResult.Double:
                iBasesGained = 2;
                break;
            case EHitResult.FlyOutRunnersHold:
                iOutsOnPlay = 1;
                break;
            default:
                return false;
        }
        // Once applied, the runners already stand on their new bases and the out is already on the
        // scoreboard, so nothing is added.
        if (bPlayAppliedToScoreboard)
        {
            iBasesGained = 0;
            iOutsOnPlay = 0;
        }

        // After a double only the runner on 3rd may go; otherwise the one on 2nd may too.
        bool bRunnerCanTry = game.ManOnBase(3 - iBasesGained) || (hitResult != EHitResult.Double && game.ManOnBase(2 - iBasesGained));
        // Before a single is applied, a runner on 2nd (3 - 1) or on 1st (2 - 1) can try; after it,
        // the runners on 3rd or 2nd. Before a double only a runner on 1st (3 - 2) counts. A fly
        // out adds its out, which must leave fewer than 3.
        return bRunnerCanTry && IsUserTeamBattingWithChoices(game) && game.Scoreboard.Outs + iOutsOnPlay < 3 && !(bRunsScored && game.IsGameNowOver());
    }

    /// <summary>
    /// Hitting plus power are compared with those of the batter due up in NextBatterSlot.
    /// </summary>
    public bool IsSubPossiblyAPinchHitterForCurrentBatter(string subID, TeamData battingTeam)
    {
        PlayerData sub = GetAvailableSub(subID, battingTeam);
        PlayerData batter = GetPlayer(battingTeam.BattingOrder[battingTeam.NextBatterSlot]);
        return sub != null && batter != null && sub.HittingRating + sub.PowerRating > batter.HittingRating + batter.PowerRating;
    }

    public bool IsSubPossiblyAPinchRunnerForCurrentRunner(string subID, TeamData battingTeam, int runnerSpeedRating)
    {
        PlayerData sub = GetAvailableSub(subID, battingTeam);
        return sub != null && sub.SpeedRating > runnerSpeedRating;
    }

    /// <summary>
    /// The ID of the first (bFirstChoice) or second reliever the fielding team could bring in, or
    /// null when there is none.
    /// </summary>
    public string GetIDForChangePitcher(bool bFirstChoice)
    {
        TeamData team = AppManager.Instance.ActiveGame.FieldingTeam;
        // Relievers come first, then the starter; empty IDs, the current pitcher and pitchers
        // already used are skipped.
        string[] candidates = { team.RosterData.ReliefPitcher1, team.RosterData.ReliefPitcher2, team.RosterData.StartingPitcher };
        // The second choice skips the first eligible candidate and returns the next one.
        int iToSkip = bFirstChoice ? 0 : 1;
        foreach (string id in candidates)
        {
            if (string.IsNullOrEmpty(id) || id == team.Pitcher || (team.UsedPitchers != null && Array.IndexOf(team.UsedPitchers, id) >= 0))
            {
                continue;
            }
            if (iToSkip == 0)
            {
                return id;
            }
            iToSkip--;
        }
        return null;
    }

    /// <summary>
    /// One point off for every inning the fielding team's pitcher is beyond his stamina, never
    /// below 1.
    /// </summary>
    public int GetModifiedArmRatingDueToCurrentPitcherFatigue(int armRating)
    {
        // Two innings past stamina turn arm 6 into 4; arm 2 would give 0, raised to 1.
        int iInningsPastStamina = GetPitcherInningsPastStamina(AppManager.Instance.ActiveGame.FieldingTeam);
        return Mathf.Max(1, armRating - iInningsPastStamina);
    }

    public bool IsPitcherOnTeamFatiguing(TeamData teamData)
    {
        return GetPitcherInningsPastStamina(teamData) > 0;
    }

    public bool IsPitcherOnTeamStruggling(TeamData teamData)
    {
        int iRuns = teamData.CurrentPitcherRunsAllowed;
        // Compares runs with innings pitched by the current pitcher, both kept on the team.
        return iRuns >= STRUGGLING_MIN_RUNS_ALLOWED && iRuns >= teamData.CurrentPitcherInningsPitched;
    }

    public string GetPitcherFatigueLevelString(TeamData teamData)
    {
        int iInningsPastStamina = GetPitcherInningsPastStamina(teamData);
        // Three or more innings past stamina read EXHAUSTED, one or two TIRED, none STRONG.
        if (iInningsPastStamina >= EXHAUSTED_INNINGS_PAST_STAMINA)
        {
            return Strings.GetString("EXHAUSTED");
        }
        return Strings.GetString(iInningsPastStamina > 0 ? "TIRED" : "STRONG");
    }

    public void CreditTeamPitcherWithInningPitchedForFatigueComputation()
    {
        // Credited to whichever pitcher is in for the fielding team when called.
        AppManager.Instance.ActiveGame.FieldingTeam.CurrentPitcherInningsPitched++;
    }

    public bool ShouldShowGoodOrBadBatterPitchupMatchupNoteForThisPlay(int inningsPlayed, PlayerData batterData, PlayerData pitcherData)
    {
        // The gap counts in either direction, good or bad for the batter.
        return ShouldHintNow(inningsPlayed, Mathf.Abs(batterData.HittingRating - pitcherData.StuffRating) >= MATCHUP_NOTE_MIN_RATING_GAP);
    }

    /// <summary>
    /// After a fast runner is thrown out, while the batting team's offense upgrade can still grow.
    /// </summary>
    public bool ShouldShowOffenseUpgradePromptForThisPlay(int inningsPlayed, bool bRunsScored, PlayerData runnerForDecision)
    {
        // The runner recorded by the play wins over the one passed in.
        PlayerData runner = lastPlayRunnerID != null ? GetPlayer(lastPlayRunnerID) : runnerForDecision;
        bool bReason = (hitResult == EHitResult.OutGoingForExtraBase || hitResult == EHitResult.OutOnSteal) && runner != null && runner.SpeedRating >= FAST_RUNNER_SPEED_RATING
            && GetUpgrades(AppManager.Instance.ActiveGame.BattingTeam).Offense < UpgradesOwned.MAX_LEVEL;
        return ShouldHintNow(inningsPlayed, bReason);
    }

    /// <summary>
    /// When the fielding team's better upgrade took a hit away: a hard grounder turned into an out
    /// (infield), a well-hit ball caught in the air (outfield) or a strikeout (pitching).
    /// </summary>
    public bool ShouldShowDefenseUpgradePromptForThisPlay(int inningsPlayed, bool bRunsScored, out int promptIndex)
    {
        GameData game = AppManager.Instance.ActiveGame;
        UpgradesOwned batting = GetUpgrades(game.BattingTeam);
        UpgradesOwned fielding = GetUpgrades(game.FieldingTeam);
        bool bCaughtInTheAir = hitResult == EHitResult.FlyOutRunnersHold || hitResult == EHitResult.FlyOutRunnersAdvance || hitResult == EHitResult.Lineout || hitResult == EHitResult.LineoutPossibleExtraOuts;

        // Starts at UPGRADE_OFFENSE, meaning no prompt; the checks run infield, outfield,
        // pitching, and the first match wins.
        promptIndex = UPGRADE_OFFENSE;
        if (bGroundOutHitVeryHard && fielding.Infield > batting.Infield)
        {
            promptIndex = UPGRADE_INFIELD;
        }
        else if (bCaughtInTheAir && WasMostRecentContactHitWell() && fielding.Outfield > batting.Outfield)
        {
            promptIndex = UPGRADE_OUTFIELD;
        }
        else if (hitResult == EHitResult.Strikeout && fielding.Pitching > batting.Pitching)
        {
            promptIndex = UPGRADE_PITCHING;
        }
        // No defense prompt on a play where runs scored.
        return ShouldHintNow(inningsPlayed, promptIndex != UPGRADE_OFFENSE && !bRunsScored);
    }

    /// <summary>
    /// promptValue is the rating to point at (RATING_HITTING...): a weak hitter striking out, a
    /// power hitter's home run, a slow runner thrown out or a fast one safe.
    /// </summary>
    public bool ShouldShowOffensivePlayerRatingPromptForThisPlay(int inningsPlayed, bool bRunsScored, out int promptValue, out PlayerData promptPlayer)
    {
        PlayerData batter = GetPlayer(lastPlayBatterID);
        PlayerData runner = GetPlayer(lastPlayRunnerID);
        promptValue = RATING_HITTING;
        promptPlayer = null;
        // The checks run strikeout, home run, then runner, and the first match sets the prompt.
        if (hitResult == EHitResult.Strikeout && batter != null && batter.HittingRating <= WEAK_RATING)
        {
            promptPlayer = batter;
        }
        else if ((hitResult == EHitResult.HomeRun || hitResult == EHitResult.HomeRunWeak) && batter != null && batter.PowerRating >= STRONG_RATING)
        {
            promptValue = RATING_POWER;
            promptPlayer = batter;
        }
        else if (runner != null && (((hitResult == EHitResult.OutOnSteal || hitResult == EHitResult.OutGoingForExtraBase) && runner.SpeedRating <= WEAK_RATING)
            || ((hitResult == EHitResult.SafeOnSteal || hitResult == EHitResult.SafeGoingForExtraBase) && runner.SpeedRating >= STRONG_RATING)))
        {
            promptValue = RATING_SPEED;
            promptPlayer = runner;
        }
        // No matching case leaves promptPlayer null, so no hint is shown.
        return ShouldHintNow(inningsPlayed, promptPlayer != null);
    }

    /// <summary>
    /// A strikeout or pop-out on a pitch whose skill (arm for power, stuff for breaking, control
    /// for off-speed pitches) the pitcher rates highly in.
    /// </summary>
    public bool ShouldShowOpposingPitcherPlayerRatingPromptForThisPlay(int inningsPlayed, TrajectoryManager.PitchStyle pitchStyle, out int promptValue, out PlayerData promptPlayer)
    {
        promptPlayer = GetPlayer(AppManager.Instance.ActiveGame.FieldingTeam.Pitcher);
        // The pitch style chooses the rating to point at: arm for power pitches, stuff for
        // breaking, control for the rest.
        if (pitchStyle == TrajectoryManager.PitchStyle.Power)
        {
            promptValue = RATING_ARM;
        }
        else if (pitchStyle == TrajectoryManager.PitchStyle.Breaking)
        {
            promptValue = RATING_STUFF;
        }
        else
        {
            promptValue = RATING_CONTROL;
        }
        // Only a strikeout or pop-out with that rating at 8 or more gives a reason.
        bool bReason = (hitResult == EHitResult.Strikeout || hitResult == EHitResult.Popout) && GetRating(promptPlayer, promptValue) >= STRONG_RATING;
        return ShouldHintNow(inningsPlayed, bReason);
    }

    public string GetUpgradePromptStringForThisPlay(int promptIndex)
    {
        return Strings.GetString(UPGRADE_PROMPT_KEYS[promptIndex]);
    }

    public string GetPlayerRatingPromptStringForThisPlay(int promptValue, PlayerData promptPlayer)
    {
        // The rating label is itself localised before being formatted into the line.
        return string.Format(Strings.GetString("{0} has a {1} rating of {2}"), promptPlayer.Lastname, Strings.GetString(RATING_LABEL_KEYS[promptValue]), GetRating(promptPlayer, promptValue));
    }

    private static bool Chance(float chance)
    {
        // Random.Range with floats can return both ends, so a chance at or below 0 never passes
        // and one above 1 always does.
        return UnityEngine.Random.Range(0f, 1f) < chance;
    }

    private static PlayerData GetPlayer(string id)
    {
        return AppManager.Instance.PlayerDataList.getByID(id);
    }

    /// <summary>
    /// The upgrades the team owns; a team without any counts as owning none.
    /// </summary>
    private static UpgradesOwned GetUpgrades(TeamData team)
    {
        // A team with no UpgradesOwned gets a fresh object for this read only, so all its levels
        // count as that object's defaults.
        return team.UpgradesOwned ?? new UpgradesOwned();
    }

    private static bool IsAnyRunnerOn(GameData game)
    {
        return game.ManOnBase(1) || game.ManOnBase(2) || game.ManOnBase(3);
    }

    /// <summary>
    /// A runner on 1st with 2nd open, or on 2nd with 3rd open.
    /// </summary>
    private static bool IsStealPossible(GameData game)
    {
        // A runner can steal only when the base ahead is empty, so a runner on 1st with 2nd taken
        // cannot.
        return (game.ManOnBase(1) && !game.ManOnBase(2)) || (game.ManOnBase(2) && !game.ManOnBase(3));
    }

    /// <summary>
    /// The current user's team is at bat in a game (not the tutorial) whose half inning goes on.
    /// </summary>
    private static bool IsUserTeamBattingWithChoices(GameData game)
    {
        // False once three outs are on the scoreboard, so no choice is offered between half
        // innings.
        return !game.IsTutorial && !game.Complete && game.Scoreboard.Outs < 3 && game.BattingTeam.UserID == AppManager.Instance.UserData.ID;
    }

    /// <summary>
    /// A bench player of the team who has not come into the game yet.
    /// </summary>
    private static PlayerData GetAvailableSub(string subID, TeamData team)
    {
        // A sub already used or already in the batting order is not available.
        if (string.IsNullOrEmpty(subID) || (team.UsedSubs != null && Array.IndexOf(team.UsedSubs, subID) >= 0) || Array.IndexOf(team.BattingOrder, subID) >= 0)
        {
            return null;
        }
        PlayerData sub = GetPlayer(subID);
        // A pitcher on the bench is not offered as a pinch hitter or runner.
        return sub != null && sub.IsBatter() ? sub : null;
    }

    /// <summary>
    /// Innings a pitcher throws at full strength: starters go longer than relievers, and better
    /// pitchers longer still.
    /// </summary>
    private static int GetPitcherStaminaInnings(PlayerData pitcher)
    {
        if (pitcher.PlayerPosition == EPlayerPosition.StartingPitcher)
        {
            // Overall 7 gives a starter 4 + 3 = 7 innings and a reliever 1 + 1 = 2.
            return STARTER_BASE_STAMINA_INNINGS + pitcher.OverallRating / 2;
        }
        return RELIEVER_BASE_STAMINA_INNINGS + pitcher.OverallRating / 4;
    }

    /// <summary>
    /// How far the team's current pitcher is past his stamina, counting the inning he is about to
    /// pitch; 0 while he is fresh.
    /// </summary>
    private static int GetPitcherInningsPastStamina(TeamData team)
    {
        // The +1 counts the coming inning: a starter with stamina 7 who has pitched 7 innings is 1
        // past and TIRED.
        return Mathf.Max(0, team.CurrentPitcherInningsPitched + 1 - GetPitcherStaminaInnings(GetPlayer(team.Pitcher)));
    }

    private static bool ShouldHintNow(int inningsPlayed, bool bReason)
    {
        return bReason && inningsPlayed >= MIN_INNINGS_PLAYED_BEFORE_RATING_HINTS && Chance(HINT_CHANCE);
    }

    private static int GetRating(PlayerData player, int rating)
    {
        // Any value past RATING_CONTROL reads the stuff rating.
        switch (rating)
        {
            case RATING_HITTING: return player.HittingRating;
            case RATING_POWER: return player.PowerRating;
            case RATING_SPEED: return player.SpeedRating;
            case RATING_ARM: return player.ArmRating;
            case RATING_CONTROL: return player.ControlRating;
            default: return player.StuffRating;
        }
    }

    /// <summary>
    /// Weak contact more often when the pitcher's stuff beats the batter's hitting; more balls in
    /// the air, deep and hard-hit the more power he has.
    /// </summary>
    private static EContactType RollContactType(PlayerData pitcherData, PlayerData batterData)
    {
        int iPowerOffset = batterData.PowerRating - 5;
        float weakChance = Mathf.Clamp(WEAK_CONTACT_MEDIAN_CHANCE + (pitcherData.StuffRating - batterData.HittingRating) * WEAK_CONTACT_OFFSET_PER_RATING_POINT, MIN_WEAK_CONTACT_CHANCE, MAX_WEAK_CONTACT_CHANCE);
        if (Chance(weakChance))
        {
            // Weak contact splits evenly between pop flies and grounders.
            return Chance(0.5f) ? EContactType.WeakPopFly : EContactType.WeakGrounder;
        }
        if (Chance(AIR_CONTACT_MEDIAN_CHANCE + iPowerOffset * AIR_CONTACT_OFFSET_PER_POWER_POINT))
        {
            // One roll decides deep fly, line drive or fly ball, so the three chances add up
            // instead of being rolled apart.
            float roll = UnityEngine.Random.Range(0f, 1f);
            float deepChance = DEEP_FLY_MEDIAN_CHANCE + iPowerOffset * DEEP_FLY_OFFSET_PER_POWER_POINT;
            if (roll < deepChance)
            {
                return EContactType.DeepFlyBall;
            }
            return roll < deepChance + LINE_DRIVE_CHANCE ? EContactType.LineDrive : EContactType.FlyBall;
        }
        // Hard grounder chance is 0.3 plus 0.03 per power point above 5.
        return Chance(HARD_GROUNDER_MEDIAN_CHANCE + iPowerOffset * HARD_GROUNDER_OFFSET_PER_POWER_POINT) ? EContactType.HardGrounder : EContactType.Grounder;
    }

    /// <summary>
    /// How far a hit goes: power turns deep flies into home runs and line drives into doubles,
    /// speed stretches them into triples.
    /// </summary>
    private EHitResult RollHitType(GameData game, PlayerData batterData, bool bInTheAir)
    {
        int iPowerOffset = batterData.PowerRating - 5;
        float tripleChance = TRIPLE_MEDIAN_CHANCE + (batterData.SpeedRating - 5) * TRIPLE_OFFSET_PER_SPEED_POINT;
        switch (contactType)
        {
            case EContactType.DeepFlyBall:
                if (Chance(HOME_RUN_MEDIAN_CHANCE + iPowerOffset * HOME_RUN_OFFSET_PER_POWER_POINT))
                {
                    return Chance(WEAK_HOME_RUN_MEDIAN_CHANCE - iPowerOffset * WEAK_HOME_RUN_OFFSET_PER_POWER_POINT) ? EHitResult.HomeRunWeak : EHitResult.HomeRun;
                }
                // A deep fly that stays in the park is a triple, or else a double.
                return Chance(tripleChance) ? EHitResult.Triple : RollDouble(game, bInTheAir);
            case EContactType.LineDrive:
                if (Chance(LINE_DRIVE_EXTRA_BASES_MEDIAN_CHANCE + iPowerOffset * LINE_DRIVE_EXTRA_BASES_OFFSET_PER_POWER_POINT))
                {
                    return Chance(tripleChance) ? EHitResult.Triple : RollDouble(game, bInTheAir);
                }
                // A line-drive single counts as hit hard, so the runners move only one base.
                return RollSingle(game, true);
            case EContactType.FlyBall:
                return Chance(FLY_BALL_DOUBLE_CHANCE) ? RollDouble(game, bInTheAir) : RollSingle(game, false);
            case EContactType.HardGrounder:
                return Chance(HARD_GROUNDER_DOUBLE_CHANCE) ? RollDouble(game, bInTheAir) : RollSingle(game, true);
            default:
                // Grounders and weak contact give soft singles, where a fast lead runner may take
                // two bases.
                return RollSingle(game, false);
        }
    }

    /// <summary>
    /// A hard-hit single holds the runners to one base; otherwise a fast lead runner may take two.
    /// </summary>
    private static EHitResult RollSingle(GameData game, bool bHitHard)
    {
        // The error is rolled first at a flat 3 percent, before the runners are looked at.
        if (Chance(ERROR_MEDIAN_CHANCE))
        {
            return EHitResult.SingleAndError;
        }
        // With nobody on 1st or 2nd (at most a runner on 3rd) it is a plain single.
        if (!game.ManOnBase(1) && !game.ManOnBase(2))
        {
            return EHitResult.Single;
        }
        if (bHitHard)
        {
            return EHitResult.SingleRunnersOneBase;
        }
        // The lead runner is the one on 2nd when there is one, else the one on 1st.
        PlayerData leadRunner = GetPlayer(game.ManOnBase(2) ? game.Scoreboard.PlayerOnSecond : game.Scoreboard.PlayerOnFirst);
        return Chance(RUNNERS_TWO_BASES_MEDIAN_CHANCE + (leadRunner.SpeedRating - 5) * RUNNERS_TWO_BASES_OFFSET_PER_SPEED_POINT) ? EHitResult.SingleRunnersTwoBases : EHitResult.Single;
    }

    /// <summary>
    /// A fast runner on 1st may score on a double; one in the air may bounce over the wall.
    /// </summary>
    private static EHitResult RollDouble(GameData game, bool bInTheAir)
    {
        // Only contact in the air can become a ground-rule double.
        if (bInTheAir && Chance(GROUND_RULE_DOUBLE_CHANCE))
        {
            return EHitResult.GroundRuleDouble;
        }
        // Speed 9 on 1st gives 0.49 for the runner to score.
        if (game.ManOnBase(1) && Chance(RUNNERS_TWO_BASES_MEDIAN_CHANCE + (GetPlayer(game.Scoreboard.PlayerOnFirst).SpeedRating - 5) * RUNNERS_TWO_BASES_OFFSET_PER_SPEED_POINT))
        {
            return EHitResult.DoubleRunnersScore;
        }
        return EHitResult.Double;
    }

    /// <summary>
    /// The out the contact makes, or now and then an error, fewer against a fielding team with
    /// better defense upgrades. A slow batter is doubled up more often.
    /// </summary>
    private EHitResult RollOutType(GameData game, PlayerData batterData, int iDefenseLevel)
    {
        // Double plays and doubled-off runners need fewer than two outs before the play.
        bool bFewerThanTwoOuts = game.Scoreboard.Outs < 2;
        // One error roll covers every contact type; which error it becomes depends on the contact.
        bool bError = Chance(Mathf.Max(MIN_ERROR_CHANCE, ERROR_MEDIAN_CHANCE + iDefenseLevel * ERROR_OFFSET_PER_DEFENSE_UPGRADE_LEVEL));
        switch (contactType)
        {
            case EContactType.WeakPopFly:
                return bError ? EHitResult.ErrorOneBaseOnPopUp : EHitResult.Popout;
            case EContactType.LineDrive:
                if (bError)
                {
                    return EHitResult.ErrorOneBaseOnFlyBall;
                }
                // With a runner on and under two outs, a line-drive out doubles a runner off 20
                // percent of the time.
                return IsAnyRunnerOn(game) && bFewerThanTwoOuts && Chance(LINEOUT_DOUBLED_OFF_CHANCE) ? EHitResult.LineoutPossibleExtraOuts : EHitResult.Lineout;
            case EContactType.FlyBall:
            case EContactType.DeepFlyBall:
                bool bDeep = contactType == EContactType.DeepFlyBall;
                if (bError)
                {
                    return bDeep ? EHitResult.ErrorTwoBasesOnFlyBall : EHitResult.ErrorOneBaseOnFlyBall;
                }
                // The runners tag up by themselves on a deep fly; on a shorter one the user may send them.
                return bDeep && bFewerThanTwoOuts && (game.ManOnBase(2) || game.ManOnBase(3)) ? EHitResult.FlyOutRunnersAdvance : EHitResult.FlyOutRunnersHold;
            // Grounders of every strength, plus weak grounders, end here.
            default:
                if (bError)
                {
                    return Chance(0.5f) ? EHitResult.ErrorOneBaseOnGrounderField : EHitResult.ErrorOneBaseOnGrounderThrow;
                }
                // Set only for a hard grounder that became an out, for the infield upgrade prompt.
                bGroundOutHitVeryHard = contactType == EContactType.HardGrounder;
                float doublePlayChance = DOUBLE_PLAY_MEDIAN_CHANCE + (bGroundOutHitVeryHard ? HARD_GROUNDER_DOUBLE_PLAY_OFFSET : 0f) + (batterData.SpeedRating - 5) * DOUBLE_PLAY_OFFSET_PER_SPEED_POINT;
                // Needs a runner on 1st and fewer than two outs; a speed-5 batter on a plain
                // grounder is doubled up half the time.
                return game.ManOnBase(1) && bFewerThanTwoOuts && Chance(doublePlayChance) ? EHitResult.GroundOutPossibleDP : EHitResult.GroundOut;
        }
    }

    /// <summary>
    /// Moves the runner on iBase (0 is the batter at the plate) ahead; past 3rd he scores.
    /// </summary>
    private void AdvanceRunner(int iBase, int iBases)
    {
        // An empty base makes this a no-op, so callers may move every base without checking.
        string runnerID = playBases[iBase];
        if (runnerID == ScoreboardData.EMPTY_BASE)
        {
            return;
        }
        playBases[iBase] = ScoreboardData.EMPTY_BASE;
        // A runner on 2nd moving two bases reaches 4, past 3, and scores.
        if (iBase + iBases > 3)
        {
            playScorers.Add(runnerID);
        }
        else
        {
            playBases[iBase + iBases] = runnerID;
        }
    }

    private void AdvanceRunners(int iBases)
    {
        // From 3rd down, so a base is emptied before the runner behind moves onto it.
        for (int iBase = 3; iBase >= 1; iBase--)
        {
            AdvanceRunner(iBase, iBases);
        }
    }

    /// <summary>
    /// The runners move up first, never fewer bases than the batter, so nobody is passed.
    /// </summary>
    private void BatterReaches(int iBatterBases, int iRunnerBases)
    {
        // Runners move before the batter so the batter never lands on a base a runner still holds.
        AdvanceRunners(iRunnerBases);
        AdvanceRunner(0, iBatterBases);
    }

    private void PutOut(int iBase)
    {
        // The out is added whether or not the base held a runner; the callers check the base first
        // where it matters.
        playBases[iBase] = ScoreboardData.EMPTY_BASE;
        playOuts++;
    }

    private int GetLeadRunnerBase()
    {
        // Reads the working bases, so it sees the play's changes so far.
        for (int iBase = 3; iBase >= 1; iBase--)
        {
            if (playBases[iBase] != ScoreboardData.EMPTY_BASE)
            {
                return iBase;
            }
        }
        return 0;
    }

    private int GetStealingRunnerBase()
    {
        // Matches DetermineIfRunnerStealsSafely: the runner on 2nd steals when there is one.
        return playBases[2] != ScoreboardData.EMPTY_BASE ? 2 : 1;
    }

    private int GetExtraBaseRunnerBase()
    {
        // The runner on 3rd tries for home when there is one, else the runner on 2nd.
        return playBases[3] != ScoreboardData.EMPTY_BASE ? 3 : 2;
    }

    private static void AddStat(TeamData team, string playerID, EStats stat)
    {
        // Each stat is counted for the team and for the player alike.
        team.TeamStats.Add(stat, 1);
        team.PlayerStats.Add(playerID, stat, 1);
    }

    private static void CountHit(GameData game, TeamData battingTeam, string batterID, int iBases)
    {
        InningLogEntry log = game.CurrentInningLog;
        // The hit goes to the batting team's column on the scoreboard.
        if (battingTeam == game.VisitingTeam)
        {
            game.Scoreboard.VisitingTeamHits++;
        }
        else
        {
            game.Scoreboard.HomeTeamHits++;
        }
        log.HitsCount++;
        AddStat(battingTeam, batterID, EStats.Hits);
        switch (iBases)
        {
            case 1:
                log.SinglesCount++;
                break;
            case 2:
                log.DoublesCount++;
                // Doubles and home runs are also tallied on the scoreboard; singles and triples
                // only in the log and stats.
                game.Scoreboard.Doubles++;
                AddStat(battingTeam, batterID, EStats.Doubles);
                break;
            case 3:
                log.TriplesCount++;
                AddStat(battingTeam, batterID, EStats.Triples);
                break;
            // Four bases, or any other value, counts as a home run.
            default:
                log.HomeRunsCount++;
                game.Scoreboard.HRs++;
                AddStat(battingTeam, batterID, EStats.HomeRuns);
                break;
        }
    }

    /// <summary>
    /// The localisation keys for the play just ended: the text shown, and the inning log's line
    /// about the batter or runner ({0}), null when the play makes none.
    /// </summary>
    private string[] GetPlayTextKeys()
    {
        // More than one out on these two results shows the double-play text instead of the plain
        // out.
        if (iLastPlayOutsMade > 1 && hitResult == EHitResult.GroundOutPossibleDP)
        {
            return new string[] { "Double Play!", "{0} grounded into a double play" };
        }
        if (iLastPlayOutsMade > 1 && hitResult == EHitResult.LineoutPossibleExtraOuts)
        {
            return new string[] { "Double Play!", "{0} lined into a double play" };
        }
        string[] keys;
        // A result without an entry, such as None, gives two nulls: no text shown and no log line.
        return PLAY_TEXT_KEYS.TryGetValue(hitResult, out keys) ? keys : new string[] { null, null };
    }
}
