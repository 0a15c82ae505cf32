using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The gameplay HUD: the exit button, the scoreboard dimmer, the play result and the pitch texts,
/// the player panel, and the popups through which the user answers GameplayManager (each popup's
/// buttons call the handlers it is given).
/// </summary>
public class HUDController : MonoBehaviour
{
    public static HUDController Instance;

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

    private int textsShown;
    private int smallTextsShown;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    public void EnableOrDisableExitButton(bool enable)
    {
        ScreenUtil.SafeSetActive(ExitButton, enable);
    }

    public void DimScoreboard(bool dim)
    {
        ScreenUtil.SafeSetActive(ScoreboardDimmer, dim);
    }

    public void ShowBatterInfoLowerLeft(PlayerData batter)
    {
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
        StartCoroutine(HideTextLater(++textsShown, onDone));
    }

    /// <summary>
    /// stay keeps the text until the next one; otherwise it goes after TextSeconds.
    /// </summary>
    public void ShowSmallText(string text, bool stay)
    {
        ScreenUtil.SafeSetText(SmallTextLabelProxy, text);
        ScreenUtil.SafeSetActive(SmallTextRoot, true);
        int shown = ++smallTextsShown;
        if (!stay)
        {
            StartCoroutine(HideSmallTextLater(shown));
        }
    }

    public void ShowPitcherInfoDialogCentered(PlayerData pitcher, TeamData team, Action onDismiss)
    {
        throw new NotImplementedException();
    }

    public void ShowBatterInfoDialogCentered(PlayerData batter, int battingSlot, ERosterPositionType position, DictionaryOfStats hittingStats, DictionaryOfStats userPlayerStats,
        bool isGoodBatterMatchup, bool showPitcherMatchupNote, PlayerData pitcher, bool isYourPlayer, string batterBoostBonusID, Action onDismiss)
    {
        throw new NotImplementedException();
    }

    public void ShowRunnerExtraBaseChoicesPopup(string title, string prompt, string speed, int outs, string goText, string stayText, Action onGo, Action onStay)
    {
        throw new NotImplementedException();
    }

    public void ShowTutorialPopup(string title, string message, Action onDismiss)
    {
        throw new NotImplementedException();
    }

    public void ShowChooseStrategyDialog(PlayerData batter, string batterName, int battingSlot, int hitting, int power, int speed,
        bool buntingEnabled, int buntRating, string stealLabel, bool showSteal, string stealDescription, int stealRating,
        bool isYourPlayer, string batterBoostBonusID, string hitAwayText, Action onHitAway, string stealText, Action onSteal,
        string buntText, Action onBunt, string pinchHitText, Action onPinchHit, Action onPinchRun,
        bool canSteal, bool canBunt, bool canPinchHit, bool canPinchRun)
    {
        throw new NotImplementedException();
    }

    public void ShowEndOfInningPopup(string visitingTeamName, int visitingScore, int visitingHits, int visitingErrors,
        string homeTeamName, int homeScore, int homeHits, int homeErrors, string inningText, Action onDismiss)
    {
        throw new NotImplementedException();
    }

    public void ShowStartOfInningPopup(GameData game, Action onDismiss)
    {
        throw new NotImplementedException();
    }

    public void ShowFirstTurnPopup(bool canUseIceWrap, bool iceWrapIsFree, Action onIceWrap, Action onDismiss)
    {
        throw new NotImplementedException();
    }

    public void ShowHandicapChoicePopup(GameData game, Action onEnableHandicap, Action onDismiss)
    {
        throw new NotImplementedException();
    }

    public void ShowMatchupPopup(GameData game, Action onComplete, bool automatic)
    {
        throw new NotImplementedException();
    }

    public void ShowBuyBattingBoostPopup(bool isPrimeEvent, bool hasFlashEventBattingBoost,
        Action onBoost1, Action onBoost2, Action onBoost3, Action onBoost3Club,
        Action onPrimeBoost1, Action onPrimeBoost2, Action onPrimeBoost3, Action onComplete)
    {
        throw new NotImplementedException();
    }

