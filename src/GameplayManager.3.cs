using System;

/// <summary>
/// The pitch, swing and hit steps, the sounds and saves of a play, and the handlers that the HUD's
/// popups call (each takes no arguments). The bodies come with the gameplay issue.
/// </summary>
public partial class GameplayManager
{
    /// <summary>
    /// Works out the pitch's trajectory to the target for the pitcher's hand and arm rating.
    /// bInit marks the warm-up pass in Start.
    /// </summary>
    private void ThrowPitch(int iHorizontalTarget, int iVerticalTarget, EPitchType pitchType, EHandedness pitcherHandedness, int armRating, bool bInit)
    {
        throw new NotImplementedException();
    }

    private void Hit()
    {
        throw new NotImplementedException();
    }

    private bool WasPitchAStrike()
    {
        throw new NotImplementedException();
    }

    private bool WasItAFoulTip()
    {
        throw new NotImplementedException();
    }

    private bool DidBatterSwingAndMiss()
    {
        throw new NotImplementedException();
    }

    private string GetWherePitchMissedString()
    {
        throw new NotImplementedException();
    }

    private bool IsHitAWideFoulThatWontBeCaught()
    {
        throw new NotImplementedException();
    }

    private bool IsCameraRelativeHitAngleNearCornersOfField()
    {
        throw new NotImplementedException();
    }

    private bool ShouldHalfInningBeSimulated(int inning, EInningHalf inningHalf)
    {
        throw new NotImplementedException();
    }

    private void DisplayInfieldPositioningMessageIfAppropriate()
    {
        throw new NotImplementedException();
    }

    private float ComputePrePlayCrowdVolume()
    {
        throw new NotImplementedException();
    }

    private float ComputeHitBallBackgroundCrowdVolumeChange(out bool bNeedToRampUpCrowd)
    {
        throw new NotImplementedException();
    }

    private void PlayOrganRallyIfAppropriate()
    {
        throw new NotImplementedException();
    }

    private void HaveCrowdReactToError(bool bBigReaction)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// iBase is 1 to 3 for the bases and 4 for home.
    /// </summary>
    private void PlayUmpSafeOrOutCallAsNeededWhenBallAtBase(int iBase)
    {
        throw new NotImplementedException();
    }

    private void PlayCrowdReactionToSafeOrOutCallAsNeededWhenBallAtBase(int iBase)
    {
        throw new NotImplementedException();
    }

    private void PlayPostPlayAnnouncerSound(BaseballSim.EHitResult result, int runsScored, bool bDoublePlayPossible, int outsGained)
    {
        throw new NotImplementedException();
    }

    private void PlayPostPlayCrowdSoundsAndAdjustVolume(BaseballSim.EHitResult result, int runsScored, int outsGained)
    {
        throw new NotImplementedException();
    }

    private void PlayPostPlayStingerIfAppropriate(int runsScored, int outsGained)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Saves the game with the hit result just determined, so a reload replays it.
    /// </summary>
    private void StoreGameHitResult()
    {
        throw new NotImplementedException();
    }

    private void StoreGameSilent(bool bForce)
    {
        throw new NotImplementedException();
    }

    private void StoreGameToServer()
    {
        throw new NotImplementedException();
    }

    private void UpdateGameDataPerPreviouslySavedHitResult()
    {
        throw new NotImplementedException();
    }

    private void UpdateGameDataAsNeededIfUserDataHasChanged()
    {
        throw new NotImplementedException();
    }

    private void UpdateLeaderboardEntriesForUserRunsAndHits(InningLogEntry inningLog, bool bGameOver)
    {
        throw new NotImplementedException();
    }

    private void UpdateUserPrimeEventLeaderboardData()
    {
        throw new NotImplementedException();
    }

    private void UpdateUserLeaderboardRank()
    {
        throw new NotImplementedException();
    }

    private void SaveUserBracketPlayoffToServer()
    {
        throw new NotImplementedException();
    }

    private void SaveLeagueInfoForLeagueAndLocalUserToServer(string leagueID)
    {
        throw new NotImplementedException();
    }

    private void UpdateAndSaveUserDataForRewardTypeToServer()
    {
        throw new NotImplementedException();
    }

    private void UpdateAndSaveUserDataProgressionLevelUpRewardsToServer()
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Returns whether the user's achievement data changed and needs saving.
    /// </summary>
    public bool UpdateUserAchievementsAsAppropriate(bool bGameOver)
    {
        throw new NotImplementedException();
    }

    private void BuntAction()
    {
        throw new NotImplementedException();
    }

    private void HitAwayAction()
    {
        throw new NotImplementedException();
    }

    private void StealAction()
    {
        throw new NotImplementedException();
    }

    private void PinchHitAction()
    {
        throw new NotImplementedException();
    }

    private void PinchRunAction()
    {
        throw new NotImplementedException();
    }

    private void ChangePinchHitterSelectionChoice1()
    {
        throw new NotImplementedException();
    }

    private void ChangePinchHitterSelectionChoice2()
    {
        throw new NotImplementedException();
    }

    private void ChangePinchHitterSelectionKeepGoing()
    {
        throw new NotImplementedException();
    }

    private void ChangePinchRunnerSelectionChoice1()
    {
        throw new NotImplementedException();
    }

