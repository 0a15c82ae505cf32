/*
 * Runs one baseball game scene as a state machine keyed by the numbered state constants, covering
 * each step of a turn from pre-pitch through the play to the end of the inning and the game. Awake
 * registers a single shared Instance. The Start coroutine loads the field visuals, wires the
 * simulation and fielding managers to each other, then picks the first state from the game's
 * tutorial, completion and turn flags. StartThrowPitch hands PitcherThrewBall to the pitcher as
 * the release callback, and Reset clears per-play fielding flags between plays. Daily challenge
 * progress is counted from team stats or the current inning log and saved through store actions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class GameplayManager : MonoBehaviour
{

    /// <summary>
    /// Innings-played ceiling past which a user's innings count no longer needs tracking.
    /// </summary>
    public const int ENOUGH_INNINGS_PLAYED_TO_NOT_TRACK_FURTHER = 50;
    public const float BAT_LENGTH = 7.0f; // in feet
    /// <summary>
    /// Start passes InningsPlayed &gt; 27 to DetermineHitResult as its experience flag, so a user
    /// counts as experienced from their 28th inning on.
    /// </summary>
    public const int EXPERIENCED_PLAYER_INNINGS_PLAYED_THRESHOLD = 27;
    public const int BEGINNING_PLAYER_SHOW_HINTS_INNINGS_THRESHOLD = 7;

    private static Action<bool> asp;

    #region State values...
    /// <summary>
    /// States are compared only by their number, so each value must stay distinct; the values do
    /// not follow the order of this list, so check the numbers and not the position before adding
    /// one.
    /// </summary>
    public const int STATE_SHOW_PITCHER_INFO = 6;
    public const int STATE_SHOW_BATTER_INFO = 7;
    public const int STATE_SHOW_CHOOSE_STRATEGY_DIALOG = 18;
    public const int STATE_PRE_AT_BAT = 8;
    public const int STATE_PRE_PITCH = 0;
    public const int STATE_PITCH_IN_THE_AIR = 2;
    public const int STATE_POST_PITCH = 9;
    public const int STATE_HIT_IN_THE_AIR = 3;
    public const int STATE_HIT_LANDS = 4;
    public const int STATE_DECIDE_RUNNER_EXTRA_BASE = 13;
    public const int STATE_END_OF_PLAY = 20;
    public const int STATE_SHOW_UPDATED_SCORE = 11;
    public const int STATE_SHOW_END_OF_INNING = 10;
    public const int STATE_SHOW_END_OF_GAME = 12;
    public const int STATE_SHOW_DEBUG_INFO = 14;
    public const int STATE_SHOW_PITCHER_STATUS = 15;
    public const int STATE_SHOW_PITCHER_SELECTION = 16;
    public const int STATE_SHOW_PITCHING_CHANGE_CONFIRMATION = 17;
    public const int STATE_SHOW_TAKING_OFF_BUNT_CONFIRMATION = 19;
    public const int STATE_SHOW_PINCH_HITTER_SELECTION = 21;
    public const int STATE_END_OF_CURRENT_SESSION = 22;
    public const int STATE_SHOW_START_OF_INNING = 23;
    
    public const int STATE_HIT_CAUGHT_ON_FLY = 24;
    public const int STATE_HIT_FIELDED_IN_INFIELD = 25;
    public const int STATE_HIT_FIELDED_IN_OUTFIELD = 26;
    public const int STATE_FIELDED_BALL_AT_FIRST_BASE = 27;
    public const int STATE_FIELDED_BALL_AT_SECOND_BASE = 28;
    public const int STATE_FIELDED_BALL_AT_THIRD_BASE = 29;
    public const int STATE_FIELDED_BALL_AT_HOME = 30;
    public const int STATE_WAITING_FOR_NEXT_FIELDING_PLAY_TO_COMPLETE = 31;
    public const int STATE_WAITING_FOR_KEY_RUNNER_TO_COMPLETE = 32;

    public const int STATE_REACT_TO_FLY_BALL_ERROR = 33;
    public const int STATE_WAITING_FOR_ERRORED_BALL_TO_BE_FIELDED = 34;
    public const int STATE_REACT_TO_GROUNDER_OR_THROWING_ERROR = 35;

    public const int STATE_PICKOFF_ATTEMPT = 36;

    public const int STATE_UPDATE_STATS_FOR_USER_TEAM_AND_PLAYERS = 37;
    public const int STATE_NOT_YOUR_TURN = 38;
    public const int SHOW_TUTORIAL_DIALOG_FOR_CURRENT_STEP = 39;
    public const int SHOW_TUTORIAL_TRY_AGAIN_DIALOG = 40;

    public const int STATE_SHOW_START_OF_GAME_ICE_WRAP_CHOICE = 41;
    public const int STATE_DO_SIMULATION_FOR_HALF_INNING = 42;

    public const int STATE_UPDATE_USER_REWARDS = 43;
    public const int STATE_SHOW_REWARDS_AND_PROGRESSION_STATUS = 44;
    public const int STATE_WAITING_FOR_SERVER_RESPONSE = 45;
    public const int STATE_PITCHER_WINDING_UP = 46;
    /// <summary>
    /// The states from here down are private, so only this class can enter them.
    /// </summary>
    private const int STATE_UPDATE_PROGRESSION_DATA_FOR_USER = 47;
    private const int DETERMINE_AND_SAVE_PROGRESSION_CHAMPIONSHIP_REWARDS = 49;
    private const int STATE_SHOW_PROGRESSION_CHAMPIONSHIP_AND_REWARDS = 50;
    private const int STATE_SHOW_DO_YOU_WANT_TO_BUY_AN_ICE_WRAP = 51;
    private const int STATE_SHOW_DO_YOU_WANT_TO_BUY_AN_ENERGY_DRINK = 52;
    private const int STATE_SHOW_DO_YOU_WANT_A_REMATCH = 53;
    private const int STATE_SHOW_RATE_DIALOG = 54;

  

    private const int STATE_SHOW_HANDICAP_CHOICE = 56;

    private const int STATE_HIT_BY_PITCH_WAIT = 57;

    private const int STATE_SHOW_MATCHUP_SCREEN = 58;

    private const int STATE_SHOW_PINCH_RUNNER_SELECTION = 59;
    private const int STATE_SHOW_RUNNER_CHANGE_CONFIRMATION = 60;

    private const int STATE_SHOW_DO_YOU_WANT_TO_BUY_ANOTHER_CHANCE_IN_TOURNAMENT_GAME = 61;
    private const int STATE_WAIT_FOR_IDLE_AND_SWITCH_TO_PRE_PITCH = 62;
    private const int STATE_SHOW_DO_YOU_WANT_TO_BUY_PRIME_EVENT_BATTING_BOOST = 63;
    #endregion

    public const float GAMEPLAY_PITCH_SPEED_MULTIPLIER = 0.79f;
    public const float GAMEPLAY_PITCH_SPEED_OFFSET_FOR_ARM_RATING = 0.035f;

    /// <summary>
    /// Set by the first GameplayManager to wake; any later copy destroys itself in Awake, and
    /// OnDestroy clears this only when the destroyed object is the registered one.
    /// </summary>
    public static GameplayManager Instance;

    /// <summary>
    /// Starts at 0, which is the value of STATE_PRE_PITCH.
    /// </summary>
    private int state = 0;

    public int defaultTeam = 0;
    public int defaultOpponent = 1;

    /// <summary>
    /// Assigned in Awake and assigned again in Start, so it reflects AppManager's active game at
    /// the time Start runs.
    /// </summary>
    public GameData activeGame;

    public BaseballSim baseballSim;

    public FieldingManager fieldingManager;
    /// <summary>
    /// -1 means no fielder holds the ball; Reset puts it back to -1 before each play.
    /// </summary>
    public int iFieldingPlayerWithBall = -1;
    public bool bBallFieldedOrCaught = false;
    public bool bFielderTouchingBaseWithBall = false;
    /// <summary>
    /// -1 means no base is being touched; Reset restores -1 along with the other ball-possession
    /// flags.
    /// </summary>
    public int iBaseTouchedByFielder = -1;
    public int iFielderToPreventRunningBackToPosition = -1;
    public bool bBallErrored = false;
    /// <summary>
    /// Set true in Start only when the scene opens on the user's own turn, and cleared for every
    /// other opening path.
    /// </summary>
    public bool bNeedToSendEndOfTurnMetric = false;
    /// <summary>
    /// Set true only when Start finds that it is not the user's turn.
    /// </summary>
    private bool bOverrideInningLogText = false;

    public CameraManager cameraManager;

    public GameSoundManager soundManager;

    private float DELAY_BETWEEN_CLOSE_PLAY_AND_END_OF_PLAY_STATE = 0.5f;
    private float END_OF_PLAY_STATE_TIME = 2.5f;
    private float END_OF_PLAY_PRE_CAMERA_CUT_TIME = 1.0f;
    private float END_OF_PLAY_STATE_FOUL_BALL_TIME = 1.25f;

    private float IN_PLAY_PRE_CAMERA_CUT_TO_RUNNER_TIME = 0.75f;

    private float HOW_SOON_BEFORE_PITCH_TO_STEAL_TIME = 0.1f;
    /// <summary>
    /// Derived from the fielding manager's steal throw delay; for example, a delay of 0.4 s gives
    /// 0.6 s.
    /// </summary>
    private float STEAL_PRE_CAMERA_CUT_TIME = FieldingManager.STOLEN_BASE_THROW_DELAY * 1.5f;
    private float STANDARD_PRE_PITCH_TIME = 0.3f;
    private float EXTENDED_PRE_PITCH_TIME = 1.5f;
    private float SUPER_EXTENDED_PRE_PITCH_TIME = 1.5f;
    private float TUTORIAL_FIRST_PITCH_EXTENDED_PRE_PITCH_TIME = 2.5f;
    private bool bCameraTrackingRunner = false;
    private int iIndexRunnerCameraTracking = 0;
    /// <summary>
    /// Reset sets this to the highest occupied base (3, 2 or 1), or 0 when the bases are empty.
    /// </summary>
    private int iLeadRunnerToCheckIfScored = 0;
    private int iBasesGainedByRunnersBeforeExtraBaseChoice = 0;
    private bool bPreFoulHitResultWasAPopup = false;
    private bool bNeedToDeductFranchisePlayerGamesRemainingOnStartInning = false;

    public Action<int, int> OnStateChange;

    /// <summary>
    /// Windup length before release on a normal pitch; a pickoff instead sets only 1/3 s remaining
    /// in StartThrowPitch.
    /// </summary>
    private const float PITCHER_WINDUP_TIL_RELEASE_TIME = 0.784f;


    private EPitchType targetPitchType;
    private Vector3 targetVelocity;
    private Vector3 targetWorldPoint;
    private List<Vector3> targetTrajectory;
    private Vector3 targetRotationAxis;
    private float targetRotationSpeed;
    private float targetTime;
    private float timeOffset;
    private Vector3[] gravityTrajectory;
    private float prePitchTime = 0.0f;
    /// <summary>
    /// StartThrowPitch sets this to 1/3 s for a pickoff throw.
    /// </summary>
    private float timeRemainingTilPitcherReleasesPitch = 0.0f;
    private float ballLandTime = 0.0f;
    private float postPlayCameraCutTime;
    private bool bConsiderEndOfPlayCameraCut = false;
    private float inPlayCameraCutToRunnerTime;
    private bool bNeedInPlayCameraCutToRunner;
    private int iKeyRunnerCameraShouldFollow = 0;
    private bool bDelayRunnerCompleteToEndOfPlayDueToClosePlay = false;
    private float fTimerDelayRunnerCompleteToEndOfPlayDueToClosePlay = 0.0f;
    private float preCutToBaseTime;

    private bool didSwing;
    private bool didHit;
    /// <summary>
    /// When this is already true at release, PitcherThrewBall calls Hit straight away instead of
    /// waiting for a swing.
    /// </summary>
    private bool alreadyStartedBuntAnimation = false;

    private EHorizontalTarget hitPosX;
    private EVerticalTarget hitPosY;
    private float hitAngle;
    private Vector3 hitPosition;
    private Vector3 hitDirection;
    private float hitBallTime;
    private bool didBackAway;
    private bool didHitByPitch;

    private const float PRACTICE_SWING_DURATION = 1.5f;
    private const float TAP_HOME_DURATION = 1.4f;
    private bool practiceSwingEnabled;
    private bool practiceSwingPending;
    private bool tapHomePlatePending;
    private float practiceSwingDelay;
    private float hitByPitchTime;
    private const float HIT_BY_PITCH_DELAY_RIGHTY = 2.5f;
    private const float HIT_BY_PITCH_DELAY_LEFTY = 2.5f;
    private const float RANDOM_HOME_PLATE_TAP_DELAY = -1f; // -1 means never tap home plate

    private bool didRandomTapHomePlate;

    private bool isBunting = false;
    /// <summary>
    /// Public and readable directly, and also through the IsStealing property, which returns the
    /// same field.
    /// </summary>
    public bool isStealing = false;
    public bool isHitAndRun = false;
    public bool isPickoff = false;
    public bool isPitchout = false;
    public bool isIntentionalWalk = false;
    public bool isHitByPitch = false;

    private bool bSwungAtBadPitch = false;
    private bool bSwungTooEarly = false;
    private bool bSwungTooLate = false;
    public bool bThisUserSuccessfullyUsedAnIceWrap = false;

    private float fCurrentPitchFeetPerSecondUsedInGameplay = 0f;

    private bool bExtendPrePitchTime = false;
    private bool bTellingBatterToTapToHit = false;
    private bool didRunsScore;

    //Action for when Batter swings
    public Action OnSwing;
    //Action for when Batter connects
    public Action OnHit;

    public float fSpeedCurrentPitch = 0f;

    public bool bUserWantsToAutoSimOneTurn = false;
    
    private bool bRestrictOrganCheerForNextBatter = false;

    private UserDailyChallengeData userDailyChallenge;
    /// <summary>
    /// Null when the user has no daily challenge data; both update methods then do nothing.
    /// </summary>
    private List<DailyChallengeData> currentDailyChallenges;

    private PlayerData playerRunnerForDecision;
    private PlayerData pinchHitter1;
    private PlayerData pinchHitter2;

    private FlashEvent activeFlashEvent;

    private bool bRewardJustDetermined = false;

    private RewardData reward;
    /// <summary>
    /// Created empty here so it can be added to without a null check.
    /// </summary>
    private List<RewardData> progressionRewards = new List<RewardData>();
    public int iEndOfInningSoftCurrencyEarned = 0;
    public string strEndOfInningAwardAchieved;
    public int iAchievementCount = 0;

    private bool bTutorialPlayBallYelled = false;
    private int iTutorialAttemptsOnThisStep = 0;

    private int buySingleConsumableCost;
    private ECurrencyType buySingleConsumableCurrency = ECurrencyType.SOFT;

    private const int MIN_PROGRESSION_REWARD_INDEX = 1;
    private const int MAX_PROGRESSION_REWARD_INDEX = 3;

    private bool bNeedToDismissDefendingPositioningMessage = false;

    /// <summary>
    /// Stays true until one frame after Start has chosen the opening state.
    /// </summary>
    private bool isLoading = true;
    public AudioSource AudioBackgroundCrowd;
    public AudioSource AudioCrowdBigCheer;
    public AudioSource AudioCrowdMediumCheer;
    public AudioSource AudioCrowdSmallCheer;
    public AudioSource AudioCrowdBoo;
    public AudioSource AudioCrowdGroan;
    public AudioSource AudioCrowdSurprise;

    private bool bShowDebugMenus = false;

    private BattingBoost _battingBoostUserAttemptedToPurchase;
    public long CachedClubPointsThisSession;
    public long CachedFlashPointsThisSession;
    private LeagueData _leagueDataToSave;
    private string _leagueID;

    public bool IsLoading()
    {
        return isLoading;
    }

    public bool IsBunting
    {
        get { return isBunting; }
    }

    public bool IsStealing
    {
        get { return isStealing; }
    }


    private bool requestGeneratingMethodsEnabled;

    /// <summary>
    /// WaitForActiveRequests clears this before it waits for server traffic to drain, and does not
    /// set it back itself.
    /// </summary>
    public bool RequestGeneratingMethodsEnabled
    {
        get { return requestGeneratingMethodsEnabled; }
        private set { requestGeneratingMethodsEnabled = value; }
    }

    private bool bUserProgressionUpdated;

    /// <summary>
    /// Keeps one manager per scene: the first instance claims Instance and caches the active game,
    /// and any duplicate is destroyed at once.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            activeGame = AppManager.Instance.ActiveGame;
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    /// <summary>
    /// Runs as a coroutine, so each yield below finishes loading, outfit updates and a frame before
    /// the next step starts.
    /// </summary>
    private IEnumerator Start()
    {
        if (Debug.isDebugBuild)
        {
            Debug.Log("*********************** GameplayManager Start() ******************************");
        }

        activeFlashEvent = AppManager.Instance.Configuration.FlashEventConfigs.GetActiveFlashEvent();

        activeGame = AppManager.Instance.ActiveGame;

        // Waits until the night field scene has loaded additively, so its visuals exist before the
        // simulation and fielding are set up.
        yield return Application.LoadLevelAdditiveAsync("FieldVisualsNight");

        SetupCurrentDailyChallenges();

        // A short simulation begins at regulation innings at the earliest; for example, inning 1
        // becomes REGULATION_INNINGS, while a later inning is left unchanged.
        if (activeGame.Matchup == MatchType.ShortSimulation && activeGame.Scoreboard.Inning < GameData.REGULATION_INNINGS)
        {
            activeGame.Scoreboard.Inning = GameData.REGULATION_INNINGS;
        }

        // Team outfits are updated before the fielding manager is initialised against the same
        // game.
        yield return StartCoroutine(AppManager.Instance.OutfitManager.UpdateTeamsOnStartOfInning(activeGame));
        soundManager = AppManager.Instance.GameSoundManager;
        // Each manager is given a reference to the other, so both Init calls must happen before
        // any pitch.
        baseballSim.Init(fieldingManager);
        fieldingManager.Init(baseballSim);

        // Runs one pitch with arm rating 0 and the final flag set to true, followed by a two-point
        // ball launch, a bat-ball collision and a hit-result pass, before the ball is parked and
        // the fielders are reset below.
        ThrowPitch((int)fieldingManager.Pitcher.currentHorizontalTarget,
                                            (int)fieldingManager.Pitcher.currentVerticalTarget,
                                            fieldingManager.Pitcher.currentPitch,
                                            fieldingManager.Pitcher.Handedness,
                                            0, true);

        Ball ball = fieldingManager.Ball;

        List<Vector3> points = new List<Vector3>();
        points.Add(Vector3.zero);
        points.Add(Vector3.forward + Vector3.up);

        ball.Launch(points, 2.0f, 0.0f);

        baseballSim.CalculateBatBallCollision(fieldingManager.Ball, fieldingManager.Batter.Bat, ref hitBallTime, ref hitAngle, ref hitPosition, ref hitDirection);
        baseballSim.DetermineHitResult(fieldingManager.Pitcher.Data, fieldingManager.Batter.Data, hitAngle, AppManager.Instance.UserData.UserStatData.InningsPlayed, AppManager.Instance.UserData.UserStatData.InningsPlayed > EXPERIENCED_PLAYER_INNINGS_PLAYED_THRESHOLD);

        // Moves the ball to (-100, 0, -100), away from the field, and Reset puts the fielders
        // back, so the pass above leaves nothing at play positions.
        fieldingManager.Ball.InitPosition(new Vector3(-100.0f, 0.0f, -100.0f));
        fieldingManager.Reset();

        bNeedToSendEndOfTurnMetric = false;
        bOverrideInningLogText = false;
        HUDController.Instance.ShowBatterInfoLowerLeft(null);

        // The opening state is chosen in priority order: tutorial, then completed game, then the
        // user's turn, and otherwise a not-your-turn view.
        if (activeGame.IsTutorial)
        {
            activeGame.Scoreboard.InningHalf = EInningHalf.Top;
            bTutorialPlayBallYelled = false;
            iTutorialAttemptsOnThisStep = 0;
            SetState(SHOW_TUTORIAL_DIALOG_FOR_CURRENT_STEP);
        }
        else if (activeGame.Complete)
        {
            // A finished game still routes to the end-of-game state when the user's side (visiting
            // or home) has not had its post-game update; otherwise it only shows that it is not
            // the user's turn.
            bool bUserIsVisitingTeam = activeGame.IsCurrentUserVisitingTeam();

            bool bNeedStatsAndProgressionUpdate = false;
            if (bUserIsVisitingTeam)
            {
                if (!activeGame.VisitingTeam.PostGameUpdate)
                {
                    bNeedStatsAndProgressionUpdate = true;
                }
            }
            else
            {
                if (!activeGame.HomeTeam.PostGameUpdate)
                {
                    bNeedStatsAndProgressionUpdate = true;
                }
            }

            if (bNeedStatsAndProgressionUpdate)
            {
                GameAnalytics.ReportUserStartingATurn(activeGame.ToMetaData());
                SetState(STATE_SHOW_END_OF_GAME);

            }
            else
            {
                SetState(STATE_NOT_YOUR_TURN);
            }
        }
        else if (activeGame.IsYourTurn())
        {
            // Only this branch arms the end-of-turn metric, pairing it with the start-of-turn
            // report above it.
            GameAnalytics.ReportUserStartingATurn(activeGame.ToMetaData());
            bNeedToSendEndOfTurnMetric = true;
            // The first allowed pre-game choice wins: pitcher swap, then handicap, then batting
            // boost, then matchup screen; only after none applies is a saved hit result replayed
            // or the inning started.
            if (activeGame.IsStartingPitcherSwapAllowed())
            {
                SetState(STATE_SHOW_START_OF_GAME_ICE_WRAP_CHOICE);
            }
            else if (activeGame.IsHandicapChoiceAllowed())
            {
                SetState(STATE_SHOW_HANDICAP_CHOICE);
            }
            else if (activeGame.IsBattingBoostChoiceAllowed())
            {
                SetState(STATE_SHOW_DO_YOU_WANT_TO_BUY_PRIME_EVENT_BATTING_BOOST);
            }
            else if (activeGame.IsAutoMatchupScreenAppropriate())
            {
                SetState(STATE_SHOW_MATCHUP_SCREEN);
            }
            else if (activeGame.DataSavedWhenHitResultDetermined)
            {
                // Restores a hit result saved earlier, and this path sets no state here, unlike
                // its siblings.
                UpdateGameDataPerPreviouslySavedHitResult();
            }
            else
            {
                SetState(STATE_SHOW_START_OF_INNING);
            }
        }
        else
        {
            // The inning log text is overridden only when the user is watching the opponent's
            // turn.
            bOverrideInningLogText = true;
            SetState(STATE_NOT_YOUR_TURN);

        }

        // Waits one frame after the state is set before reporting that loading is finished.
        yield return null;

        isLoading = false;
    }

    private void DumpWhateverToExcel()
    {
    }

    /// <summary>
    /// Builds the challenge definitions for the user's current items, skipping null items; a lookup
    /// that finds no definition still adds null, which the update loops skip.
    /// </summary>
    private void SetupCurrentDailyChallenges()
    {
        userDailyChallenge = AppManager.Instance.UserData.UserDailyChallengeData;

        // Cleared first so that a user without challenge data leaves the list null instead of
        // keeping an old one.
        currentDailyChallenges = null;
        if (userDailyChallenge != null && userDailyChallenge.Items != null)
        {
            currentDailyChallenges = new List<DailyChallengeData>();
            for (int i = 0; i < userDailyChallenge.Items.Count; i++)
            {
                if(userDailyChallenge.Items[i] != null)
                {
                    currentDailyChallenges.Add(AppManager.Instance.DailyChallengeList.GetByID(userDailyChallenge.Items[i].ID));
                }
            }
        }
    }

    /// <summary>
    /// Applies whole-game progress to challenges that are neither Meta nor Cumulative, counting
    /// only those whose objective matches this game's match type, and saves after each one it
    /// updates.
    /// </summary>
    private void UpdateSingleGameDailyChallenges()
    {
        if (currentDailyChallenges != null && AppManager.Instance.UserData.UserDailyChallengeData != null)
        {
            for (int i = 0; i < currentDailyChallenges.Count; i++)
            {
                if (currentDailyChallenges[i] == null)
                {
                    continue;
                }
                UserDailyChallengeEventData data = AppManager.Instance.UserData.UserDailyChallengeData.GetChallengeByID(currentDailyChallenges[i].ID);          
                // Incomplete challenges are considered only if they are not Meta or Cumulative,
                // because cumulative ones are updated in UpdateCumulativeDailyChallenges.
                if (!data.Complete && currentDailyChallenges[i].GetObjectiveType() != Objective.ObjectiveType.Meta && currentDailyChallenges[i].GetObjectiveType() != Objective.ObjectiveType.Cumulative)
                {
                    // Defaults to Tutorial, so an objective type missing from the switch matches
                    // only tutorial games.
                    MatchType rightMatchType = MatchType.Tutorial;
                    switch (currentDailyChallenges[i].GetObjectiveType())
                    {
                        case Objective.ObjectiveType.GameSimulation:
                            rightMatchType = MatchType.Simulation;
                            break;
                        case Objective.ObjectiveType.GameLeagueSimulation:
                            rightMatchType = MatchType.LeagueSimulation;
                            break;
                        case Objective.ObjectiveType.GamePlayoffSimulation:
                            rightMatchType = MatchType.PlayoffSimulation;
                            break;
                        case Objective.ObjectiveType.GameTournamentSimulation:
                            rightMatchType = MatchType.TournamentSimulation;
                            break;
                        case Objective.ObjectiveType.GamePrimeEventSimulation:
                            rightMatchType = MatchType.PrimeEventSimulation;
                            break;
                        case Objective.ObjectiveType.GameFriend:
                            rightMatchType = MatchType.Friend;
                            break;
                        case Objective.ObjectiveType.GameRematch:
                            rightMatchType = MatchType.Rematch;
                            break;
                        case Objective.ObjectiveType.GameRandomOpponent:
                            rightMatchType = MatchType.RandomOpponent;
                            break;
                        
                    }

                    // A challenge written for another match type is skipped; for example, a
                    // GameFriend challenge does nothing in a RandomOpponent game.
                    if (rightMatchType != activeGame.Matchup)
                    {
                        continue;
                    }

                    // A win counts 1 only when the current user won; any other target uses the
                    // game-wide team stat.
                    if (currentDailyChallenges[i].GetTargetType() == Requirement.TargetType.Wins)
                    {
                        if (activeGame.DidCurrentUserWon())
                        {
                            data.UpdateChallenge(1, currentDailyChallenges[i].GetMaxAmount(currentDailyChallenges[i].GetTargetType()));
                            List<string> attributes = new List<string>();
                            attributes.Add("UserDailyChallengeData");
                            GameActions.StoreActions.SaveAttributes(attributes, null);
                        }
                    }
                    else if (GetStatCountForDailyChallenge(currentDailyChallenges[i].GetTargetType(), true) >= currentDailyChallenges[i].GetMaxAmount(currentDailyChallenges[i].GetTargetType()))
                    {
                        // Non-win targets update only once the whole-game count reaches the
                        // target; for example, a 10-hit goal with 12 team hits updates with 12,
                        // while 8 hits makes no update.
                        data.UpdateChallenge(GetStatCountForDailyChallenge(currentDailyChallenges[i].GetTargetType(), true), currentDailyChallenges[i].GetMaxAmount(currentDailyChallenges[i].GetTargetType()));
                        List<string> attributes = new List<string>();
                        attributes.Add("UserDailyChallengeData");
                        GameActions.StoreActions.SaveAttributes(attributes, null);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clears the shared Instance only when this object owns it, so destroying a duplicate leaves
    /// the live manager registered.
    /// </summary>
    public void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// Stops fielding and clears crowd and pending sound effects when leaving the game for the
    /// menus.
    /// </summary>
    public void Stop()
    {
        fieldingManager.Stop();
        soundManager.CleanUpCrowdAndDelayedSoundEffectsWhenGoingFromGameToMenus();
        soundManager.StopAllNonUnitySoundEffects();
    }

    /// <summary>
    /// Prepares for the next play: resets simulation and fielding, returns the camera to batting,
    /// and records the lead runner to watch for scoring.
    /// </summary>
    public void Reset()
    {
        // reset objects
        baseballSim.Reset();
        // reset AI
        fieldingManager.Reset();

        cameraManager.SwitchToBattingMode();
        // Checks bases from third down; for example, runners on first and third give 3, and empty
        // bases give 0.
        if (activeGame.ManOnBase(3))
        {
            iLeadRunnerToCheckIfScored = 3;
        }
        else if (activeGame.ManOnBase(2))
        {
            iLeadRunnerToCheckIfScored = 2;
        }
        else if (activeGame.ManOnBase(1))
        {
            iLeadRunnerToCheckIfScored = 1;
        }
        else
        {
            iLeadRunnerToCheckIfScored = 0;
        }

        // Camera tracking and every ball-possession flag are cleared here so no state from the
        // last play leaks into the next.
        bCameraTrackingRunner = false;
        iIndexRunnerCameraTracking = 0;

        bBallFieldedOrCaught = false;
        iFieldingPlayerWithBall = -1;
        bFielderTouchingBaseWithBall = false;
        iBaseTouchedByFielder = -1;

        bBallErrored = false;

    }

    /// <summary>
    /// Called back by the pitcher at the moment of release. A pickoff branches off before the pitch
    /// sound or the pitch-in-the-air state is set.
    /// </summary>
    private void PitcherThrewBall()
    {
        int modifiedArmRating = fieldingManager.Pitcher.Data.ArmRating;
        // The pitcher's arm rating is lowered for current fatigue before it shapes the real pitch.
        modifiedArmRating = baseballSim.GetModifiedArmRatingDueToCurrentPitcherFatigue(modifiedArmRating);

        ThrowPitch((int)fieldingManager.Pitcher.currentHorizontalTarget,
                                                (int)fieldingManager.Pitcher.currentVerticalTarget,
                                                fieldingManager.Pitcher.currentPitch,
                                                fieldingManager.Pitcher.Handedness,
                                                modifiedArmRating, false);
        // Fielders start their steal movement at release, before the pickoff check, so this also
        // happens on a pickoff with a runner going.
        if (IsStealing)
        {
            fieldingManager.StartFieldersAtBeginningOfSteal();
        }
        if (isPickoff)
        {
            SetState(STATE_PICKOFF_ATTEMPT);
            // A pickoff during a steal plays a groan 0.3 above the current crowd volume and stores
            // the hit result at once.
            if (isStealing)
            {
                soundManager.PlayAudioSource(AudioCrowdGroan, 0.25f, soundManager.CrowdCurrentVolume() + 0.3f);
                StoreGameHitResult();
            }
            return;
        }

        soundManager.PlayPitchThrown(fieldingManager.Ball.CurrentPosition());
        SetState(STATE_PITCH_IN_THE_AIR);
        // A bunt whose animation began before release makes contact right away, without waiting
        // for a swing input.
        if (alreadyStartedBuntAnimation)
        {
            Hit();
        }
    }

    /// <summary>
    /// Begins the windup and passes PitcherThrewBall as the release callback. Swing flags are
    /// cleared before the winding-up state so that no input from the last pitch carries over.
    /// </summary>
    private void StartThrowPitch()
    {
        fieldingManager.Pitcher.StartThrowPitch(PitcherThrewBall);

        // if we were going to tap home plate, HIDE the tap's result
        if (bTellingBatterToTapToHit)
        {
            // A tap-to-hit prompt still on screen from before the pitch is hidden and the flag is
            // cleared.
            HUDController.Instance.HidePlayResult();
            bTellingBatterToTapToHit = false;
        }

        didSwing = false;
        didBackAway = false;
        didHitByPitch = false;
        SetState(STATE_PITCHER_WINDING_UP);

        if (isPickoff)
        {
            // A pickoff throw is released after 1/3 s instead of the full windup time.
            timeRemainingTilPitcherReleasesPitch = 1f / 3f;
            // The balk or normal pickoff throw is chosen from the hit result already decided in
            // the simulation.
            if (baseballSim.hitResult == BaseballSim.EHitResult.BalkOnPickoff)
            {
                fieldingManager.DoBalkPickoffThrow();
            }
            else
            {
                fieldingManager.DoPickoffThrow();
            }
        }        
    }

    /// <summary>
    /// Adds counts from the current inning log to cumulative challenges. A win adds 1 only on the
    /// end-of-game call (bUpdateOnlyWins), when the current user won; that call skips every non-win
    /// target, and a zero count makes no update.
    /// </summary>
    private void UpdateCumulativeDailyChallenges(bool bUpdateOnlyWins = false)
    {
        if (currentDailyChallenges != null && AppManager.Instance.UserData.UserDailyChallengeData != null)
        {
            // Collects every update and then saves once after the loop, instead of saving per
            // challenge.
            bool bNeedToSave = false;
            for (int i = 0; i < currentDailyChallenges.Count; i++)
            {
                if (currentDailyChallenges[i] == null)
                {
                    continue;
                }
                UserDailyChallengeEventData data = AppManager.Instance.UserData.UserDailyChallengeData.GetChallengeByID(currentDailyChallenges[i].ID);
                if (!data.Complete && currentDailyChallenges[i].GetObjectiveType() == Objective.ObjectiveType.Cumulative)
                {
                    if (currentDailyChallenges[i].GetTargetType() == Requirement.TargetType.Wins)
                    {
                        // Wins are counted only on the end-of-game call and only when the current
                        // user won.
                        if(bUpdateOnlyWins && activeGame.DidCurrentUserWon())
                        {
                            data.UpdateChallenge(1, currentDailyChallenges[i].GetMaxAmount(currentDailyChallenges[i].GetTargetType()));
                            bNeedToSave = true;
                        }
                    }
                    else if (!bUpdateOnlyWins)
                    {
                        int amount = GetStatCountForDailyChallenge(currentDailyChallenges[i].GetTargetType());
                        // A zero count for this inning makes no update, so innings without the
                        // stat do not touch the challenge.
                        if (amount > 0)
                        {
                            data.UpdateChallenge(amount, currentDailyChallenges[i].GetMaxAmount(currentDailyChallenges[i].GetTargetType()));
                            bNeedToSave = true;
                        }
                    }
                }
            }

            if (bNeedToSave)
            {
                List<string> attributes = new List<string>();
                attributes.Add("UserDailyChallengeData");
                GameActions.StoreActions.SaveAttributes(attributes, null);
            }
        }
    }

    /// <summary>
    /// Disables request-generating actions and shows the network progress popup, then polls until
    /// the server manager has no active requests before hiding it and running the callback.
    /// </summary>
    public IEnumerator WaitForActiveRequests(Action callback)
    {
        RequestGeneratingMethodsEnabled = false;
        NetworkPopupsManager.ShowNetworkProgress();

        // Waits one frame before the first check, so requests started in the current frame are
        // already counted.
        yield return null;

        // Checks again once per frame; if a request never finishes, the callback never runs.
        while (GameServer.GameServerManager.Instance.ActiveRequests > 0)
        {
            yield return null;
        }

        NetworkPopupsManager.HideNetworkProgress();

        if (callback != null)
        {
            callback.Invoke();
        }
    }

    /// <summary>
    /// Returns a count for the user's own team, either whole-game from team stats (isSingleGame) or
    /// for the current inning from the inning log. Any target not in the switch, Wins included,
    /// returns 0.
    /// </summary>
    private static int GetStatCountForDailyChallenge(Requirement.TargetType target, bool isSingleGame = false)
    {
        int ret = 0;
        GameData game = AppManager.Instance.ActiveGame;
        bool bUserIsVisitingTeam = game.IsCurrentUserVisitingTeam();

        Stats stats;
        // The user's team is chosen by whether the current user is the visiting side.
        if (bUserIsVisitingTeam)
        {
            stats = game.VisitingTeam.TeamStats;
        }
        else
        {
            stats = game.HomeTeam.TeamStats;
        }

        switch (target)
        {
            case Requirement.TargetType.Hits:
                if (isSingleGame)
                {
                    ret = stats.Get(EStats.Hits);
                }
                else
                {
                    ret = game.CurrentInningLog.HitsCount;
                }
                break;
            case Requirement.TargetType.Singles:
                if (isSingleGame)
                {
                    // Team stats hold no singles count, so singles are hits minus doubles, triples
                    // and home runs; for example, 9 hits with 2 doubles, 1 triple and 1 home run
                    // gives 5.
                    ret = stats.Get(EStats.Hits) - (stats.Get(EStats.Triples) + stats.Get(EStats.Doubles) + stats.Get(EStats.HomeRuns));
                }
                else
                {
                    ret = game.CurrentInningLog.SinglesCount;
                }
                break;
            case Requirement.TargetType.Doubles:
                if (isSingleGame)
                {
                    ret = stats.Get(EStats.Doubles);
                }
                else
                {
                    ret = game.CurrentInningLog.DoublesCount;
                }
                break;
            case Requirement.TargetType.Triples:
                if (isSingleGame)
                {
                    ret = stats.Get(EStats.Triples);
                }
                else
                {
                    ret = game.CurrentInningLog.TriplesCount;
                }
                break;
            case Requirement.TargetType.HomeRuns:
                if (isSingleGame)
                {
                    ret = stats.Get(EStats.HomeRuns);
                }
                else
                {
                    ret = game.CurrentInningLog.HomeRunsCount;
                }
                break;
            case Requirement.TargetType.Runs:
                if (isSingleGame)
                {
                    ret = stats.Get(EStats.Runs);
                }
                else
                {
                    ret = game.CurrentInningLog.RunsCount;
                }
                break;
            case Requirement.TargetType.Walks:
                if (isSingleGame)
                {
                    ret = stats.Get(EStats.Walks);
                }
                else
                {
                    ret = game.CurrentInningLog.WalksCount;
                }
                break;
            case Requirement.TargetType.Steals:
                if (isSingleGame)
                {
                    ret = stats.Get(EStats.StolenBases);
                }
                else
                {
                    ret = game.CurrentInningLog.StealsCount;
                }
                break;
        }

        // Stays 0 for any unmatched target, which the cumulative update treats as nothing to add.
        return ret;
    }
}