    public void ShowDoYouWantToBuyInGameFlowPopup(string message, int cost, bool softCurrency,
        bool showClubOption, bool isBattingBoost, bool isEnergyDrink, bool isIceWrap, bool isHandicap,
        Action onBuy, Action onNoThanks, string extraText, Action onClubPurchase)
    {
        throw new NotImplementedException();
    }

    public void ShowDoYouWantToRestartATournamentGame(string title, string message, string noThanksText, ECurrencyType currency, int cost,
        Action onRestart, Action onDontRestart, Action onRestartForFree)
    {
        throw new NotImplementedException();
    }

    public void Show2ChoicesPopup(string message, string yesText, string noText, Action onYes, Action onNo)
    {
        throw new NotImplementedException();
    }

    public void ShowNotYourTurnPopup(GameData game, Action onDismiss, bool overrideInningLogText)
    {
        throw new NotImplementedException();
    }

    public void ShowNewPitcherPopup(string text, string playerID, Action onDismiss)
    {
        throw new NotImplementedException();
    }

    public void ShowNoLongerBuntingTextPopup(string text, Action onDismiss)
    {
        throw new NotImplementedException();
    }

    public void ShowChangePitcherPopup(PlayerData pitcher, TeamData team, string pitcherName, string pitcherState, bool hasEnergyDrink,
        Action onChangePitcher, Action onEnergyDrink, Action onKeepGoing)
    {
        throw new NotImplementedException();
    }

    public void ShowChangePitcherSelectionPopup(PlayerData pitcher, TeamData team, string pitcherState, PlayerData choice1, PlayerData choice2,
        Action onChoice1, Action onChoice2, Action onKeepGoing)
    {
        throw new NotImplementedException();
    }

    public void ShowChangePinchHitterSelectionPopup(PlayerData current, PlayerData choice1, PlayerData choice2, string batterBoostBonusID,
        Action onChoice1, Action onChoice2, Action onKeepGoing, bool isPinchHitter)
    {
        throw new NotImplementedException();
    }

    public void ShowTextPopup(string text, Action onDismiss)
    {
        throw new NotImplementedException();
    }

    public void ShowPostGamePrizePopup(GameData game, UserPrimeEventData primeEventData, string prompt, string toSpecificReward, string extraText,
        RewardData reward, string gameType, string tourneyStatus, string wins, Action onDismiss)
    {
        throw new NotImplementedException();
    }

    public void ShowPostLevelUpPrizePopup(string prompt, string rankUpPromo, string toSpecificReward, List<RewardData> rewards, Action onDismiss)
    {
        throw new NotImplementedException();
    }

    public void ShowEndOfGamePopup(bool homeTeamWon, string visitingTeamName, int visitingScore, int visitingHits, int visitingErrors,
        string homeTeamName, int homeScore, int homeHits, int homeErrors, Action onDismiss)
    {
        throw new NotImplementedException();
    }

    public void ShowUpdatedScorePopup(string outcome, string score, string inningText, Action onDismiss)
    {
        throw new NotImplementedException();
    }

    public void ShowPreScreenRateGameDialog(Action onLikeIt, Action onNotThisVersion)
    {
        throw new NotImplementedException();
    }

    public void ShowDialogPostGameWinstreakProtection(int remainingForgives, int forgiveValue, Action onDone)
    {
        throw new NotImplementedException();
    }

    private IEnumerator HideTextLater(int shown, Action onDone)
    {
        yield return new WaitForSeconds(TextSeconds);
        if (shown == textsShown)
        {
            ScreenUtil.SafeSetActive(TextRoot, false);
        }
        if (onDone != null)
        {
            onDone();
        }
    }

    private IEnumerator HideSmallTextLater(int shown)
    {
        yield return new WaitForSeconds(TextSeconds);
        if (shown == smallTextsShown)
        {
            ScreenUtil.SafeSetActive(SmallTextRoot, false);
        }
    }
}