    private void ChangePinchRunnerSelectionChoice2()
    {
        throw new NotImplementedException();
    }

    private void ChangePitcherAction()
    {
        throw new NotImplementedException();
    }

    private void ChangePitcherKeepGoing()
    {
        throw new NotImplementedException();
    }

    private void ChangePitcherUseEnergyDrink()
    {
        throw new NotImplementedException();
    }

    private void ChangePitcherPurchaseAndUseEnergyDrink()
    {
        throw new NotImplementedException();
    }

    private void ChangePitcherSelectionChoice1()
    {
        throw new NotImplementedException();
    }

    private void ChangePitcherSelectionChoice2()
    {
        throw new NotImplementedException();
    }

    private void ChangePitcherSelectionKeepGoing()
    {
        throw new NotImplementedException();
    }

    private void UseIceWrap()
    {
        throw new NotImplementedException();
    }

    private void UseFreeIceWrap()
    {
        throw new NotImplementedException();
    }

    private void PurchaseAndUseIceWrap()
    {
        throw new NotImplementedException();
    }

    private void ClubPurchaseAction()
    {
        throw new NotImplementedException();
    }

    private void EnableHandicap()
    {
        throw new NotImplementedException();
    }

    private void OnAutoMatchupComplete()
    {
        throw new NotImplementedException();
    }

    private void OnBattingBoost1Selected()
    {
        throw new NotImplementedException();
    }

    private void OnBattingBoost2Selected()
    {
        throw new NotImplementedException();
    }

    private void OnBattingBoost3Selected()
    {
        throw new NotImplementedException();
    }

    private void OnBattingBoost3ClubSelected()
    {
        throw new NotImplementedException();
    }

    private void OnPrimeBoost1SelectedCVA()
    {
        throw new NotImplementedException();
    }

    private void OnPrimeBoost2SelectedCVA()
    {
        throw new NotImplementedException();
    }

    private void OnPrimeBoost3SelectedCVA()
    {
        throw new NotImplementedException();
    }

    private void OnBattingBoostChoiceComplete()
    {
        throw new NotImplementedException();
    }

    private void DecideRunnerGoChoiceAndUpdateStates()
    {
        throw new NotImplementedException();
    }

    private void DecideRunnerStayChoice()
    {
        throw new NotImplementedException();
    }

    private void OnPostPitchTextDone()
    {
        throw new NotImplementedException();
    }

    private void DismissStartOfGamePopup()
    {
        throw new NotImplementedException();
    }

    private void DismissHandicapPopup()
    {
        throw new NotImplementedException();
    }

    private void DismissStartOfInningPopup()
    {
        throw new NotImplementedException();
    }

    private void DismissPitcherPopup()
    {
        throw new NotImplementedException();
    }

    private void DismissBatterPopup()
    {
        throw new NotImplementedException();
    }

    private void DismissTutorialPopup()
    {
        throw new NotImplementedException();
    }

    private void DismissTutorialTryAgainPopup()
    {
        throw new NotImplementedException();
    }

    private void DismissTakingOffBuntConfirmationPopup()
    {
        throw new NotImplementedException();
    }

    private void DismissPitchingChangeConfirmationPopup()
    {
        throw new NotImplementedException();
    }

    private void DismissPinchRunnerChangeConfirmationPopup()
    {
        throw new NotImplementedException();
    }

    private void DismissUpdatedScorePopup()
    {
        throw new NotImplementedException();
    }

    private void DismissEndOfInningPopup()
    {
        throw new NotImplementedException();
    }

    private void DismissEndOfGamePopup()
    {
        throw new NotImplementedException();
    }

    private void DismissGamePrizeAndProgressionInfoPopup()
    {
        throw new NotImplementedException();
    }

    private void DismissPostLevelUpProgressionRewardsInfoPopup()
    {
        throw new NotImplementedException();
    }

    private void DismissNotYourTurnPopup()
    {
        throw new NotImplementedException();
    }

    private void DismissDebugInfoPopup()
    {
        throw new NotImplementedException();
    }

    private void TransitionToShowStartOfGameIceWrapChoice()
    {
        throw new NotImplementedException();
    }

    private void TransitionToDoYouWantToBuyAnIceWrap()
    {
        throw new NotImplementedException();
    }

    private void TransitionToDoYouWantToBuyAnEnergyDrink()
    {
        throw new NotImplementedException();
    }

    private void TransitionToShowPitcherStatus()
    {
        throw new NotImplementedException();
    }

    private void TransitionToNotYourTurn()
    {
        throw new NotImplementedException();
    }

    private void CreateARematch()
    {
        throw new NotImplementedException();
    }

    private void TryToRestartTournamentGame()
    {
        throw new NotImplementedException();
    }

    private void DontRestartTournamentGame()
    {
        throw new NotImplementedException();
    }

    private void RestartTournamentGameForFree()
    {
        throw new NotImplementedException();
    }

    private void ILikeItAction()
    {
        throw new NotImplementedException();
    }

    private void RateNotThisVersionAction()
    {
        throw new NotImplementedException();
    }

    private void UserStatsSaveComplete()
    {
        throw new NotImplementedException();
    }

    private void UserProgressionSaveComplete()
    {
        throw new NotImplementedException();
    }
}
