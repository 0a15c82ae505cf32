/*
 * Each public Show method turns the game's state into text lines with the private formatters
 * (PlayerLine, StatsLine, LineScore, ScoreText, InningText, MatchupText), opens a popup through
 * Open, and attaches its buttons through Offer. Open registers every popup in openPopups so that
 * CloseAllPopups can reach it. Offer adds no button for a null handler, so callers hide a choice
 * by passing null rather than by a separate flag. The pitch text and the small text each keep a
 * show counter, and a delayed hide only takes effect if no newer text was shown since. Instance is
 * claimed by the first HUD to run Awake.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Zenmetor.Localization;

/// <summary>
/// The gameplay HUD: the exit button, the scoreboard dimmer, the play result and the pitch texts,
/// the player panel, and the popups through which the user answers GameplayManager (each popup's
/// buttons call the handlers it is given).
/// </summary>
public class HUDController : MonoBehaviour
{
    /// <summary>
    /// Set by the first HUDController to run Awake; any later one removes itself there, so callers
    /// reach the HUD through this field.
    /// </summary>
    public static HUDController Instance;

    /// <summary>
    /// May be left unassigned; ShowBatterInfoLowerLeft then does nothing rather than throw.
    /// </summary>
    public HUDPlayerInfo playerInfo;

    public GameObject ExitButton;
    public GameObject ScoreboardDimmer;
    public GameObject PlayResultRoot;
    public LocalizedLabelProxy PlayResultLabelProxy;
    public GameObject TextRoot;
    public LocalizedLabelProxy TextLabelProxy;
    public GameObject SmallTextRoot;
    public LocalizedLabelProxy SmallTextLabelProxy;

    /// <summary>
    /// How long a pitch text or a passing small text stays on screen.
    /// </summary>
    private const float TextSeconds = 1.5f;

    /// <summary>
    /// Counts ShowText calls. Each hide coroutine carries the number it started with and hides
    /// TextRoot only if the number still matches. For example, text A is shown (count 1) and text B
    /// 0.5 s later (count 2). A's timer fires at 1.5 s, sees 1 ≠ 2 and leaves B up; B's timer fires
    /// at 2.0 s and hides it.
    /// </summary>
    private int textsShown;
    /// <summary>
    /// Works as textsShown does for the small text. A staying text also bumps it, which cancels any
    /// pending hide left by an earlier passing text.
    /// </summary>
    private int smallTextsShown;

    /// <summary>
    /// The popups open over the game, the newest last. They are modal: GameplayManager waits in
    /// its state until one of a popup's buttons answers it.
    /// </summary>
    private readonly List<ShellDialog> openPopups = new List<ShellDialog>();

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            // Removes the duplicate's whole game object at once rather than at frame end, leaving
            // Instance pointing at the first HUD.
            DestroyImmediate(gameObject);
        }
    }

    public void EnableOrDisableExitButton(bool enable)
    {
        ScreenUtil.SafeSetActive(ExitButton, enable);
    }

    /// <summary>
    /// Closes every popup open over the game, none of them answered.
    /// </summary>
    public void CloseAllPopups()
    {
        ShellDialog.Close(openPopups, true);
    }

    public void DimScoreboard(bool dim)
    {
        ScreenUtil.SafeSetActive(ScoreboardDimmer, dim);
    }

    public void ShowBatterInfoLowerLeft(PlayerData batter)
    {
        // Without a panel the batter is simply not shown; no error reaches the caller.
        if (playerInfo != null)
        {
            playerInfo.ShowBatterInfo(batter);
        }
    }

    public void ShowPlayResult(string text)
    {
        ScreenUtil.SafeSetText(PlayResultLabelProxy, text);
        ScreenUtil.SafeSetActive(PlayResultRoot, true);
    }

    public void HidePlayResult()
    {
        ScreenUtil.SafeSetActive(PlayResultRoot, false);
    }

    /// <summary>
    /// The effects of the play results are art, which is missing: each shows its text.
    /// </summary>
    public void ShowPlayResultForHomeRunWithEffects(string text, PlayerData batter)
    {
        ShowPlayResult(text);
    }

    public void ShowPlayResultForRunScoredPlayWithEffects(string text, PlayerData batter)
    {
        ShowPlayResult(text);
    }

    public void ShowPlayResultForSingleDoubleOrTripleWithEffects(string text, bool isSingle, bool isDouble, bool isTriple, PlayerData batter)
    {
        ShowPlayResult(text);
    }

    public void ShowPlayResultForErrorWithEffects(string text)
    {
        ShowPlayResult(text);
    }

    public void ShowPlayResultForDoublePlayWithEffects(string text)
    {
        ShowPlayResult(text);
    }

    public void ShowPlayResultForStrikeoutWithEffects(string text)
    {
        ShowPlayResult(text);
    }

    public void ShowPlayResultForWalkWithEffects(string text)
    {
        ShowPlayResult(text);
    }

    /// <summary>
    /// Shows a pitch text for TextSeconds, then hides it and calls onDone.
    /// </summary>
    public void ShowText(string text, Action onDone)
    {
        ScreenUtil.SafeSetText(TextLabelProxy, text);
        ScreenUtil.SafeSetActive(TextRoot, true);
        // The pre-increment runs before the coroutine starts, so the coroutine receives this
        // call's number. onDone still runs after the delay even if a newer text replaced this one.
        StartCoroutine(HideTextLater(++textsShown, onDone));
    }

    /// <summary>
    /// stay keeps the text until the next one; otherwise it goes after TextSeconds.
    /// </summary>
    public void ShowSmallText(string text, bool stay)
    {
        ScreenUtil.SafeSetText(SmallTextLabelProxy, text);
        ScreenUtil.SafeSetActive(SmallTextRoot, true);
        // The counter rises even when stay is true, so a passing text's timer that is still
        // pending finds a newer number and leaves this one on screen.
        int shown = ++smallTextsShown;
        if (!stay)
        {
            StartCoroutine(HideSmallTextLater(shown));
        }
    }

    public void ShowPitcherInfoDialogCentered(PlayerData pitcher, TeamData team, Action onDismiss)
    {
        // team must not be null because its Name is read. A null pitcher only drops his line,
        // because PlayerLine returns null and Open skips it.
        Offer(Open("PitcherInfo", PlayerLine(pitcher), team.Name), "OkButton", onDismiss);
    }

    public void ShowBatterInfoDialogCentered(PlayerData batter, int battingSlot, ERosterPositionType position, DictionaryOfStats hittingStats, DictionaryOfStats userPlayerStats,
        bool isGoodBatterMatchup, bool showPitcherMatchupNote, PlayerData pitcher, bool isYourPlayer, string batterBoostBonusID, Action onDismiss)
    {
        string matchup = null;
        // The matchup note needs both the flag and a pitcher. Otherwise matchup stays null and
        // Open leaves the line out.
        if (showPitcherMatchupNote && pitcher != null)
        {
            matchup = string.Format(Strings.GetString("vs. {0}"), pitcher.Lastname) + ": " + Strings.GetString(isGoodBatterMatchup ? "Good Matchup" : "Bad Matchup");
        }
        // batter must not be null since batter.ID is read. The slot is prefixed, for example slot
        // 3 gives "3. " followed by the player line. Career stats appear only for the user's own
        // players.
        ShellDialog dialog = Open("BatterInfo", battingSlot + ". " + PlayerLine(batter), position.ToString(),
            StatsLine(Strings.GetString("Stats"), hittingStats, batter.ID), isYourPlayer ? StatsLine(Strings.GetString("Career"), userPlayerStats, batter.ID) : null,
            matchup, BoostLine(batterBoostBonusID));
        Offer(dialog, "OkButton", onDismiss);
    }

    public void ShowRunnerExtraBaseChoicesPopup(string title, string prompt, string speed, int outs, string goText, string stayText, Action onGo, Action onStay)
    {
        // The outs count goes on its own line, for example "Outs: 2" with the localized label.
        ShellDialog dialog = Open("RunnerExtraBaseChoices", title, prompt, speed, Strings.GetString("Outs") + ": " + outs);
        Offer(dialog, "GoButton", onGo, goText);
        Offer(dialog, "StayButton", onStay, stayText);
    }

    public void ShowTutorialPopup(string title, string message, Action onDismiss)
    {
        Offer(Open("Tutorial", title, message), "OkButton", onDismiss);
    }

    public void ShowChooseStrategyDialog(PlayerData batter, string batterName, int battingSlot, int hitting, int power, int speed,
        bool buntingEnabled, int buntRating, string stealLabel, bool showSteal, string stealDescription, int stealRating,
        bool isYourPlayer, string batterBoostBonusID, string hitAwayText, Action onHitAway, string stealText, Action onSteal,
        string buntText, Action onBunt, string pinchHitText, Action onPinchHit, Action onPinchRun,
        bool canSteal, bool canBunt, bool canPinchHit, bool canPinchRun)
    {
        // The ratings line reads, for example, "HIT 70  PWR 55  SPD 80" with localized labels. The
        // bunt line appears only with bunting enabled, and the steal line only with showSteal.
        ShellDialog dialog = Open("ChooseStrategy", battingSlot + ". " + batterName,
            string.Format("{0} {1}  {2} {3}  {4} {5}", Strings.GetString("HIT"), hitting, Strings.GetString("PWR"), power, Strings.GetString("SPD"), speed),
            buntingEnabled ? Strings.GetString("Bunt") + " " + buntRating : null,
            showSteal ? string.Format("{0} {1}  {2} {3}", stealLabel, stealDescription, Strings.GetString("SPD"), stealRating) : null,
            BoostLine(batterBoostBonusID));
        Offer(dialog, "HitAwayButton", onHitAway, hitAwayText);
        // A steal button needs both canSteal and showSteal, and a bunt button needs both canBunt
        // and buntingEnabled, so neither button appears without its line of text. Pinch run gets
        // no caption.
        Offer(dialog, "StealButton", canSteal && showSteal ? onSteal : null, stealText);
        Offer(dialog, "BuntButton", canBunt && buntingEnabled ? onBunt : null, buntText);
        Offer(dialog, "PinchHitButton", canPinchHit ? onPinchHit : null, pinchHitText);
        Offer(dialog, "PinchRunButton", canPinchRun ? onPinchRun : null);
    }

    public void ShowEndOfInningPopup(string visitingTeamName, int visitingScore, int visitingHits, int visitingErrors,
        string homeTeamName, int homeScore, int homeHits, int homeErrors, string inningText, Action onDismiss)
    {
        // The inning text comes first, then the visitors' line and then the home team's line, as
        // on a scoreboard.
        ShellDialog dialog = Open("EndOfInning", inningText, LineScore(visitingTeamName, visitingScore, visitingHits, visitingErrors),
            LineScore(homeTeamName, homeScore, homeHits, homeErrors));
        Offer(dialog, "OkButton", onDismiss);
    }

    public void ShowStartOfInningPopup(GameData game, Action onDismiss)
    {
        TeamData batting = game.BattingTeam;
        // Names the team now batting, read from the game, under the inning text.
        Offer(Open("StartOfInning", InningText(game), string.Format(Strings.GetString("{0} at bat"), batting.Name)), "OkButton", onDismiss);
    }

    public void ShowFirstTurnPopup(bool canUseIceWrap, bool iceWrapIsFree, Action onIceWrap, Action onDismiss)
    {
        // A free wrap wins over an owned one, and buying is the fallback. For example,
        // iceWrapIsFree true with canUseIceWrap false still reads "Use a free Ice Wrap?".
        string iceWrap = Strings.GetString(iceWrapIsFree ? "Use a free Ice Wrap?" : canUseIceWrap ? "Use an Ice Wrap?" : "Buy an Ice Wrap?");
        ShellDialog dialog = Open("FirstTurn", Strings.GetString("Play Ball!"), iceWrap);
        // The Ice Wrap button is added whenever onIceWrap is given, whichever of the three prompts
        // is shown.
        Offer(dialog, "IceWrapButton", onIceWrap);
        Offer(dialog, "OkButton", onDismiss);
    }

    public void ShowHandicapChoicePopup(GameData game, Action onEnableHandicap, Action onDismiss)
    {
        ShellDialog dialog = Open("HandicapChoice", MatchupText(game), Strings.GetString("Enable the Handicap?"));
        Offer(dialog, "HandicapButton", onEnableHandicap);
        Offer(dialog, "NoThanksButton", onDismiss);
    }

    /// <summary>
    /// automatic: shown by itself at the start of the user's first turn; the popup is the same.
    /// </summary>
    public void ShowMatchupPopup(GameData game, Action onComplete, bool automatic)
    {
        Offer(Open("Matchup", MatchupText(game)), "OkButton", onComplete);
    }

    public void ShowBuyBattingBoostPopup(bool isPrimeEvent, bool hasFlashEventBattingBoost,
        Action onBoost1, Action onBoost2, Action onBoost3, Action onBoost3Club,
        Action onPrimeBoost1, Action onPrimeBoost2, Action onPrimeBoost3, Action onComplete)
    {
        ShellDialog dialog = Open("BuyBattingBoost", Strings.GetString("Batting Boost"),
            hasFlashEventBattingBoost ? Strings.GetString("Flash Event Batting Boost!") : null);
        // In a prime event only the three prime boost buttons are offered. Otherwise only the four
        // regular ones are offered, Boost3Club included. NoThanks is offered in both cases.
        Offer(dialog, "PrimeBoost1Button", isPrimeEvent ? onPrimeBoost1 : null);
        Offer(dialog, "PrimeBoost2Button", isPrimeEvent ? onPrimeBoost2 : null);
        Offer(dialog, "PrimeBoost3Button", isPrimeEvent ? onPrimeBoost3 : null);
        Offer(dialog, "Boost1Button", isPrimeEvent ? null : onBoost1);
        Offer(dialog, "Boost2Button", isPrimeEvent ? null : onBoost2);
        Offer(dialog, "Boost3Button", isPrimeEvent ? null : onBoost3);
        Offer(dialog, "Boost3ClubButton", isPrimeEvent ? null : onBoost3Club);
        Offer(dialog, "NoThanksButton", onComplete);
    }

    public void ShowDoYouWantToBuyInGameFlowPopup(string message, int cost, bool softCurrency,
        bool showClubOption, bool isBattingBoost, bool isEnergyDrink, bool isIceWrap, bool isHandicap,
        Action onBuy, Action onNoThanks, string extraText, Action onClubPurchase)
    {
        // The first true flag wins, in the order batting boost, energy drink, ice wrap, handicap.
        string item = isBattingBoost ? "Batting Boost" : isEnergyDrink ? "Energy Drink" : isIceWrap ? "Ice Wrap" : isHandicap ? "Handicap" : null;
        // The cost reads as the amount and the enum member's name, for example 150 with
        // softCurrency gives "150 SOFT".
        ShellDialog dialog = Open("DoYouWantToBuyInGameFlow", message, Strings.GetString(item), CostLine(cost, softCurrency ? ECurrencyType.SOFT : ECurrencyType.HARD), extraText);
        Offer(dialog, "BuyButton", onBuy);
        Offer(dialog, "NoThanksButton", onNoThanks);
        Offer(dialog, "ClubButton", showClubOption ? onClubPurchase : null);
    }

    public void ShowDoYouWantToRestartATournamentGame(string title, string message, string noThanksText, ECurrencyType currency, int cost,
        Action onRestart, Action onDontRestart, Action onRestartForFree)
    {
        // The three restart outcomes are separate buttons, so a caller offers only those it passes
        // handlers for, such as no free restart.
        ShellDialog dialog = Open("DoYouWantToRestartATournamentGame", title, message, CostLine(cost, currency));
        Offer(dialog, "RestartButton", onRestart);
        Offer(dialog, "NoThanksButton", onDontRestart, noThanksText);
        Offer(dialog, "FreeRestartButton", onRestartForFree);
    }

    public void Show2ChoicesPopup(string message, string yesText, string noText, Action onYes, Action onNo)
    {
        ShellDialog dialog = Open("TwoChoices", message);
        Offer(dialog, "YesButton", onYes, yesText);
        Offer(dialog, "NoButton", onNo, noText);
    }

    /// <summary>
    /// The score, the inning and whose turn it is, then the plays of the inning log unless
    /// overrideInningLogText.
    /// </summary>
    public void ShowNotYourTurnPopup(GameData game, Action onDismiss, bool overrideInningLogText)
    {
        string turnID = game.GetValidNextTurnID();
        // The turn goes to the home team only when the next turn ID equals its UserID; any other
        // ID is shown as the visitors' turn.
        TeamData turnTeam = turnID == game.HomeTeam.UserID ? game.HomeTeam : game.VisitingTeam;
        // The plays go one per line. They are left out when overrideInningLogText is set or the
        // game has no current inning log.
        string plays = overrideInningLogText || game.CurrentInningLog == null ? null : string.Join("\n", game.CurrentInningLog.Plays);
        ShellDialog dialog = Open("NotYourTurn", ScoreText(game), InningText(game), Strings.GetString("Turn") + ": " + turnTeam.Name, plays);
        Offer(dialog, "OkButton", onDismiss);
    }

    public void ShowNewPitcherPopup(string text, string playerID, Action onDismiss)
    {
        Offer(Open("NewPitcher", text), "OkButton", onDismiss);
    }

    public void ShowNoLongerBuntingTextPopup(string text, Action onDismiss)
    {
        Offer(Open("NoLongerBunting", text), "OkButton", onDismiss);
    }

    public void ShowChangePitcherPopup(PlayerData pitcher, TeamData team, string pitcherName, string pitcherState, bool hasEnergyDrink,
        Action onChangePitcher, Action onEnergyDrink, Action onKeepGoing)
    {
        // The pitcher's name and state head the popup. The energy drink prompt changes with
        // ownership, but the button appears whenever onEnergyDrink is given.
        ShellDialog dialog = Open("ChangePitcher", pitcherName + " " + pitcherState, PlayerLine(pitcher), team.Name,
            Strings.GetString(hasEnergyDrink ? "Use an Energy Drink?" : "Buy an Energy Drink?"));
        Offer(dialog, "ChangePitcherButton", onChangePitcher);
        Offer(dialog, "EnergyDrinkButton", onEnergyDrink);
        Offer(dialog, "KeepGoingButton", onKeepGoing);
    }

    public void ShowChangePitcherSelectionPopup(PlayerData pitcher, TeamData team, string pitcherState, PlayerData choice1, PlayerData choice2,
        Action onChoice1, Action onChoice2, Action onKeepGoing)
    {
        ShellDialog dialog = Open("ChangePitcherSelection", PlayerLine(pitcher) + " " + pitcherState, team.Name, PlayerLine(choice1), PlayerLine(choice2));
        // A missing candidate gets neither a button nor a line, since PlayerLine(null) is null and
        // Open drops it.
        Offer(dialog, "Choice1Button", choice1 != null ? onChoice1 : null);
        Offer(dialog, "Choice2Button", choice2 != null ? onChoice2 : null);
        Offer(dialog, "KeepGoingButton", onKeepGoing);
    }

    /// <summary>
    /// Pinch hitters for the batter, or with !isPinchHitter pinch runners for the runner.
    /// </summary>
    public void ShowChangePinchHitterSelectionPopup(PlayerData current, PlayerData choice1, PlayerData choice2, string batterBoostBonusID,
        Action onChoice1, Action onChoice2, Action onKeepGoing, bool isPinchHitter)
    {
        // The same lines fill either popup; only the popup's name changes with isPinchHitter.
        ShellDialog dialog = Open(isPinchHitter ? "ChangePinchHitterSelection" : "ChangePinchRunnerSelection",
            PlayerLine(current), PlayerLine(choice1), PlayerLine(choice2), BoostLine(batterBoostBonusID));
        Offer(dialog, "Choice1Button", choice1 != null ? onChoice1 : null);
        Offer(dialog, "Choice2Button", choice2 != null ? onChoice2 : null);
        Offer(dialog, "KeepGoingButton", onKeepGoing);
    }

    public void ShowTextPopup(string text, Action onDismiss)
    {
        Offer(Open("TextPopup", text), "OkButton", onDismiss);
    }

    public void ShowPostGamePrizePopup(GameData game, UserPrimeEventData primeEventData, string prompt, string toSpecificReward, string extraText,
        RewardData reward, string gameType, string tourneyStatus, string wins, Action onDismiss)
    {
        // The single reward is wrapped in a list for RewardsText. A null or empty reward leaves
        // the rewards line out.
        string rewards = RewardData.IsNullOrEmpty(reward) ? null : ShellDialog.RewardsText(new List<RewardData> { reward });
        ShellDialog dialog = Open("PostGamePrize", ScoreText(game), gameType, tourneyStatus, wins, prompt, toSpecificReward, rewards, extraText);
        Offer(dialog, "OkButton", onDismiss);
    }

    public void ShowPostLevelUpPrizePopup(string prompt, string rankUpPromo, string toSpecificReward, List<RewardData> rewards, Action onDismiss)
    {
        // Null or empty rewards are filtered out before formatting, so only real rewards are
        // listed.
        ShellDialog dialog = Open("PostLevelUpPrize", prompt, rankUpPromo, toSpecificReward, rewards == null ? null : ShellDialog.RewardsText(rewards.FindAll(reward => !RewardData.IsNullOrEmpty(reward))));
        Offer(dialog, "OkButton", onDismiss);
    }

    /// <summary>
    /// userTeamWon is true when the user's team won, whichever side it played.
    /// </summary>
    public void ShowEndOfGamePopup(bool userTeamWon, string visitingTeamName, int visitingScore, int visitingHits, int visitingErrors,
        string homeTeamName, int homeScore, int homeHits, int homeErrors, Action onDismiss)
    {
        // Both line scores follow the result, visitors first, whichever side the user played.
        ShellDialog dialog = Open("EndOfGame", Strings.GetString(userTeamWon ? "You Won!" : "You Lost"),
            LineScore(visitingTeamName, visitingScore, visitingHits, visitingErrors), LineScore(homeTeamName, homeScore, homeHits, homeErrors));
        Offer(dialog, "OkButton", onDismiss);
    }

    public void ShowUpdatedScorePopup(string outcome, string score, string inningText, Action onDismiss)
    {
        Offer(Open("UpdatedScore", outcome, score, inningText), "OkButton", onDismiss);
    }

    public void ShowPreScreenRateGameDialog(Action onLikeIt, Action onNotThisVersion)
    {
        ShellDialog dialog = Open("PreScreenRateGame", Strings.GetString("Do you like the game?"));
        Offer(dialog, "LikeItButton", onLikeIt);
        Offer(dialog, "NotThisVersionButton", onNotThisVersion);
    }

    public void ShowDialogPostGameWinstreakProtection(int remainingForgives, int forgiveValue, Action onDone)
    {
        ShellDialog dialog = Open("PostGameWinstreakProtection", Strings.GetString("Your Winstreak is Protected!"),
            string.Format(Strings.GetString("{0} of {1}"), remainingForgives, forgiveValue));
        Offer(dialog, "OkButton", onDone);
    }

    /// <summary>
    /// Opens a popup whose text is the given lines that are not empty, one a line.
    /// </summary>
    private ShellDialog Open(string name, params string[] lines)
    {
        // Null and empty lines are dropped so that optional parts leave no blank rows. For
        // example, lines ("A", null, "", "B") give "A\nB". Passing openPopups is what lets
        // CloseAllPopups reach this popup.
        return ShellDialog.Open(openPopups, name, string.Join("\n", Array.FindAll(lines, line => !string.IsNullOrEmpty(line))), null);
    }

    /// <summary>
    /// Adds the button only when there is something for it to do; caption (may be null) is the
    /// caller's text for it, shown on the button.
    /// </summary>
    private static void Offer(ShellDialog dialog, string buttonName, Action onPressed, string caption = null)
    {
        // A null handler means no button at all. This is how every Show method hides the choices
        // that don't apply.
        if (onPressed == null)
        {
            return;
        }
        dialog.AddButton(buttonName, onPressed);
        if (!string.IsNullOrEmpty(caption))
        {
            // The caption goes on the child found under the button's name, so a child of that name
            // must exist under the dialog once AddButton has run, or Find returns null.
            dialog.transform.Find(buttonName).gameObject.AddComponent<UILabel>().text = caption;
        }
    }

    /// <summary>
    /// The player's name and the ratings of his role; null for no player.
    /// </summary>
    private static string PlayerLine(PlayerData player)
    {
        if (player == null)
        {
            return null;
        }
        // Batters show hitting, power and speed; all others show arm, control and stuff. The
        // labels and ratings arrays line up by index.
        string[] labels = player.IsBatter() ? new[] { "HIT", "PWR", "SPD" } : new[] { "ARM", "CTL", "STF" };
        int[] ratings = player.IsBatter() ? new[] { player.HittingRating, player.PowerRating, player.SpeedRating } : new[] { player.ArmRating, player.ControlRating, player.StuffRating };
        return string.Format("{0} {1}  {2} {3}  {4} {5}  {6} {7}", player.Firstname, player.Lastname,
            Strings.GetString(labels[0]), ratings[0], Strings.GetString(labels[1]), ratings[1], Strings.GetString(labels[2]), ratings[2]);
    }

    /// <summary>
    /// The player's batting counts in stats; null when he has none there.
    /// </summary>
    private static string StatsLine(string label, DictionaryOfStats stats, string playerID)
    {
        // A null dictionary, or no entry for the player, yields null, and the line is then left
        // out of the popup.
        Stats playerStats = stats == null ? null : stats.Get(playerID);
        if (playerStats == null)
        {
            return null;
        }
        // For example, "Stats: H 12  2B 3  3B 0  HR 2  R 5  BB 4".
        return string.Format("{0}: H {1}  2B {2}  3B {3}  HR {4}  R {5}  BB {6}", label, playerStats.Get(EStats.Hits), playerStats.Get(EStats.Doubles),
            playerStats.Get(EStats.Triples), playerStats.Get(EStats.HomeRuns), playerStats.Get(EStats.Runs), playerStats.Get(EStats.Walks));
    }

    private static string BoostLine(string batterBoostBonusID)
    {
        // No boost ID means no line; otherwise the raw ID follows the localized label.
        return string.IsNullOrEmpty(batterBoostBonusID) ? null : Strings.GetString("Batting Boost") + ": " + batterBoostBonusID;
    }

    private static string CostLine(int cost, ECurrencyType currency)
    {
        // Gives the amount and the enum member's name, for example 50 and HARD give "50 HARD".
        return cost + " " + currency;
    }

    private static string LineScore(string teamName, int runs, int hits, int errors)
    {
        // For example, "Team  R 3  H 7  E 1". The same layout is used for both teams so the lines
        // compare column by column.
        return string.Format("{0}  R {1}  H {2}  E {3}", teamName, runs, hits, errors);
    }

    private static string ScoreText(GameData game)
    {
        // Visitors come first, then home, each with its score from the game's scoreboard.
        return string.Format("{0} {1} - {2} {3}", game.VisitingTeam.Name, game.Scoreboard.VisitingTeamScore, game.HomeTeam.Name, game.Scoreboard.HomeTeamScore);
    }

    private static string InningText(GameData game)
    {
        // The inning number is ordinalized, so inning 3 gives "3rd" and inning 12 gives "12th".
        // The half is shown as its own text.
        return string.Format(Strings.GetString("{0} of {1}"), game.Scoreboard.InningHalf, StringUtils.Ordinalize(game.Scoreboard.Inning));
    }

    /// <summary>
    /// The visitors against the home team, category by category, from TeamData's checkmark
    /// comparisons: each line names the team ahead and by how many checkmarks. Categories the
    /// teams lack the data for are left out.
    /// </summary>
    private static string MatchupText(GameData game)
    {
        TeamData visitors = game.VisitingTeam;
        TeamData home = game.HomeTeam;
        List<string> lines = new List<string> { visitors.Name + " " + string.Format(Strings.GetString("vs. {0}"), home.Name) };
        // A positive difference puts the visitors ahead and a negative one the home team, and the
        // sign is dropped in favor of the team's name. For example, -2 gives "home name +2", and 0
        // gives "Even".
        Action<string, int> add = (category, diff) =>
            lines.Add(Strings.GetString(category) + ": " + (diff == 0 ? Strings.GetString("Even") : (diff > 0 ? visitors.Name : home.Name) + " +" + Math.Abs(diff)));
        if (visitors.RosterData != null && home.RosterData != null)
        {
            add("BAT", visitors.HowManyBattingCheckmarksInComparison(home));
            add("PWR", visitors.HowManyPowerCheckmarksInComparison(home));
            // The starting pitcher comparison needs at least one box score pitcher on each side.
            // Unlike the others, it is called with the game and true rather than the home team.
            if (visitors.BoxScoreOrderPitchers != null && visitors.BoxScoreOrderPitchers.Length > 0 && home.BoxScoreOrderPitchers != null && home.BoxScoreOrderPitchers.Length > 0)
            {
                add("Starting Pitcher", visitors.HowManyStartingPitcherCheckmarksInComparison(game, true));
            }
            add("Bullpen", visitors.HowManyBullpenCheckmarksInComparion(home));
        }
        // Upgrades are compared apart from the roster, so they can appear even when the roster
        // categories are missing.
        if (visitors.UpgradesOwned != null && home.UpgradesOwned != null)
        {
            add("Upgrades", visitors.HowManyUpgradeCheckmarksInComparion(home));
        }
        return string.Join("\n", lines);
    }

    private IEnumerator HideTextLater(int shown, Action onDone)
    {
        // If the HUD's game object is deactivated or destroyed before the delay ends, Unity stops
        // the coroutine, and neither the hide nor onDone happens.
        yield return new WaitForSeconds(TextSeconds);
        if (shown == textsShown)
        {
            ScreenUtil.SafeSetActive(TextRoot, false);
        }
        // onDone runs whether or not this text was hidden, so a caller waiting on it always
        // continues after the delay.
        if (onDone != null)
        {
            onDone();
        }
    }

    private IEnumerator HideSmallTextLater(int shown)
    {
        yield return new WaitForSeconds(TextSeconds);
        // As with the pitch text, only the most recent small text's timer hides the root.
        if (shown == smallTextsShown)
        {
            ScreenUtil.SafeSetActive(SmallTextRoot, false);
        }
    }
}
