/*
 * Runs the entry work for each gameplay state. SetState saves the previous state, stores the new
 * one, toggles the HUD exit button, performs the actions for the entered state, and finally raises
 * OnStateChange with the new and old values. Entry actions set up pitches, count balls and
 * strikes, react to fielding with audio and camera, and open popups whose HUDController callbacks
 * drive later transitions. Fields such as isPitchout, isStealing, reward, progressionRewards and
 * iBasesGainedByRunnersBeforeExtraBaseChoice are written here and read by later states, so
 * transition order matters. A few entries call SetState recursively, which raises the inner
 * OnStateChange before the outer one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Zenmetor.Localization;

public partial class GameplayManager : MonoBehaviour
{
	/// <summary>
	/// Any int can be passed. A value that matches no case only updates state and the exit button,
	/// then fires OnStateChange. Callers include popup callbacks and this method itself, from the
	/// start-of-inning and strike-two-while-bunting paths.
	/// </summary>
	private void SetState(int newState)
    {
		// oldState is captured before the assignment so OnStateChange at the end can report the
		// transition. When a case calls SetState again, this outer call still reports its own
		// newState and oldState, even though state has moved on by then.
		int oldState = state;
		state = newState;

		// The exit button is enabled only on entry to one of these five decision popups. It is
		// disabled on entry to every other state, including states that only wait.
		if (state == STATE_SHOW_PITCHER_INFO ||
		    state == STATE_SHOW_BATTER_INFO ||
			state == STATE_SHOW_CHOOSE_STRATEGY_DIALOG ||
			state == STATE_SHOW_PINCH_HITTER_SELECTION ||
		    state == STATE_SHOW_PINCH_RUNNER_SELECTION) 
		{	
			HUDController.Instance.EnableOrDisableExitButton(true);
		}
		else
		{
			HUDController.Instance.EnableOrDisableExitButton(false);
		}

		// Each case reads state, which equals newState at this point. A nested SetState inside a
		// case changes state, and any code after that call in the same case still runs.
		switch (state) 
		{
			case STATE_PRE_PITCH:
			{
				// Reset runs first so the per-pitch values it clears are in place before the flags
				// below are set. The steps that follow choose this pitch's special outcome, its
				// pre-pitch delay and the crowd volume.
				Reset ();
					
				// Swing, hit and timing flags are cleared for each new pitch. STATE_POST_PITCH
				// reads bSwungTooEarly, bSwungTooLate and bSwungAtBadPitch to add beginner hints
				// to strike messages.
				didSwing = false;
				didHit = false;	
				didBackAway = false;
				didHitByPitch = false;
				alreadyStartedBuntAnimation = false;

				bSwungAtBadPitch = false;
				bSwungTooEarly = false;
				bSwungTooLate = false;

				// Practice swings are allowed between pitches in normal games but not in
				// tutorials. STATE_PITCHER_WINDING_UP turns them off again for the windup.
				if (!activeGame.IsTutorial) {
					practiceSwingEnabled = true;
				}
				else {
					practiceSwingEnabled = false;
				}

				practiceSwingPending = false;
				tapHomePlatePending = false;
								
				practiceSwingDelay = 0.0f;

				fieldingManager.Pitcher.determinePitchTypeAndTarget (AppManager.Instance.UserData.UserStatData.InningsPlayed); // Must be done before ShouldTheCatcherAllowAPassedBall()

				// These locals live only for this pitch. They block hit-by-pitch selection below
				// and later become WildPitch or PassedBall in hitResult.
				bool bWildPitch = false;
				bool bPassedBall = false;

				// The special-pitch flags are cleared every pitch, so a pitchout or intentional
				// walk from the previous pitch cannot carry over. isStealing and isBunting are not
				// reset here; they are read as set by earlier choices.
				isPitchout = false;
				isIntentionalWalk = false;
				isHitByPitch = false;
				isHitAndRun = false;

				if (!activeGame.IsTutorial) {
					isIntentionalWalk = baseballSim.ShouldThePitcherTryToIntentionallyWalkThisHitter (fieldingManager.Pitcher.Data, fieldingManager.Batter.Data);

					// Wild pitches, passed balls and pitchouts are only rolled on a fresh 0-0
					// count, and never while an intentional walk or a steal is on. They are tried
					// in order and at most one is chosen: a wild pitch skips the passed-ball roll,
					// which in turn skips the pitchout roll.
					if (activeGame.Scoreboard.Balls == 0 && activeGame.Scoreboard.Strikes == 0 && !isIntentionalWalk && !isStealing) {
						if (baseballSim.ShouldThePitcherThrowAWildPitch (fieldingManager.Pitcher.Data)) {
							bWildPitch = true;
							fieldingManager.Pitcher.OverridePitchTypeAndTargetForWildPitch (fieldingManager.Batter);
						} else if (baseballSim.ShouldTheCatcherAllowAPassedBall ()) {
							bPassedBall = true;
							fieldingManager.Pitcher.OverridePitchTypeAndTargetForPassedBall (fieldingManager.Batter);
						} else if (baseballSim.ShouldTheDefenseThrowAWastedPitchout (false)) {
							isPitchout = true;
						}
					}

					// Hit-by-pitch is only considered when no other special pitch or batter plan
					// is active, so at most one pitch override applies. Unlike the group above, it
					// is rolled at any count.
					if (!isIntentionalWalk && !isPitchout && !bWildPitch && !bPassedBall && !isHitAndRun && !isStealing && !isBunting && baseballSim.ShouldBatterBeHitByAPitch (fieldingManager.Pitcher.Data, false)) {
						isHitByPitch = true;
						fieldingManager.Pitcher.OverridePitchTypeAndTargetForHitByPitch (fieldingManager.Batter);
					}
				} else {
					// In a tutorial no special pitches are rolled. On step 0 at a 0-0 count the
					// flag makes this state show the tap-to-hit prompt and use the tutorial
					// pre-pitch time further down.
					if (activeGame.TutorialStep == 0 && activeGame.Scoreboard.Balls == 0 && activeGame.Scoreboard.Strikes == 0) {
						bTellingBatterToTapToHit = true;
					}
				}
			
				// The delay is built by a chain in which later checks overwrite earlier ones. It
				// starts at standard, becomes extended on a 0-0 count, a pending extend request or
				// a foul, and super-extended for a stored steal result or an active steal. It is
				// then reduced by 1.0 after a random home-plate tap. The tutorial time replaces
				// everything when the tap prompt shows. For example, a foul followed by an active
				// steal ends at SUPER_EXTENDED_PRE_PITCH_TIME, or 1.0 less after a tap.
				prePitchTime = STANDARD_PRE_PITCH_TIME;

				// Give the batter a little time after certain events to get into the box.
				if (activeGame.Scoreboard.Balls == 0 && activeGame.Scoreboard.Strikes == 0) {
					prePitchTime = EXTENDED_PRE_PITCH_TIME;
				} 

				// bExtendPrePitchTime is a one-shot request. It is consumed and cleared here, so
				// only the next pitch gets the longer delay.
				if (bExtendPrePitchTime) {
					prePitchTime = EXTENDED_PRE_PITCH_TIME;
					bExtendPrePitchTime = false;
				}

				// Similar to the above two conditions, but specifically for fouls.
				if (baseballSim.IsHitResultAFoul ()) {
					prePitchTime = EXTENDED_PRE_PITCH_TIME;
					// The foul result is cleared once it has picked the delay, so the next pitch
					// does not read hitResult as a foul again.
					baseballSim.ResetHitResult ();
				}

				// Another special case for Steals, but this time give much *more* time for things to reset before the next at bat.
				if (baseballSim.IsHitResultAStealAttempt ()) {
					prePitchTime = SUPER_EXTENDED_PRE_PITCH_TIME;
					// This follows the same one-shot pattern as the foul check: the stored steal
					// result extends the delay once and is then cleared.
					baseballSim.ResetHitResult ();
				}

				// Finally, if the batter directed the runner to attempt to steal here, then give more time, too.
				if (IsStealing) {
					// An active steal gets the super-extended delay, overriding whatever the foul
					// and steal-result checks above chose.
					prePitchTime = SUPER_EXTENDED_PRE_PITCH_TIME;

					// By determining the steal outcome here, the actual steal attempts all start to follow the natural game more closely
					// in terms of the outcomes of pitches and the on-ground decisions taken.
					baseballSim.DetermineIfRunnerStealsSafely();

					// If the steal was going to be an out, then give the runner a chance to get picked off instead.
					if (baseballSim.hitResult == BaseballSim.EHitResult.OutOnSteal) {
						// When the steal is already decided as an out, a 20% roll turns it into a
						// pickoff out, but only with a runner on first and second base empty.
						// Otherwise a separate 20% roll turns it into a pitchout. With a runner on
						// first only, that gives about 20% pickoff, 16% pitchout (0.8 × 0.2) and
						// 64% unchanged.
						if (UnityEngine.Random.Range (0.0f, 1.0f) < 0.2f && activeGame.ManOnBase(1) && !activeGame.ManOnBase(2)) {
							isPickoff = true;
							baseballSim.hitResult = BaseballSim.EHitResult.OutOnPickoff;
						} else if (UnityEngine.Random.Range (0.0f, 1.0f) < 0.2f) {
							isPitchout = true;
						} 
					}
				}
				// BaseballSim manages a variable named hitResult that represents, for practical purposes
				// (it doesn't cover everything) outcomes that play out after an at bat has already started.
				// Thus, if we look at what it is showing, and it's showing something that we already know
				// should happen, like a wild pitch, steal, whatever, then we'll avoid overriding it randomly.
				// Additionally, we give a smallish chance to trigger a pickoff attempt when a steal is possible.
				else if (bWildPitch) {
					// This chain is an else-if after the steal check, so a wild pitch or passed
					// ball only writes hitResult when no steal is running.
					baseballSim.hitResult = BaseballSim.EHitResult.WildPitch;
				} else if (bPassedBall) {
					baseballSim.hitResult = BaseballSim.EHitResult.PassedBall;
				} else if (baseballSim.hitResult != BaseballSim.EHitResult.WildPitch && baseballSim.hitResult != BaseballSim.EHitResult.PassedBall && baseballSim.ShouldUserGetChoiceForSteal() && activeGame.Scoreboard.Balls == 0 && activeGame.Scoreboard.Strikes == 0 && activeGame.ManOnBase(1) && !activeGame.ManOnBase(2)) {

					// The pickoff try needs no steal, a steal choice being offered, a 0-0 count, a
					// runner on first with second empty, and no WildPitch or PassedBall already
					// held in hitResult. The 0.2 starting value is always replaced by the speed
					// bands below.
					float fPickoffChance = 0.2f;

					PlayerData runner = AppManager.Instance.PlayerDataList.getByID(activeGame.Scoreboard.PlayerOnFirst);
					int iSpeed = runner.SpeedRating;
					// Faster runners draw more pickoff throws: speed 3 gives 0.05, speed 5 gives
					// 0.125 and speed 8 gives 0.225.
					if (iSpeed < 4) {
						fPickoffChance = 0.05f;
					} else if (iSpeed < 7) {
						fPickoffChance = 0.125f;
					} else {
						fPickoffChance = 0.225f;
					}

					// SafeOnPickoff is rolled first. Only when that roll fails can a balk be
					// rolled, at 3.5%, and only when BaseballSim reports a balk situation.
					// STATE_PICKOFF_ATTEMPT later branches on these two hitResult values.
					if (UnityEngine.Random.Range (0.0f, 1.0f) < fPickoffChance) {
						isPickoff = true;
						baseballSim.hitResult = BaseballSim.EHitResult.SafeOnPickoff;
					} else if (baseballSim.IsThisAPossibleBalkSituation() && UnityEngine.Random.Range(0.0f, 1.0f) < 0.035f) {
						isPickoff = true;
						baseballSim.hitResult = BaseballSim.EHitResult.BalkOnPickoff;
					}
				}

				// Pitchouts and intentional walks replace the chosen pitch with a medium-height
				// fastball thrown wide. PitchoutRight is used for a right-handed batter or for a
				// switch hitter facing a left-handed pitcher. PitchoutLeft is used otherwise, such
				// as for a left-handed batter or a switch hitter facing a right-hander.
				if (isPitchout || isIntentionalWalk) {
					PlayerData batter = fieldingManager.Batter.Data;
					PlayerData pitcher = fieldingManager.Pitcher.Data;
					if (batter.Handedness == EHandedness.Right || (batter.Handedness == EHandedness.Both && pitcher.Handedness == EHandedness.Left)) {
						fieldingManager.Pitcher.currentHorizontalTarget = EHorizontalTarget.PitchoutRight;
					}
					else {
						fieldingManager.Pitcher.currentHorizontalTarget = EHorizontalTarget.PitchoutLeft;
					}
					fieldingManager.Pitcher.currentVerticalTarget = EVerticalTarget.Medium;
					fieldingManager.Pitcher.currentPitch = EPitchType.Fastball;
				}

				// When the batter tapped home plate during the pre-at-bat popup, 1.0 is taken off
				// the delay already chosen. The flag is cleared so the reduction applies once; the
				// tutorial override below can still replace the result.
				if (didRandomTapHomePlate) {
					prePitchTime += -1.0f;
					didRandomTapHomePlate = false;
				}

				// When just starting a game, allow a bit more time for the user to see where the target is and position their finger for a tap to hit.
				if (bTellingBatterToTapToHit) {
					// This runs after every other delay adjustment, so on the tutorial's first
					// pitch TUTORIAL_FIRST_PITCH_EXTENDED_PRE_PITCH_TIME wins. The flag is not
					// cleared in this method.
					HUDController.Instance.ShowPlayResult (Zenmetor.Localization.Strings.GetString ("Tap Anywhere to Hit!"));
					prePitchTime = TUTORIAL_FIRST_PITCH_EXTENDED_PRE_PITCH_TIME;
				}

				// Background crowd volume is recomputed for every pitch. STATE_HIT_IN_THE_AIR
				// later adds a hit-based change on top of the same ComputePrePlayCrowdVolume
				// value.
				float fVolume = ComputePrePlayCrowdVolume();
				soundManager.StartBackgroundCrowd(fVolume);
				break;
			} // end STATE_SHOW_BATTING

			case STATE_PITCHER_WINDING_UP:
			{	
				// The release countdown starts from a fixed time. Practice swings stay off until
				// STATE_PRE_PITCH or the batter popup re-enables them.
				timeRemainingTilPitcherReleasesPitch = PITCHER_WINDUP_TIL_RELEASE_TIME;
								
				practiceSwingEnabled = false;
				practiceSwingPending = false;
				break;			
			} // end STATE_DO_PITCHER

			//////////////////////////////////////////////////////////////////

			case STATE_PICKOFF_ATTEMPT:
			{
				// The scoreboard is dimmed for the throw. Only SafeOnPickoff and BalkOnPickoff
				// send the runner back. OutOnPickoff, set in the steal branch of STATE_PRE_PITCH,
				// takes neither path here.
				HUDController.Instance.DimScoreboard(true);

				if (baseballSim.hitResult == BaseballSim.EHitResult.SafeOnPickoff) {
					fieldingManager.SendRunnerBackSafelyOnPickoffThrow ();
				} else if (baseballSim.hitResult == BaseballSim.EHitResult.BalkOnPickoff) {
					fieldingManager.SendRunnerBackSafelyOnBalkPickoffThrow ();
					// After a balk the second baseman is also forced to move, with 3.5 passed to
					// FieldingManager.
					fieldingManager.ForceSecondBasemanToMoveAfterABalk (3.5f);
				}

				// Give the fielders a bit of a head start to cut to the ball.
				preCutToBaseTime = 0.25f;

				break;
			} // end STATE_OPTION_AFFECTING_PLAY

			//////////////////////////////////////////////////////////////////

			// Launch the ball!
			case STATE_PITCH_IN_THE_AIR:
			{
				// The trail turned on here is turned off again in STATE_END_OF_PLAY. The launch
				// reads targetTrajectory, targetTime and the rotation values from fields set
				// before this transition.
				fieldingManager.Ball.EnableTrail(true);

				fieldingManager.Pitcher.ReleaseBall();
				
				// Launch the remaining stored trajectory of the ball.
				fieldingManager.LaunchBall(targetTrajectory, targetTime);
				fieldingManager.Ball.SetRotation(targetRotationAxis, targetRotationSpeed);
				
				// Only one label shows. A pitchout takes precedence over an intentional walk,
				// although STATE_PRE_PITCH gives both the same wide fastball.
				if (isPitchout) {
					HUDController.Instance.ShowSmallText(Zenmetor.Localization.Strings.GetString("Pitchout!"), false);
				} else if (isIntentionalWalk) {
					HUDController.Instance.ShowSmallText(Zenmetor.Localization.Strings.GetString("Intentional Walk"), false);
				}

				break;
			} // STATE_SHOW_BALL_IN_AIR
			
			//////////////////////////////////////////////////////////////////

			case STATE_SHOW_PITCHER_INFO:
			{
				TeamData teamData;

				// In the top half the home team is in the field, so its pitcher is shown. In any
				// other half the visiting team's pitcher is shown.
				if (activeGame.Scoreboard.InningHalf == EInningHalf.Top)
					teamData = activeGame.HomeTeam;
				else
					teamData = activeGame.VisitingTeam; 
				
				Reset ();
				
				// DismissPitcherPopup is handed to the HUD as the callback that continues the
				// flow. The lower-left batter panel is cleared with null while the pitcher dialog
				// is up.
				PlayerData playerData = AppManager.Instance.PlayerDataList.getByID(teamData.Pitcher);

				HUDController.Instance.ShowPitcherInfoDialogCentered(playerData, teamData, DismissPitcherPopup);
				HUDController.Instance.ShowBatterInfoLowerLeft(null);
				// The pitcher close-up camera is used only with the bases empty. With runners on,
				// the camera is left where it is.
				if (!activeGame.ManOnBase(1) && !activeGame.ManOnBase(2) && !activeGame.ManOnBase(3)) {
					cameraManager.SwitchToCloseupOfPlayer(fieldingManager.Pitcher, true, true);
				}

				break;
			} // end STATE_SHOW_TEAM_WITH_NEW_PITCHER

			//////////////////////////////////////////////////////////////////

			case STATE_DECIDE_RUNNER_EXTRA_BASE:
			{
				// Three outcomes feed one popup: a Single, a Double, and any other hitResult,
				// which is treated as a fly out where a runner may tag up. Each branch picks the
				// runner to decide for, the go and stay labels, and the bases already gained. The
				// strings are formatted after the branches.
				string strPrompt = string.Empty;
				string strRunnerChoiceGo = string.Empty;
				string strRunnerChoiceStay = string.Empty;

				string strRunnerDecisionName = string.Empty;
				string strRunnerDecisionSpeed = string.Empty;
				int iRunnerDecisionSpeed = 0;

				string strRunnerDecisionChoiceTitle = string.Empty;

				if (baseballSim.hitResult == BaseballSim.EHitResult.Single) {
					strRunnerDecisionChoiceTitle = Zenmetor.Localization.Strings.GetString ("Single");

					// iBasesGainedByRunnersBeforeExtraBaseChoice is 1 for a single, 2 for a double
					// and 0 for a tag-up. STATE_WAITING_FOR_KEY_RUNNER_TO_COMPLETE reads it again
					// to work out which runner the camera tracks.
					iBasesGainedByRunnersBeforeExtraBaseChoice = 1;
					// On a single the decision is for the runner on third when there is one,
					// otherwise for the runner on second. The double branch always uses the runner
					// on third.
					if (activeGame.Scoreboard.PlayerOnThird != ScoreboardData.EMPTY_BASE) {
						strPrompt = Zenmetor.Localization.Strings.GetString ("{0} is rounding 3rd...");
						strRunnerDecisionSpeed = Zenmetor.Localization.Strings.GetString ("{0} Speed: {1}");

						playerRunnerForDecision = AppManager.Instance.PlayerDataList.getByID (activeGame.Scoreboard.PlayerOnThird);
						strRunnerChoiceGo = Zenmetor.Localization.Strings.GetString ("Go Home!");
						strRunnerChoiceStay = Zenmetor.Localization.Strings.GetString ("Stay at 3rd!");
					}
					else {
						strPrompt = Zenmetor.Localization.Strings.GetString ("{0} is rounding 2nd...");
						strRunnerDecisionSpeed = Zenmetor.Localization.Strings.GetString ("{0} Speed: {1}");
						playerRunnerForDecision = AppManager.Instance.PlayerDataList.getByID (activeGame.Scoreboard.PlayerOnSecond);
						strRunnerChoiceGo = Zenmetor.Localization.Strings.GetString ("Go to 3rd!");
						strRunnerChoiceStay = Zenmetor.Localization.Strings.GetString ("Stay at 2nd!");
					}
						
					// playerRunnerForDecision is a field rather than a local because
					// STATE_END_OF_PLAY passes it to ShouldShowOffenseUpgradePromptForThisPlay.
					strRunnerDecisionName = playerRunnerForDecision.Lastname;
					iRunnerDecisionSpeed = playerRunnerForDecision.SpeedRating;
				} else if (baseballSim.hitResult == BaseballSim.EHitResult.Double) {
					strPrompt = Zenmetor.Localization.Strings.GetString ("{0} is rounding 3rd...");
					strRunnerDecisionSpeed = Zenmetor.Localization.Strings.GetString ("{0} Speed: {1}");
					strRunnerDecisionChoiceTitle = Zenmetor.Localization.Strings.GetString ("Double");

					iBasesGainedByRunnersBeforeExtraBaseChoice = 2;
					playerRunnerForDecision = AppManager.Instance.PlayerDataList.getByID (activeGame.Scoreboard.PlayerOnThird);
					strRunnerChoiceGo = Zenmetor.Localization.Strings.GetString ("Go Home!");
					strRunnerChoiceStay = Zenmetor.Localization.Strings.GetString ("Stay at 3rd!");

					strRunnerDecisionName = playerRunnerForDecision.Lastname;
					iRunnerDecisionSpeed = playerRunnerForDecision.SpeedRating;
				} else {
					strRunnerDecisionChoiceTitle = Zenmetor.Localization.Strings.GetString ("Fly Out");

					iBasesGainedByRunnersBeforeExtraBaseChoice = 0;
					if (activeGame.Scoreboard.PlayerOnThird != ScoreboardData.EMPTY_BASE) {
						playerRunnerForDecision = AppManager.Instance.PlayerDataList.getByID (activeGame.Scoreboard.PlayerOnThird);
						strRunnerChoiceGo = Zenmetor.Localization.Strings.GetString ("Go Home!");
						strRunnerChoiceStay = Zenmetor.Localization.Strings.GetString ("Stay at 3rd!");
					}
					else {
						playerRunnerForDecision = AppManager.Instance.PlayerDataList.getByID (activeGame.Scoreboard.PlayerOnSecond);
						strRunnerChoiceGo = Zenmetor.Localization.Strings.GetString ("Go to 3rd!");
						strRunnerChoiceStay = Zenmetor.Localization.Strings.GetString ("Stay at 2nd!");
					}
					strRunnerDecisionName = playerRunnerForDecision.Lastname;

					strPrompt = Zenmetor.Localization.Strings.GetString ("{0} is ready to tag up...");
					strRunnerDecisionSpeed = Zenmetor.Localization.Strings.GetString ("{0} Speed: {1}");
					iRunnerDecisionSpeed = playerRunnerForDecision.SpeedRating;
				}

				// The prompt takes the runner's last name as {0}. The speed line takes the name
				// and the speed rating, so a runner rated 7 shows the name and 7 in the localized
				// layout.
				string strRunnerDecisionPrompt = string.Format (strPrompt, strRunnerDecisionName);
				strRunnerDecisionSpeed = string.Format (strRunnerDecisionSpeed, strRunnerDecisionName, iRunnerDecisionSpeed);

				HUDController.Instance.ShowRunnerExtraBaseChoicesPopup (strRunnerDecisionChoiceTitle, strRunnerDecisionPrompt, strRunnerDecisionSpeed, activeGame.Scoreboard.Outs,
					strRunnerChoiceGo, strRunnerChoiceStay, DecideRunnerGoChoiceAndUpdateStates, DecideRunnerStayChoice);

				// A Time.timeScale of 0 stops time-scaled motion while the Go or Stay choice is
				// open. This method never restores it.
				Time.timeScale = 0.0f;
				break;
			} // end STATE_SHOW_EXTRA_BASE_DIALOG
				
			//////////////////////////////////////////////////////////////////

			// Show the batter's info before the at bat.
			case STATE_SHOW_BATTER_INFO:
			{
				// The batter popup starts a fresh at-bat. Bunting is cleared and practice swings
				// are re-enabled, even in a tutorial, unlike in STATE_PRE_PITCH.
				Reset ();

				isBunting = false;
				practiceSwingEnabled = true;
				practiceSwingPending = false;
				didRandomTapHomePlate = false;

				// Random.Range with integer bounds excludes the upper bound, so this picks 0 to 9.
				// The batter taps home plate on 4 of those 10 values, about 40% of at-bats, and
				// the flag later shortens the pre-pitch delay by 1.0.
				if (UnityEngine.Random.Range(0, 10) <= 3) 
				{	
					fieldingManager.MakeBatterTapHome();
					didRandomTapHomePlate = true;
				}

				string batterBoostBonusID = null;

				// A top half means the visiting team bats, so its slot, roster, stats, franchise
				// list and boost are used; otherwise the home team's are. playerIDs stays null
				// when the team has no franchise list, which leaves bIsYourPlayer false.
				int battingSlot = -1;
				RosterData rosterData = null;
                DictionaryOfStats hittingStats = null;
				List<string> playerIDs = null;

				if (activeGame.Scoreboard.InningHalf == EInningHalf.Top) {
					battingSlot = activeGame.VisitingTeam.NextBatterSlot;

                    rosterData = activeGame.VisitingTeam.RosterData;
                    hittingStats = activeGame.VisitingTeam.PlayerStats;
                    if (activeGame.VisitingTeam.FranchisePlayersInGame != null) playerIDs = activeGame.VisitingTeam.FranchisePlayersInGame;
					if (!string.IsNullOrEmpty (activeGame.VisitingTeam.BattingBoostID)) batterBoostBonusID = activeGame.VisitingTeam.BattingBoostID;
				} else {
					battingSlot = activeGame.HomeTeam.NextBatterSlot;

                    rosterData = activeGame.HomeTeam.RosterData;
                    hittingStats = activeGame.HomeTeam.PlayerStats;
                    if (activeGame.HomeTeam.FranchisePlayersInGame != null) playerIDs = activeGame.HomeTeam.FranchisePlayersInGame;
					if (!string.IsNullOrEmpty (activeGame.HomeTeam.BattingBoostID)) batterBoostBonusID = activeGame.HomeTeam.BattingBoostID;
				}

				PlayerData playerData = fieldingManager.Batter.Data;

                // The loop scans roster positions in enum order from Catcher through SSBenchSlot3,
                // looking for the batter's ID. If none matches, it stops at one past SSBenchSlot3,
                // and that value is still cast to ERosterPositionType and passed to the dialog.
                int batterPosition = (int) ERosterPositionType.Catcher;
				while (batterPosition <= (int) ERosterPositionType.SSBenchSlot3) {
					if (rosterData.GetID ((ERosterPositionType) batterPosition) == playerData.ID) {
						break;
					}
					batterPosition++;
				}

				DictionaryOfStats userPlayerStats = AppManager.Instance.UserData.PlayerStats;

				// The good-matchup flag depends only on the pitcher throwing left-handed. The
				// batter's hand is not checked here.
				bool bIsGoodBatterMatchup = (fieldingManager.Pitcher.Data.Handedness == EHandedness.Left);

				bool bIsYourPlayer = false;
                if (playerIDs != null) bIsYourPlayer = playerIDs.Contains (playerData.ID);

				// BaseballSim decides from innings played and the two players whether the matchup
				// note appears at all. Its result is passed to the dialog next to
				// bIsGoodBatterMatchup.
				bool bShouldShowGoodOrBadPitcherMatchupNoteForThisPlay = baseballSim.ShouldShowGoodOrBadBatterPitchupMatchupNoteForThisPlay (AppManager.Instance.UserData.UserStatData.InningsPlayed, playerData, fieldingManager.Pitcher.Data);

				// NextBatterSlot is shown plus one, so slot 0 appears as 1 in the dialog.
				// DismissBatterPopup continues the flow.
				HUDController.Instance.ShowBatterInfoDialogCentered (playerData, battingSlot + 1, (ERosterPositionType) batterPosition, hittingStats, userPlayerStats,
					bIsGoodBatterMatchup, bShouldShowGoodOrBadPitcherMatchupNoteForThisPlay, fieldingManager.Pitcher.Data, bIsYourPlayer, batterBoostBonusID, DismissBatterPopup);

				// Both helpers run after the dialog is opened, in the same order as in
				// STATE_SHOW_CHOOSE_STRATEGY_DIALOG.
				DisplayInfieldPositioningMessageIfAppropriate ();
				PlayOrganRallyIfAppropriate ();
				break;
			}
				
			//////////////////////////////////////////////////////////////////

			// Used in tutorials only.
			case SHOW_TUTORIAL_DIALOG_FOR_CURRENT_STEP:
			{
				// Tutorial dialogs also reset per-pitch values and clear bunting before the step's
				// text is chosen.
				Reset();

				isBunting = false;

				// Steps 0 to 2 have titles that change when Outs is above zero. That can only
				// happen after an out since the last dialog, because this state sets Outs back to
				// 0 further down. Any other step value shows the completion message and the big
				// cheer.
				int step = activeGame.TutorialStep;
				string title;
				string message;

				if (step == 0) {
					if (activeGame.Scoreboard.Outs > 0) {
						title = Zenmetor.Localization.Strings.GetString("Learn to Hit:");
					} else {
						title = Zenmetor.Localization.Strings.GetString("Welcome!  Learn to Play:");
					}

					message = Zenmetor.Localization.Strings.GetString("Tap Anywhere to Hit");
				} else if (step == 1) {
					if (activeGame.Scoreboard.Outs > 0) {
						title = Zenmetor.Localization.Strings.GetString("Learn Balls and Strikes:");
					} else {
						title = Zenmetor.Localization.Strings.GetString("Nice Hit!  Now:");
					}

					message = Zenmetor.Localization.Strings.GetString("Be Patient: Only Swing at Strikes!");
				} else if (step == 2) {

					// On step 2 a lineout still gets the encouraging title, even with an out on
					// the board.
					if (activeGame.Scoreboard.Outs > 0 && baseballSim.hitResult != BaseballSim.EHitResult.Lineout) {
						title = Zenmetor.Localization.Strings.GetString("Final Lesson:");
					} else {
						title = Zenmetor.Localization.Strings.GetString("Good Swing!  Finally:");
					}

					message = Zenmetor.Localization.Strings.GetString("Lay Off Curves then Crush a Fastball!");

					// Reaching step 2 marks the tutorial as tried and restarts the login bonus
					// from the current time with zero days. Those root attributes are saved
					// together with the three stat groups, with no completion callback.
					AppManager.Instance.UserData.UserStatData.HasTriedTutorial = true;
					AppManager.Instance.UserData.MiscUserData.LoginBonusStartTime = AppManager.Instance.CurrentDateTime();
					AppManager.Instance.UserData.MiscUserData.LoginBonusDaysSoFar = 0;
					List<string> rootClassFieldTypesToSave = new List<string> ();
					rootClassFieldTypesToSave.Add ("MiscUserData");
					rootClassFieldTypesToSave.Add ("UserStatData");
					rootClassFieldTypesToSave.Add ("AgainstTeamStats");
					rootClassFieldTypesToSave.Add ("ForTeamStats");
					rootClassFieldTypesToSave.Add ("PlayerStats");
					GameActions.StoreActions.SaveAttributes (rootClassFieldTypesToSave, null);
				}
				else {
					title = Zenmetor.Localization.Strings.GetString("Great Job, You're Ready!");
					message = Zenmetor.Localization.Strings.GetString("Play Games against Friends!\nBuild a Championship Team!");
					soundManager.SetBackgroundCrowdVolumeGradual (0.0f, false);
					soundManager.PlayAudioSource (AudioCrowdBigCheer, 0.5f, 0.6f);
				}

				// Outs are set back to 0 every time a tutorial dialog opens, so outs from failed
				// attempts do not pile up across steps.
				if (activeGame.Scoreboard.Outs > 0) {
					activeGame.Scoreboard.Outs = 0;
				}

				HUDController.Instance.ShowTutorialPopup(title, message, DismissTutorialPopup);
				break;
			} // end STATE_SHOW_TUTORIAL_POPUP_CENTER

			case SHOW_TUTORIAL_TRY_AGAIN_DIALOG:
			{
				int step = activeGame.TutorialStep;
				string title;
				string message;

				// The retry dialog keeps one title and picks its hint by step; every step above 1
				// gets the last hint. DismissTutorialTryAgainPopup handles what comes next.
				title = Zenmetor.Localization.Strings.GetString("Try Again:");

				if (step == 0) {
					message = Zenmetor.Localization.Strings.GetString("Time Your Swing");
				} else if (step == 1) {
					message = Zenmetor.Localization.Strings.GetString("Don't Swing at Everything");
                } else {
					message = Zenmetor.Localization.Strings.GetString("Wait for Your Pitch");
				}

				HUDController.Instance.ShowTutorialPopup(title, message, DismissTutorialTryAgainPopup);
				break;
			} // end STATE_SHOW_TUTORIAL_TRY_AGAIN_POPUP_CENTER

			//////////////////////////////////////////////////////////////////

			// Show the strategy choices for this at bat.
			case STATE_SHOW_CHOOSE_STRATEGY_DIALOG:
			{
				Reset();

				// The random home-plate tap is rolled here too, with the same 40% chance as in the
				// batter popup. The flag is reset first, so a tap from an earlier popup does not
				// stack.
				didRandomTapHomePlate = false;

				if (UnityEngine.Random.Range(0, 10) <= 3) {
					fieldingManager.MakeBatterTapHome();
					didRandomTapHomePlate = true;
				}
				
				// Bunting is only cleared on a fresh 0-0 count. A bunt chosen earlier in the
				// at-bat therefore stays selected when this dialog reopens mid-count.
				if (activeGame.Scoreboard.Strikes == 0 && activeGame.Scoreboard.Balls == 0) {
					isBunting = false;
				}

                PlayerData batterData = fieldingManager.Batter.Data;

				//
				// Decide what to display for the steal option.
				//
				bool bShouldStealBeShown;
				string stealLabel;
				string strStealDescription;
				int stealRating;
				// The steal row is shown when either a steal or a pinch-runner choice is
				// available. It describes the runner on second when there is one, otherwise the
				// runner on first. With neither choice, the label falls back to the men-on-base
				// text and the rating to 0.
				if (baseballSim.ShouldUserGetChoiceForSteal () || baseballSim.ShouldUserGetChoiceForPinchRunner()) {
					bShouldStealBeShown = true;

					PlayerData runnerData;
					if (activeGame.ManOnBase(2)) {
						runnerData = AppManager.Instance.PlayerDataList.getByID(activeGame.Scoreboard.PlayerOnSecond);
						stealLabel = Zenmetor.Localization.Strings.GetString("Man on 2nd:");
					} else {
						runnerData = AppManager.Instance.PlayerDataList.getByID(activeGame.Scoreboard.PlayerOnFirst);
						stealLabel = Zenmetor.Localization.Strings.GetString("Man on 1st:");
					}

					// The description is the runner's first initial, the first character of
					// Firstname, followed by the last name through a localized format.
					strStealDescription = string.Format(Zenmetor.Localization.Strings.GetString("{0}. {1}"), runnerData.Firstname[0], runnerData.Lastname);
					stealRating = runnerData.SpeedRating;
				} else {
					bShouldStealBeShown = false;
					strStealDescription = string.Empty;
					stealRating = 0;
					stealLabel = activeGame.MenOnBaseStringID();
				}

				bool bBuntingEnabled;
                int buntRating;
                // BaseballSim derives the bunt rating from power and speed only when a bunt choice
                // is offered; otherwise 0 is sent.
                if (baseballSim.ShouldUserGetChoiceForBunt()) {
					bBuntingEnabled = true;
                    buntRating = baseballSim.GetBuntRatingFromPowerAndSpeed(batterData.PowerRating, batterData.SpeedRating);
				} else {
					bBuntingEnabled = false;
                    buntRating = 0;
				}

                string batterName = string.Format(Zenmetor.Localization.Strings.GetString("{0} {1}"), batterData.Firstname, batterData.Lastname);
				int hitting = batterData.HittingRating;
				int power = batterData.PowerRating;
				int speed = batterData.SpeedRating;

				int battingSlot = -1;
				string batterBoostBonusID = null;
				List<string> playerIDs;

				// Slot, franchise list and batting boost come from the team at bat, chosen by
				// inning half the same way as in STATE_SHOW_BATTER_INFO.
				if (activeGame.Scoreboard.InningHalf == EInningHalf.Top) {
					battingSlot = activeGame.VisitingTeam.NextBatterSlot;
					if (activeGame.VisitingTeam.FranchisePlayersInGame != null) {
						playerIDs = activeGame.VisitingTeam.FranchisePlayersInGame;
					} else {
						playerIDs = null;
					}
					if (!string.IsNullOrEmpty (activeGame.VisitingTeam.BattingBoostID)) batterBoostBonusID = activeGame.VisitingTeam.BattingBoostID;
				} else {
					battingSlot = activeGame.HomeTeam.NextBatterSlot;
					if (activeGame.HomeTeam.FranchisePlayersInGame != null) {
						playerIDs = activeGame.HomeTeam.FranchisePlayersInGame;
					} else {
						playerIDs = null;
					}
					if (!string.IsNullOrEmpty (activeGame.HomeTeam.BattingBoostID)) batterBoostBonusID = activeGame.HomeTeam.BattingBoostID;
				}

				bool bIsYourPlayer = false;
                if (playerIDs != null) bIsYourPlayer = playerIDs.Contains (batterData.ID);

				// Each option's enabled flag is queried from BaseballSim again at the call,
				// separately from the values computed above. PinchHitAction and PinchRunAction
				// share the one Pinch Hit label.
				HUDController.Instance.ShowChooseStrategyDialog(batterData, batterName, battingSlot + 1,
					hitting, power, speed, bBuntingEnabled, buntRating,
					stealLabel, bShouldStealBeShown, strStealDescription, stealRating, bIsYourPlayer, batterBoostBonusID,
					Zenmetor.Localization.Strings.GetString("HitAway"), HitAwayAction,
					Zenmetor.Localization.Strings.GetString("Steal"), StealAction,
					Zenmetor.Localization.Strings.GetString("Bunt"), BuntAction,
					Zenmetor.Localization.Strings.GetString("Pinch Hit"), PinchHitAction, PinchRunAction,
					baseballSim.ShouldUserGetChoiceForSteal(), baseballSim.ShouldUserGetChoiceForBunt(), baseballSim.ShouldUserGetChoiceForPinchHitter(), baseballSim.ShouldUserGetChoiceForPinchRunner());

				DisplayInfieldPositioningMessageIfAppropriate ();
				PlayOrganRallyIfAppropriate ();
				break;
			}
				
			//////////////////////////////////////////////////////////////////

			case STATE_SHOW_END_OF_INNING:
			{			
				// The game is stored before any end-of-inning bookkeeping. The pitcher is credited
				// with an inning for fatigue before InningHalf is advanced below.
				StoreGameSilent (false); 
                baseballSim.CreditTeamPitcherWithInningPitchedForFatigueComputation();

				// The short-inning call is chosen when the half inning had no hits, no runs and
				// fewer than four plays, for example three straight outs.
				bool bThatsTheInningCallIsForShortInning = activeGame.CurrentInningLog.HitsCount == 0 && activeGame.CurrentInningLog.RunsCount == 0 && activeGame.CurrentInningLog.Plays.Count < 4;
				soundManager.PlayAnnouncerThatsTheInning (bThatsTheInningCallIsForShortInning, Vector3.zero);

				// Playing at home and the score is now tied or we took the lead???  Big cheer?
				int runsInInning = activeGame.CurrentInningLog.RunsCount;
				// battingTeamLead is the batting team's lead after the inning. If the lead is at least
				// 0 and this inning's runs are at least that lead, the inning tied the game or
				// took the lead. Example: down 2-3 before the inning, scoring 2 to lead 4-3 gives
				// lead 1, which is at most 2 runs, so it counts.
				if( runsInInning > 0) {
					int battingTeamLead;
					if (activeGame.Scoreboard.InningHalf == EInningHalf.Top) {
						battingTeamLead = activeGame.Scoreboard.VisitingTeamScore - activeGame.Scoreboard.HomeTeamScore;
					} else {
						battingTeamLead = activeGame.Scoreboard.HomeTeamScore - activeGame.Scoreboard.VisitingTeamScore;
					}

					// For a tying or go-ahead inning, the cheer volume is 1.0 with more than 2
					// runs or from inning 7 on, 0.75 in innings 4 to 6, and 0.4 earlier. Any other
					// scoring inning cheers at 0.5 with more than 2 runs and at 0.25 otherwise.
					if (battingTeamLead >= 0 && runsInInning >= battingTeamLead) {
						if (runsInInning > 2 || activeGame.Scoreboard.Inning > 6) {
							soundManager.PlayAudioSource (AudioCrowdBigCheer, 0.5f, 1.0f);
						} else if (activeGame.Scoreboard.Inning > 3) {
							soundManager.PlayAudioSource (AudioCrowdBigCheer, 0.5f, 0.75f);
						} else {
							soundManager.PlayAudioSource (AudioCrowdBigCheer, 0.5f, 0.4f);				
						}
					} else {
						if (runsInInning > 2) {
							soundManager.PlayAudioSource (AudioCrowdBigCheer, 0.5f, 0.5f);
						
						} else {
							soundManager.PlayAudioSource (AudioCrowdBigCheer, 0.5f, 0.25f);
						} 

					}	
				}

				// Leaderboard entries get this inning's log and whether the game is now over.
				// Cumulative daily challenges update only when the batting team belongs to the
				// current user.
				UpdateLeaderboardEntriesForUserRunsAndHits (activeGame.CurrentInningLog, activeGame.IsGameNowOver ());
				if (activeGame.BattingTeam.UserID == AppManager.Instance.UserData.ID) {
					UpdateCumulativeDailyChallenges ();
				}

				soundManager.SetBackgroundCrowdVolumeGradual (0.0f, false);

				// If the camera was not already frozen, runner tracking is also cleared so no
				// runner is followed into the next half.
				if (cameraManager.state != CameraManager.State.Freeze) {
					cameraManager.SwitchToFreezeMode ();
					bCameraTrackingRunner = false;
					iIndexRunnerCameraTracking = 0;
				}

				fieldingManager.SwitchToPostInning();

				// Advance the game time.
				activeGame.Scoreboard.InningHalf = activeGame.Scoreboard.InningHalf + 1;

				// InningHalf was just advanced by adding 1 to the enum. The popup's {0} therefore
				// receives the new half's enum value, and {1} the inning number as an ordinal.
				string inningOrdinal = StringUtils.Ordinalize(activeGame.Scoreboard.Inning);
				
				string halfName = Zenmetor.Localization.Strings.GetString("{0} of {1}");
				string inningString = string.Format(halfName, activeGame.Scoreboard.InningHalf, inningOrdinal);

                // DismissEndOfInningPopup continues the flow once the line-score popup closes.
                HUDController.Instance.ShowEndOfInningPopup(activeGame.VisitingTeam.Name, activeGame.Scoreboard.VisitingTeamScore, activeGame.Scoreboard.VisitingTeamHits, activeGame.Scoreboard.VisitingTeamErrors,
                    activeGame.HomeTeam.Name, activeGame.Scoreboard.HomeTeamScore, activeGame.Scoreboard.HomeTeamHits, activeGame.Scoreboard.HomeTeamErrors,
                    inningString, DismissEndOfInningPopup);
				break;
			} // end STATE_SHOW_END_OF_INNING
				
			//////////////////////////////////////////////////////////////////

			// Start of a half inning.
			case STATE_SHOW_START_OF_INNING:
			{
				// Game data is refreshed from changed user data before the innings counter and the
				// simulation decision read it.
				UpdateGameDataAsNeededIfUserDataHasChanged ();

				// InningsPlayed is counted only when the half inning is fresh: no outs, an empty
				// count and empty bases. A half inning reopened with any of these already set is
				// not counted again.
				if (activeGame.Scoreboard.Outs == 0 && activeGame.Scoreboard.Balls == 0 && activeGame.Scoreboard.Strikes == 0 && !activeGame.ManOnBase(1) && !activeGame.ManOnBase(2) && !activeGame.ManOnBase(3)) {
					++AppManager.Instance.UserData.UserStatData.InningsPlayed;

					bool bStoreUserStatDataNeeded = true;
					// Once past ENOUGH_INNINGS_PLAYED_TO_NOT_TRACK_FURTHER, innings before
					// regulation in the listed simulation match types are no longer saved, though
					// the in-memory counter still rises. Every other case saves UserStatData.
					if (AppManager.Instance.UserData.UserStatData.InningsPlayed > ENOUGH_INNINGS_PLAYED_TO_NOT_TRACK_FURTHER) {
						if ((activeGame.Matchup == MatchType.PrimeEventSimulation || activeGame.Matchup == MatchType.TournamentSimulation || activeGame.Matchup == MatchType.LeagueSimulation || activeGame.Matchup == MatchType.Simulation || activeGame.Matchup == MatchType.ShortSimulation) && activeGame.Scoreboard.Inning < GameData.REGULATION_INNINGS) {
							bStoreUserStatDataNeeded = false;
						}
					}

					if (bStoreUserStatDataNeeded) {
						List<string> attributeNames = new List<string> ();
						attributeNames.Add ("UserStatData");
						GameActions.StoreActions.SaveAttributes (attributeNames, null);
					}
				}
				
				// The one-turn auto-sim request is cleared each half inning, before deciding
				// whether the whole half is simulated.
				bUserWantsToAutoSimOneTurn = false;

				// When the half is simulated, SetState is called from inside this case. The
				// simulation state's entry work and its OnStateChange therefore run before this
				// call raises its own OnStateChange for STATE_SHOW_START_OF_INNING.
				if (ShouldHalfInningBeSimulated (activeGame.Scoreboard.Inning, activeGame.Scoreboard.InningHalf)) {
					SetState (STATE_DO_SIMULATION_FOR_HALF_INNING);
				} else {
					HUDController.Instance.ShowStartOfInningPopup (activeGame, DismissStartOfInningPopup);
				}
				break;
			} // STATE_SHOW_TEAM_WITH_NEW_BATTER
				
			//////////////////////////////////////////////////////////////////

			case STATE_SHOW_START_OF_GAME_ICE_WRAP_CHOICE:
			{
				// The popup choice follows this order: a free ice wrap from the active flash
				// event, then an owned one, then an offer to buy. The two booleans and the first
				// callback change with that choice; DismissStartOfGamePopup is used in all three.
				if (activeFlashEvent != null && activeFlashEvent.GetBenefitOfType(FlashType.ICEWRAP) != null) { 
					HUDController.Instance.ShowFirstTurnPopup (true, true, UseFreeIceWrap, DismissStartOfGamePopup);
				} else if (AppManager.Instance.UserData.ConsumablesOwned.HowManyOwned ("Ice Wrap") > 0) {
					HUDController.Instance.ShowFirstTurnPopup (true, false, UseIceWrap, DismissStartOfGamePopup);
				} else {
					HUDController.Instance.ShowFirstTurnPopup (false, false, TransitionToDoYouWantToBuyAnIceWrap, DismissStartOfGamePopup);
				}

				break;
			} // end STATE_SHOW_PRE_GAME_POPUP_CENTER
				
			//////////////////////////////////////////////////////////////////

			case STATE_SHOW_HANDICAP_CHOICE:
			{
				HUDController.Instance.ShowHandicapChoicePopup (activeGame, EnableHandicap, DismissHandicapPopup);
				break;
			} // end STATE_SHOW_HANDICAP_OPTION_CENTER
				
			//////////////////////////////////////////////////////////////////

			case STATE_SHOW_MATCHUP_SCREEN:
			{
				HUDController.Instance.ShowMatchupPopup (activeGame, OnAutoMatchupComplete, true);
				break;
			} // end STATE_SHOW_MATCHUP_POPUP_CENTER
				
			//////////////////////////////////////////////////////////////////

			// Offer the user a chance to buy a batting boost before the game.
			case STATE_SHOW_DO_YOU_WANT_TO_BUY_PRIME_EVENT_BATTING_BOOST:
			{
				// A flash-event batting boost counts only when an event is active and holds a
				// BATTINGBOOST benefit. The popup also gets whether this is a prime event match
				// and a callback for each boost option.
				bool bHasFlashEventBattingBoost = activeFlashEvent != null && activeFlashEvent.GetBenefitOfType(FlashType.BATTINGBOOST) != null;

				HUDController.Instance.ShowBuyBattingBoostPopup (
					activeGame.Matchup == MatchType.PrimeEventSimulation, bHasFlashEventBattingBoost,
					OnBattingBoost1Selected, OnBattingBoost2Selected, OnBattingBoost3Selected, OnBattingBoost3ClubSelected,
				    OnPrimeBoost1SelectedCVA, OnPrimeBoost2SelectedCVA, OnPrimeBoost3SelectedCVA,
					OnBattingBoostChoiceComplete);

				break;
			} // end STATE_SHOW_BUY_BATTING_BOOST_POPUP_CENTER
				
			//////////////////////////////////////////////////////////////////

			case STATE_SHOW_DO_YOU_WANT_TO_BUY_AN_ICE_WRAP:
			{
				string msgText = Zenmetor.Localization.Strings.GetString ("You currently don't have any Ice Wraps!");

				// The price and currency come from buySingleConsumableCost and
				// buySingleConsumableCurrency. Any currency other than SOFT leaves bSoftCurrency
				// false.
				bool bSoftCurrency;
				if (buySingleConsumableCurrency == ECurrencyType.SOFT) {
					bSoftCurrency = true;
				} else {
					bSoftCurrency = false;
				}

				// The club ice wrap count is looked up only when the user has valid club data.
				// TryGetValue leaves the count at 0 when the category is missing, so the club
				// purchase option is offered only with a positive count and a user not flagged by
				// FlaggedAsCheater.
				Consumable clubIceWrap = AppManager.Instance.Configuration.Consumables.FindByCategory ("Club Ice Wrap");
                int clubIceWrapsCurrentlyAvailable = 0;
                if(AppManager.Instance.UserData.userClubData.UserHasValidClubData()) AppManager.Instance.UserData.userClubData.club.inventory.TryGetValue (clubIceWrap.Category, out clubIceWrapsCurrentlyAvailable);
                if (clubIceWrapsCurrentlyAvailable > 0 && !AppManager.Instance.UserData.FlaggedAsCheater) {
					// The two popup calls differ in the fourth flag and in whether
					// ClubPurchaseAction is passed. Declining returns to the ice wrap choice in
					// both.
					HUDController.Instance.ShowDoYouWantToBuyInGameFlowPopup (
						msgText, buySingleConsumableCost, bSoftCurrency, true, false, false, true, false,
						PurchaseAndUseIceWrap,
						TransitionToShowStartOfGameIceWrapChoice, string.Empty, ClubPurchaseAction);
				} else {
					HUDController.Instance.ShowDoYouWantToBuyInGameFlowPopup (
						msgText, buySingleConsumableCost, bSoftCurrency, false, false, false, true, false,
						PurchaseAndUseIceWrap,
						TransitionToShowStartOfGameIceWrapChoice, string.Empty, null);
				}

				break;
			} // end STATE_SHOW_DO_YOU_WANT_TO_BUY_AN_ICE_WRAP_POPUP_CENTER

			//////////////////////////////////////////////////////////////////

			// Tournament allows users to try again.
			case STATE_SHOW_DO_YOU_WANT_TO_BUY_ANOTHER_CHANCE_IN_TOURNAMENT_GAME:
			{
				// The replay cost depends on the current round index. The method returns the
				// currency type and writes the amount through the out parameter.
				BracketTournament bt = AppManager.Instance.Configuration.BracketTournaments.GetByID (AppManager.Instance.UserData.BracketTournamentData.BracketTournamentId);

				int eventValueAmount;
				ECurrencyType ect = bt.GetReplayCostAndWhetherItsHardCurrency (AppManager.Instance.UserData.BracketTournamentData.RoundIndex, out eventValueAmount);

				HUDController.Instance.ShowDoYouWantToRestartATournamentGame (
					Zenmetor.Localization.Strings.GetString ("Try Again?"), 
					Zenmetor.Localization.Strings.GetString ("Stay in the Tournament and restart this game!"),
					Zenmetor.Localization.Strings.GetString ("No Thanks!"), ect, eventValueAmount, 
					TryToRestartTournamentGame, DontRestartTournamentGame, RestartTournamentGameForFree);

				break;
			} // end STATE_SHOW_DO_YOU_WANT_TO_REPEAT_BRACKET_TOURNAMENT_GAME_POPUP_CENTER
				
			//////////////////////////////////////////////////////////////////

			// Offer a rematch.
			case STATE_SHOW_DO_YOU_WANT_A_REMATCH:
			{
				string msg = Zenmetor.Localization.Strings.GetString ("Start a Rematch ?");
				string yesOption = Zenmetor.Localization.Strings.GetString ("Yes!");
				string noOption = Zenmetor.Localization.Strings.GetString ("Not Now");
				// Yes starts a rematch through CreateARematch; No goes on to the not-your-turn
				// flow.
				HUDController.Instance.Show2ChoicesPopup( msg, yesOption, noOption, CreateARematch, TransitionToNotYourTurn );

				break;
			} // end STATE_SHOW_RESTART_GAME_DIALOG_CENTER
			
			//////////////////////////////////////////////////////////////////

			case STATE_NOT_YOUR_TURN:
			{
				HUDController.Instance.ShowNotYourTurnPopup (activeGame, DismissNotYourTurnPopup, bOverrideInningLogText);
				break;
			} // end STATE_SHOW_NOT_YOUR_TURN_POPUP_CENTER
				
			//////////////////////////////////////////////////////////////////

			case STATE_SHOW_PITCHING_CHANGE_CONFIRMATION:
			{
                PlayerData pd;
                // InningHalf Middle selects the visiting team's pitcher, and any other value
                // selects the home team's. STATE_SHOW_PITCHER_STATUS and
                // STATE_SHOW_PITCHER_SELECTION use the same rule.
                if (activeGame.Scoreboard.InningHalf == EInningHalf.Middle) {
                    pd = AppManager.Instance.PlayerDataList.getByID (activeGame.VisitingTeam.Pitcher);
				} else {
                    pd = AppManager.Instance.PlayerDataList.getByID (activeGame.HomeTeam.Pitcher);
				}

				string nowPitchingFormat = Zenmetor.Localization.Strings.GetString("{0} is now pitching");
				HUDController.Instance.ShowNewPitcherPopup( string.Format(nowPitchingFormat, pd.Lastname), pd.ID, DismissPitchingChangeConfirmationPopup );

				break;
			} // end STATE_SHOW_PITCHING_CHANGE_CONFIRMATION_POPUP_CENTER
				
			//////////////////////////////////////////////////////////////////

			case STATE_SHOW_RUNNER_CHANGE_CONFIRMATION:
			{
				PlayerData pd;

                // The new runner is taken from first when first is occupied, otherwise from
                // second, matching the base named in the message. The runner popup reuses
                // ShowNewPitcherPopup.
                if (activeGame.ManOnBase(1))
                    pd = activeGame.PlayerOnFirstData;
                else
                    pd = activeGame.PlayerOnSecondData;

				string nowOnBaseFormat;

				if (activeGame.ManOnBase(1))
					nowOnBaseFormat = Zenmetor.Localization.Strings.GetString("{0} is now on First Base");
				else
					nowOnBaseFormat = Zenmetor.Localization.Strings.GetString("{0} is now on Second Base");

				HUDController.Instance.ShowNewPitcherPopup( string.Format(nowOnBaseFormat, pd.Lastname), pd.ID, DismissPinchRunnerChangeConfirmationPopup );

				break;
			} // end STATE_SHOW_PINCH_RUNNER_CHANGE_CONFIRMATION_POPUP_CENTER
				
			//////////////////////////////////////////////////////////////////

			case STATE_END_OF_CURRENT_SESSION:
			{				
				// Ending the session only stores the game to the server; no popup is opened here.
				StoreGameToServer ();
				break;
			}  // End case STATE_SHOW_PLAYBALL_STATE:
				
			//////////////////////////////////////////////////////////////////

			case STATE_SHOW_TAKING_OFF_BUNT_CONFIRMATION:
			{
				// STATE_POST_PITCH enters this state when a bunter reaches two strikes.
				HUDController.Instance.ShowNoLongerBuntingTextPopup (Zenmetor.Localization.Strings.GetString ("2 Strikes"), DismissTakingOffBuntConfirmationPopup);
				break;
			} // end STATE_SHOW_TAKING_OFF_BUNT_CONFIRMATION

			//////////////////////////////////////////////////////////////////

			case STATE_SHOW_PITCHER_STATUS:
			{
				PlayerData pdata;
				TeamData teamData;

				if (activeGame.Scoreboard.InningHalf == EInningHalf.Middle) {
					pdata = AppManager.Instance.PlayerDataList.getByID (activeGame.VisitingTeam.Pitcher);
					teamData = activeGame.VisitingTeam;
				} else {
					pdata = AppManager.Instance.PlayerDataList.getByID (activeGame.HomeTeam.Pitcher);
					teamData = activeGame.HomeTeam;
				}
				string name = pdata.Lastname;
				string stateStr = string.Empty;

				// Fatigue takes priority over struggling. A fatigued pitcher shows the fatigue
				// level string with an exclamation mark, and STRONG appears only when neither
				// check applies.
				if (baseballSim.IsPitcherOnTeamFatiguing(teamData)) {
					stateStr = string.Format ("{0}!", baseballSim.GetPitcherFatigueLevelString (teamData));
				}	
				else if (baseballSim.IsPitcherOnTeamStruggling(teamData)) {
					stateStr = Zenmetor.Localization.Strings.GetString ("STRUGGLING!");
				}
				else {
					stateStr = Zenmetor.Localization.Strings.GetString ("STRONG");
				}
				
				string pitchingSub1 = baseballSim.GetIDForChangePitcher (true);
				string pitchingSub2 = baseballSim.GetIDForChangePitcher (false);

				// The change-pitcher button gets ChangePitcherAction only when at least one relief
				// pitcher ID is available; otherwise null is passed. Separately, owning an Energy
				// Drink wires the drink button to use one, and owning none wires it to the buy
				// offer.
				if (pitchingSub1 != null || pitchingSub2 != null) {
					if (AppManager.Instance.UserData.ConsumablesOwned.HowManyOwned ("Energy Drink") > 0) {
						HUDController.Instance.ShowChangePitcherPopup( pdata, teamData, name, stateStr, true, ChangePitcherAction, ChangePitcherUseEnergyDrink, ChangePitcherKeepGoing );
					} else {
						HUDController.Instance.ShowChangePitcherPopup( pdata, teamData, name, stateStr, false, ChangePitcherAction, TransitionToDoYouWantToBuyAnEnergyDrink, ChangePitcherKeepGoing );
					}
				} else {
					if (AppManager.Instance.UserData.ConsumablesOwned.HowManyOwned ("Energy Drink") > 0) {
						HUDController.Instance.ShowChangePitcherPopup( pdata, teamData, name, stateStr, true, null, ChangePitcherUseEnergyDrink, ChangePitcherKeepGoing );
					} else {
						HUDController.Instance.ShowChangePitcherPopup( pdata, teamData, name, stateStr, false, null, TransitionToDoYouWantToBuyAnEnergyDrink, ChangePitcherKeepGoing );
					}
				}

				break;
			} // end STATE_SHOW_CHANGE_PITCHER_POPUP_CENTER
				
			//////////////////////////////////////////////////////////////////

			case STATE_SHOW_DO_YOU_WANT_TO_BUY_AN_ENERGY_DRINK:
			{
				string msgText = Zenmetor.Localization.Strings.GetString ("You currently don't have any Energy Drinks!");

				bool bSoftCurrency;
				if (buySingleConsumableCurrency == ECurrencyType.SOFT) {
					bSoftCurrency = true;
				} else {
					bSoftCurrency = false;
				}

				// Declining the energy drink purchase returns to STATE_SHOW_PITCHER_STATUS through
				// TransitionToShowPitcherStatus.
				HUDController.Instance.ShowDoYouWantToBuyInGameFlowPopup(msgText, buySingleConsumableCost, bSoftCurrency, false, false, true, false, false,
					ChangePitcherPurchaseAndUseEnergyDrink, TransitionToShowPitcherStatus, string.Empty, null);

				break;
			} // end STATE_SHOW_DO_YOU_WANT_TO_BUY_AN_ENERGY_DRINK_POPUP_CENTER
			
			//////////////////////////////////////////////////////////////////

			case STATE_SHOW_PITCHER_SELECTION:
			{
				PlayerData playerData;
				TeamData teamData;

				if (activeGame.Scoreboard.InningHalf == EInningHalf.Middle) {
					playerData = AppManager.Instance.PlayerDataList.getByID (activeGame.VisitingTeam.Pitcher);
					teamData = activeGame.VisitingTeam;
				} else {
					playerData = AppManager.Instance.PlayerDataList.getByID (activeGame.HomeTeam.Pitcher);
					teamData = activeGame.HomeTeam;
				}

				// Each relief option stays null when BaseballSim has no ID for it. The selection
				// popup receives the nulls as they are.
				PlayerData pitcher1 = null;
				string pitchingSub1 = baseballSim.GetIDForChangePitcher (true);
				if (pitchingSub1 != null) {
					pitcher1 = AppManager.Instance.PlayerDataList.getByID (pitchingSub1);
				}

				PlayerData pitcher2 = null;
				string pitchingSub2 = baseballSim.GetIDForChangePitcher (false);
				if (pitchingSub2 != null) {
					pitcher2 = AppManager.Instance.PlayerDataList.getByID (pitchingSub2);
				}

				string stateStr = string.Empty;
				if (baseballSim.IsPitcherOnTeamFatiguing(teamData)) {
					stateStr = string.Format ("{0}!", baseballSim.GetPitcherFatigueLevelString (teamData));
				}	
				else if (baseballSim.IsPitcherOnTeamStruggling(teamData)) {
					stateStr = Zenmetor.Localization.Strings.GetString ("STRUGGLING!");
				}
				else {
					stateStr = Zenmetor.Localization.Strings.GetString ("STRONG");
				}
                HUDController.Instance.ShowChangePitcherSelectionPopup(playerData, teamData, stateStr, 
					pitcher1, pitcher2, ChangePitcherSelectionChoice1, ChangePitcherSelectionChoice2, ChangePitcherSelectionKeepGoing);

				break;
			} // end STATE_SHOW_CHANGE_PITCHER_SELECTION_POPUP_CENTER

			//////////////////////////////////////////////////////////////////

			case STATE_SHOW_PINCH_HITTER_SELECTION:
			{
				PlayerData playerData;
				TeamData battingTeam;
				string batterBoostBonusID = null;

				if (activeGame.Scoreboard.InningHalf == EInningHalf.Top) {
					battingTeam = activeGame.VisitingTeam;
				} else {
					battingTeam = activeGame.HomeTeam;
				}

				// The batter being replaced is the one at NextBatterSlot in the batting team's
				// order.
				playerData = AppManager.Instance.PlayerDataList.getByID (battingTeam.BattingOrder [battingTeam.NextBatterSlot]);

				if (!string.IsNullOrEmpty (battingTeam.BattingBoostID)) batterBoostBonusID = battingTeam.BattingBoostID;

				// Each bench sub is kept only if BaseballSim accepts it as a pinch hitter for the
				// current batter; rejected subs become null.
				string subID1 = battingTeam.RosterData.Sub1;
				if (!baseballSim.IsSubPossiblyAPinchHitterForCurrentBatter (subID1, battingTeam)) {
					subID1 = null;
				}
				string subID2 = battingTeam.RosterData.Sub2;
				if (!baseballSim.IsSubPossiblyAPinchHitterForCurrentBatter (subID2, battingTeam)) {
					subID2 = null;
				}
				string subID3 = battingTeam.RosterData.Sub3;
				if (!baseballSim.IsSubPossiblyAPinchHitterForCurrentBatter (subID3, battingTeam)) {
					subID3 = null;
				}
				// The first accepted sub fills pinchHitter1, and its ID is cleared so the second
				// pick cannot reuse it. pinchHitter2 takes the next accepted sub in Sub2, Sub3
				// order. With Sub1 rejected and Sub2 and Sub3 accepted, pinchHitter1 is Sub2 and
				// pinchHitter2 is Sub3. pinchHitter2 stays null whenever pinchHitter1 is null.
				pinchHitter1 = null;
				if (subID1 != null) {
					pinchHitter1 = AppManager.Instance.PlayerDataList.getByID (subID1);
					subID1 = null;
				} else if (subID2 != null) {
					pinchHitter1 = AppManager.Instance.PlayerDataList.getByID (subID2);
					subID2 = null;
				} else if (subID3 != null) {
					pinchHitter1 = AppManager.Instance.PlayerDataList.getByID (subID3);
					subID3 = null;
				}
				
				pinchHitter2 = null;
				if (pinchHitter1 != null) {
					if (subID2 != null) {
						pinchHitter2 = AppManager.Instance.PlayerDataList.getByID (subID2);
					} else if (subID3 != null) {
						pinchHitter2 = AppManager.Instance.PlayerDataList.getByID (subID3);
					}
				}
				
				HUDController.Instance.ShowChangePinchHitterSelectionPopup(playerData, pinchHitter1, pinchHitter2, batterBoostBonusID,
					ChangePinchHitterSelectionChoice1, ChangePinchHitterSelectionChoice2, ChangePinchHitterSelectionKeepGoing, true);

				break;
			}  // end STATE_SHOW_CHANGE_PINCH_HITTER_SELECTION_POPUP_CENTER
				
			//////////////////////////////////////////////////////////////////

			case STATE_SHOW_PINCH_RUNNER_SELECTION:
			{
				PlayerData runnerData;
                TeamData battingTeam;
                string batterBoostBonusID = null;

                if (activeGame.Scoreboard.InningHalf == EInningHalf.Top) {
					battingTeam = activeGame.VisitingTeam;
				} else {
					battingTeam = activeGame.HomeTeam;
				}

				if (!string.IsNullOrEmpty(battingTeam.BattingBoostID)) batterBoostBonusID = battingTeam.BattingBoostID;

				// The runner to replace is on first if first is occupied, otherwise on second.
				// Their speed rating filters the subs below.
				if (activeGame.ManOnBase(1)) {
					runnerData = activeGame.PlayerOnFirstData;
				} else {
					runnerData = activeGame.PlayerOnSecondData;
				} 

				int playersSpeed = runnerData.SpeedRating;

				string subID1 = battingTeam.RosterData.Sub1;
				if (!baseballSim.IsSubPossiblyAPinchRunnerForCurrentRunner (subID1, battingTeam, playersSpeed)) {
					subID1 = null;
				}
				string subID2 = battingTeam.RosterData.Sub2;
				if (!baseballSim.IsSubPossiblyAPinchRunnerForCurrentRunner (subID2, battingTeam, playersSpeed)) {
					subID2 = null;
				}
				string subID3 = battingTeam.RosterData.Sub3;
				if (!baseballSim.IsSubPossiblyAPinchRunnerForCurrentRunner (subID3, battingTeam, playersSpeed)) {
					subID3 = null;
				}
				// The pinch-runner picks reuse the pinchHitter1 and pinchHitter2 fields and follow
				// the same first-two-accepted rule as the pinch hitter popup.
				pinchHitter1 = null;
				if (subID1 != null) {
					pinchHitter1 = AppManager.Instance.PlayerDataList.getByID (subID1);
					subID1 = null;
				} else if (subID2 != null) {
					pinchHitter1 = AppManager.Instance.PlayerDataList.getByID (subID2);
					subID2 = null;
				} else if (subID3 != null) {
					pinchHitter1 = AppManager.Instance.PlayerDataList.getByID (subID3);
					subID3 = null;
				}
				pinchHitter2 = null;
				if (pinchHitter1 != null) {
					if (subID2 != null) {
						pinchHitter2 = AppManager.Instance.PlayerDataList.getByID (subID2);
					} else if (subID3 != null) {
						pinchHitter2 = AppManager.Instance.PlayerDataList.getByID (subID3);
					}
				}

				// This is the same popup as for pinch hitters, with runner callbacks for the two
				// picks, the shared keep-going callback and false as the last argument.
				HUDController.Instance.ShowChangePinchHitterSelectionPopup(runnerData, pinchHitter1, pinchHitter2, batterBoostBonusID,
					ChangePinchRunnerSelectionChoice1, ChangePinchRunnerSelectionChoice2, ChangePinchHitterSelectionKeepGoing, false);

				break;
			} // end STATE_CHANGE_PINCH_RUNNER_SELECTION_POPUP_CENTER

			case STATE_SHOW_DEBUG_INFO:
			{
				// The debug popup lists strikeout and walk credits for both teams, hit counts on
				// pulled, pushed and weak contact, expected versus actual hits, and walks, hits,
				// doubles and home runs.
				string debugDetails = "Debug: K/BB Cred V: {0}/{1} H: {2}/{3}\nPulls: {4}/{5}  Push: {6}/{7}  Weak {8}/{9}\nHits Expected: {10}  Actual {11}\nBB Exp {12} Actl {13} / H {14}  2B {15}  HR {16}";
				// Expected hits are TotalBattingAverageUsed times 52, divided by
				// TotalOutsAverageUsed in floating point. A zero divisor therefore puts infinity
				// or NaN in the text instead of throwing.
				string debugText = string.Format(debugDetails,
					activeGame.VisitingTeam.BattingStrikeoutCredits, activeGame.VisitingTeam.BattingWalkCredits, activeGame.HomeTeam.BattingStrikeoutCredits, activeGame.HomeTeam.BattingWalkCredits,
                    activeGame.Scoreboard.HitsOnPulledBalls, activeGame.Scoreboard.BallPulledFair, activeGame.Scoreboard.HitsOnPushedBalls, activeGame.Scoreboard.BallPushedFair, activeGame.Scoreboard.WeakContactHits, activeGame.Scoreboard.WeakContacts,
                    (activeGame.Scoreboard.TotalBattingAverageUsed * 52f)/activeGame.Scoreboard.TotalOutsAverageUsed,
                    activeGame.Scoreboard.VisitingTeamHits + activeGame.Scoreboard.HomeTeamHits,
                    activeGame.Scoreboard.ExpectedWalks, activeGame.Scoreboard.Walks, activeGame.Scoreboard.VisitingTeamHits + activeGame.Scoreboard.HomeTeamHits, activeGame.Scoreboard.Doubles, activeGame.Scoreboard.HRs);
				HUDController.Instance.ShowTextPopup (debugText, DismissDebugInfoPopup);
				break;
			} // end STATE_SHOW_DEBUG_INFO_PAGE_CENTER
				
			//////////////////////////////////////////////////////////////////

			case STATE_SHOW_REWARDS_AND_PROGRESSION_STATUS:
			{
				// bRewardJustDetermined is cleared on entry. The reward field set in
				// STATE_UPDATE_USER_REWARDS picks the prize line, and a null reward shows the
				// no-prize text.
				bRewardJustDetermined = false;

				bool bUserWonTheGame = activeGame.DidCurrentUserWon();
				string prompt = string.Empty;
				string toSpecificReward;

				if (bUserWonTheGame) {
					prompt = Zenmetor.Localization.Strings.GetString ("You Won!");
				} else {
					prompt = Zenmetor.Localization.Strings.GetString ("You Lost");
				}

				if (reward != null) {
					toSpecificReward = Zenmetor.Localization.Strings.GetString ("You Earned a Prize:");
				} else {
					toSpecificReward = Zenmetor.Localization.Strings.GetString ("Sorry! You Did Not Earn a Prize.");
				}

				UserProgressionData upd = AppManager.Instance.UserData.UserProgressionData;
				// pd is the progression division for the user's current rank. It supplies the
				// division name and the playoff win targets used below.
				ProgressionDivision pd = AppManager.Instance.Configuration.ProgressionDivisions.getByRank(upd.DivisionRank);
				bool bCurrentPlayerIsVisitingTeam = activeGame.IsCurrentUserVisitingTeam ();

				string gameType;
				string rankUpPromo;
				string tourneyStatus = string.Empty;
				string wins = string.Empty;

				// gameType names the competition for playoff, tournament, league and prime event
				// matches. For other matches it is empty after a loss. After a win it reports
				// already being in the playoffs, a division win when the user's rank value is at
				// or below the opponent's, or a non-division game.
				if (activeGame.Matchup == MatchType.PlayoffSimulation) {
					gameType = Zenmetor.Localization.Strings.GetString ("This Was a Playoff Game!");
				} else if (activeGame.Matchup == MatchType.TournamentSimulation) {
					gameType = Zenmetor.Localization.Strings.GetString ("This was a Tournament Game!");
				}  else if (activeGame.Matchup == MatchType.LeagueSimulation) {
					gameType = Zenmetor.Localization.Strings.GetString ("This was a League Game!");
				} else if (activeGame.Matchup == MatchType.PrimeEventSimulation) {
					gameType = Zenmetor.Localization.Strings.GetString ("This was a Prime Event Game!");
				} else if (bUserWonTheGame) {
					if (upd.CurrentlyInPlayoffs && !upd.JustMadePlayoffs) {
						gameType = Zenmetor.Localization.Strings.GetString ("You are already in the Playoffs");
					} else if ((bCurrentPlayerIsVisitingTeam && AppManager.Instance.UserData.UserProgressionData.DivisionRank <= activeGame.HomeTeam.DivisionRank) ||
					    (!bCurrentPlayerIsVisitingTeam && AppManager.Instance.UserData.UserProgressionData.DivisionRank <= activeGame.VisitingTeam.DivisionRank)) {
						gameType = Zenmetor.Localization.Strings.GetString ("You Got a Division Win!");		
					} else {
						gameType = Zenmetor.Localization.Strings.GetString ("This Was Not a Division Game");
					}
				}
				else {
					gameType = string.Empty;
				}

                UserPrimeEventData pevData = null;
				// The status lines come from one chain checked in order: tournament, league, prime
				// event, then the progression flags JustLostPlayoffs, JustMadePlayoffs and
				// CurrentlyInPlayoffs, and finally the road to the playoffs.
				if (activeGame.Matchup == MatchType.TournamentSimulation) {
					if (bUserWonTheGame) {
						int idx = AppManager.Instance.UserData.BracketTournamentData.RoundIndex;
						// After a tournament win the round index picks the message: 4 is the
						// championship, 3 the finals, 2 the semi-finals, and any other value
						// moving on to round 2. A loss always shows elimination.
						if (idx == 4) {
							tourneyStatus = Zenmetor.Localization.Strings.GetString ("You have won the Tournament Championship!");
						}
						else if (idx == 3) {
							tourneyStatus = Zenmetor.Localization.Strings.GetString ("You are going to the Finals!");
						} 
						else if (idx == 2){
							tourneyStatus = Zenmetor.Localization.Strings.GetString ("You will now advance to the Semi-Finals!");
						}
						else {
							tourneyStatus = Zenmetor.Localization.Strings.GetString ("You will now move on to Round 2!");
						}
					} else {
						tourneyStatus = Zenmetor.Localization.Strings.GetString ("You have been eliminated from the Tournament");
					}

					// bUserProgressionUpdated is set from UserProgressionData.IsDirty in
					// STATE_UPDATE_PROGRESSION_DATA_FOR_USER and is consumed here. The win-count
					// line appears once and the flag is then cleared.
					if (bUserProgressionUpdated) {
						string rankwinText;
						// One win uses a fixed singular message; more than one formats the count,
						// such as 3, together with the division name.
						if (upd.DivisionWins > 1) {
							rankwinText = Zenmetor.Localization.Strings.GetString ("(You also now have {0} {1} Wins!)");
							wins = string.Format (rankwinText, upd.DivisionWins, Zenmetor.Localization.Strings.GetString (pd.Name));
						} else {
							rankwinText = Zenmetor.Localization.Strings.GetString ("(You also now have 1 {0} Win!)");
							wins = string.Format (rankwinText, Zenmetor.Localization.Strings.GetString (pd.Name));
						}
						bUserProgressionUpdated = false;
					} else {
						wins = string.Empty;
					}
				} else if (activeGame.Matchup == MatchType.LeagueSimulation) {
					tourneyStatus = string.Empty;
					if (bUserProgressionUpdated) {
						string rankwinText;
						if (upd.DivisionWins > 1) {
							rankwinText = Zenmetor.Localization.Strings.GetString("(You also now have {0} {1} Wins!)");
							wins = string.Format (rankwinText, upd.DivisionWins, Zenmetor.Localization.Strings.GetString(pd.Name));
						} else {
							rankwinText = Zenmetor.Localization.Strings.GetString("(You also now have 1 {0} Win!)");
							wins = string.Format (rankwinText, Zenmetor.Localization.Strings.GetString(pd.Name));
						}
						bUserProgressionUpdated = false;
					} else {
						wins = string.Empty;
					}
				} else if (activeGame.Matchup == MatchType.PrimeEventSimulation) {
                    // The prime event wording depends on whether the next active prime event is
                    // the one this match belonged to. If it is not, or none is active, the event
                    // is reported complete.
                    EventDefinition ec = AppManager.Instance.Configuration.EventsList.GetNextActiveEvent (EventConfig.EventType.PRIME);
                    bool bPrimeEventSameAsMatchJustPlayed = ec != null && ec.GetEventID () == activeGame.CompetitionID;

					if (bUserWonTheGame) {
                        tourneyStatus = String.Format (Zenmetor.Localization.Strings.GetString ("You now have {0} points!"),
                            AppManager.Instance.UserData.PrimeEventData.Score);

                        if (bPrimeEventSameAsMatchJustPlayed) {
						    // The bonus shown for the next win comes from the config for
						    // OverallWinStreakIndex plus 1, so an index of 2 passes 3.
						    wins = String.Format (Zenmetor.Localization.Strings.GetString ("Win again to earn {0} more!"), 
							    AppManager.Instance.Configuration.PrimeEventConfig.GetScoreForPrimeEventWinningStreakLen (AppManager.Instance.UserData.PrimeEventData.OverallWinStreakIndex + 1));
						} else {
							wins = Zenmetor.Localization.Strings.GetString("This Prime Event is now complete!");
						}
					} else if (AppManager.Instance.UserData.PrimeEventData.Score > 0) {
						tourneyStatus = String.Format (Zenmetor.Localization.Strings.GetString ("You still have {0} points!"),
						    AppManager.Instance.UserData.PrimeEventData.Score);

						if (bPrimeEventSameAsMatchJustPlayed) {
							wins = Zenmetor.Localization.Strings.GetString ("Start a Winning Streak and quickly up your score!");
						} else {
							wins = Zenmetor.Localization.Strings.GetString ("This Prime Event is now complete!");
						}
					} else {
						if (bPrimeEventSameAsMatchJustPlayed) {
							tourneyStatus = Zenmetor.Localization.Strings.GetString ("Get some wins to move up the ranks!");
						} else {
							tourneyStatus = Zenmetor.Localization.Strings.GetString ("This Prime Event is now complete!");
						}
						wins = string.Empty;
					}
				} else if (upd.JustLostPlayoffs) {
					tourneyStatus = Zenmetor.Localization.Strings.GetString("You Lost the Playoffs");
					// Wins still needed are WinsToReachPlayoffs minus DivisionWins, so 5 minus 2
					// formats 3 into the message. Values of 1 or less all use the singular text.
					int toQualify = pd.WinsToReachPlayoffs - upd.DivisionWins;
					if (toQualify > 1) {
						rankUpPromo = Zenmetor.Localization.Strings.GetString("Win {0} Division Games to qualify again!");
						wins = string.Format (rankUpPromo, toQualify);
					} else {
						wins = Zenmetor.Localization.Strings.GetString("Win 1 Division Game to qualify again!");
					}
				} else if (upd.JustMadePlayoffs) {
					rankUpPromo = Zenmetor.Localization.Strings.GetString("You Made the {0} Playoffs!");
					tourneyStatus = string.Format (rankUpPromo, Zenmetor.Localization.Strings.GetString (pd.Name));
					if (pd.WinsToCompletePlayoffs == 1) {
						wins = Zenmetor.Localization.Strings.GetString("It will be a One Game Playoff");
					} else {
						rankUpPromo = Zenmetor.Localization.Strings.GetString("It will be Best-{0}-of-{1} Games");
						// A series needing N wins is shown as best-N-of-(2N-1):
						// WinsToCompletePlayoffs of 3 gives Best-3-of-5, and 4 gives Best-4-of-7.
						wins = string.Format (rankUpPromo, pd.WinsToCompletePlayoffs, pd.WinsToCompletePlayoffs + (pd.WinsToCompletePlayoffs-1)); 
					}
				} else if (upd.CurrentlyInPlayoffs) {
					if (pd.WinsToCompletePlayoffs == 1) {
						tourneyStatus = Zenmetor.Localization.Strings.GetString ("It is a One Game Playoff");
						wins = string.Empty;
					} else {
						rankUpPromo = Zenmetor.Localization.Strings.GetString ("The Playoffs are Best-{0}-of-{1} Games");
						tourneyStatus = string.Format (rankUpPromo, pd.WinsToCompletePlayoffs, pd.WinsToCompletePlayoffs + (pd.WinsToCompletePlayoffs - 1));
						// The series line compares playoff wins and losses. Leading or trailing by
						// more than one game uses the count and shows None for a zero opponent,
						// while one game uses fixed text. A tie above one uses the count, a 1-1
						// tie uses fixed text, and 0-0 shows nothing. For example, 2 wins and 0
						// losses formats 2 and None into the lead message.
						if (upd.PlayoffWins > upd.PlayoffLosses) {
							if (upd.PlayoffWins > 1) {
								rankUpPromo = Zenmetor.Localization.Strings.GetString ("You Lead, {0} Games to {1}");
								if (upd.PlayoffLosses == 0) {
									wins = string.Format (rankUpPromo, upd.PlayoffWins, Zenmetor.Localization.Strings.GetString ("None"));
								} else {
									wins = string.Format (rankUpPromo, upd.PlayoffWins, upd.PlayoffLosses);
								}
							} else {
								wins = Zenmetor.Localization.Strings.GetString ("You Lead, 1 Game to None");
							}
						} else if (upd.PlayoffLosses > upd.PlayoffWins) {
							if (upd.PlayoffLosses > 1) {
								rankUpPromo = Zenmetor.Localization.Strings.GetString ("You're Down, {0} Games to {1}");
								if (upd.PlayoffWins == 0) {
									wins = string.Format (rankUpPromo, upd.PlayoffLosses, Zenmetor.Localization.Strings.GetString ("None"));
								} else {
									wins = string.Format (rankUpPromo, upd.PlayoffLosses, upd.PlayoffWins);
								}
							} else {
								wins = Zenmetor.Localization.Strings.GetString ("You're Down, 1 Game to None");
							}
						} else if (upd.PlayoffLosses > 1) {
							rankUpPromo = Zenmetor.Localization.Strings.GetString ("It's Tied, {0} Games Each");
							wins = string.Format (rankUpPromo, upd.PlayoffLosses);
						} else if (upd.PlayoffLosses == 1) {
							wins = Zenmetor.Localization.Strings.GetString ("It's Tied, 1 Game Each");
						} else {
							wins = string.Empty;
						}
					}
				} else {
					// Outside the playoffs the user sees the wins needed for the division playoffs
					// and their current division wins, with no win line when they have none.
					rankUpPromo = Zenmetor.Localization.Strings.GetString ("Win {0} Games to Reach the {1} Playoffs!");
					tourneyStatus = string.Format (rankUpPromo, pd.WinsToReachPlayoffs, Zenmetor.Localization.Strings.GetString (pd.Name));
					if (upd.DivisionWins > 1) {
						rankUpPromo = Zenmetor.Localization.Strings.GetString ("You have {0} {1} Wins!");
						wins = string.Format (rankUpPromo, upd.DivisionWins, Zenmetor.Localization.Strings.GetString(pd.Name));
					} else if (upd.DivisionWins == 1) {
						rankUpPromo = Zenmetor.Localization.Strings.GetString ("You have 1 {0} Win!");
						wins = string.Format (rankUpPromo, Zenmetor.Localization.Strings.GetString(pd.Name));
					} else {
						wins = string.Empty;
					}
				}	

                // Prime event data is passed to the prize popup only for prime event matches;
                // every other match passes null.
                if (activeGame.Matchup == MatchType.PrimeEventSimulation) {
                    pevData = AppManager.Instance.UserData.PrimeEventData;
				}

				HUDController.Instance.ShowPostGamePrizePopup(activeGame, pevData, prompt, toSpecificReward, string.Empty, reward, gameType,
					tourneyStatus, wins, DismissGamePrizeAndProgressionInfoPopup);
				break;
			} // end STATE_POST_GAME_PRIZE_AND_PROGRESSION_INFO_POPUP_CENTER
			
			//////////////////////////////////////////////////////////////////

			case STATE_SHOW_PROGRESSION_CHAMPIONSHIP_AND_REWARDS:
			{
				string prompt;
				string rankUpPromo;
				// Winning the highest division's playoffs shows the championship text with no new
				// division. Otherwise the promoted division is looked up from the user's
				// now-current DivisionRank.
				if (AppManager.Instance.UserData.UserProgressionData.JustWonPlayoffsForHighestDivChampionship) {
					prompt = Zenmetor.Localization.Strings.GetString ("You Won the Championship!");
					rankUpPromo = Zenmetor.Localization.Strings.GetString ("Now try to do it again!");
				} else {
					prompt = Zenmetor.Localization.Strings.GetString ("You Won the Playoffs!");
					rankUpPromo = Zenmetor.Localization.Strings.GetString ("You have been Promoted to: {0}");
					ProgressionDivision newPlayoff = AppManager.Instance.Configuration.ProgressionDivisions.getByRank(AppManager.Instance.UserData.UserProgressionData.DivisionRank);
					rankUpPromo = string.Format (rankUpPromo, Zenmetor.Localization.Strings.GetString (newPlayoff.Name));
				}
				string toSpecificReward = Zenmetor.Localization.Strings.GetString ("You Earned These Prizes:");

                // The single post-game reward is appended to the championship rewards list, so the
                // popup shows them all together.
                progressionRewards.Add(reward);
				HUDController.Instance.ShowPostLevelUpPrizePopup (prompt, rankUpPromo, toSpecificReward, progressionRewards, DismissPostLevelUpProgressionRewardsInfoPopup);
				break;
			} // end STATE_SHOW_PROGRESSION_LEVEL_UP_POPUP_CENTER
				
			//////////////////////////////////////////////////////////////////

			case STATE_SHOW_END_OF_GAME:
			{
				// Daily challenges are updated for this single game and cumulatively before the
				// end-of-game stats.
				UpdateSingleGameDailyChallenges ();
				UpdateCumulativeDailyChallenges (true);
				// End-of-game player stats are updated only when neither team is flagged
				// PostGameUpdate. STATE_UPDATE_PROGRESSION_DATA_FOR_USER sets both flags when it
				// saves a won club event or prime event game.
				if (!activeGame.VisitingTeam.PostGameUpdate && !activeGame.HomeTeam.PostGameUpdate) {
					activeGame.UpdateEndOfGamePlayerStatsForGivenGame ();
				}

				if (soundManager != null) {
					soundManager.PlayAnnouncerThatsTheGame (Vector3.zero);
				}

				// The user counts as the visiting team when the visiting UserID matches, otherwise
				// as the home team. A tie leaves bUserTeamWon false and plays the boo.
				bool bUserTeamWon = false;
				if (activeGame.VisitingTeam.UserID == AppManager.Instance.UserData.ID) {
					if (activeGame.Scoreboard.VisitingTeamScore > activeGame.Scoreboard.HomeTeamScore) {
						bUserTeamWon = true;
					}
				} else if (activeGame.Scoreboard.HomeTeamScore > activeGame.Scoreboard.VisitingTeamScore) {
					bUserTeamWon = true;
				}

				if (soundManager != null) {
					if (bUserTeamWon) {
						soundManager.PlayLongPostPlayStinger (Vector3.zero);
						soundManager.PlayAudioSource (AudioCrowdSmallCheer, 1.0f, 1.0f);
					} else {
						soundManager.PlayAudioSource (AudioCrowdBoo, 1.0f, 1.0f);
					}
					soundManager.SetBackgroundCrowdVolumeGradual (0.0f, false);			
				}

				HUDController.Instance.ShowEndOfGamePopup(bUserTeamWon, activeGame.VisitingTeam.Name, activeGame.Scoreboard.VisitingTeamScore,
					activeGame.Scoreboard.VisitingTeamHits, activeGame.Scoreboard.VisitingTeamErrors,
					activeGame.HomeTeam.Name, activeGame.Scoreboard.HomeTeamScore, 
					activeGame.Scoreboard.HomeTeamHits, activeGame.Scoreboard.HomeTeamErrors, DismissEndOfGamePopup);

				break;
			} // end STATE_SHOW_POSTGAME_INTERSTITIAL_POPUP_CENTER

			case STATE_UPDATE_PROGRESSION_DATA_FOR_USER:
			{
                // A finished game that belongs to the active club event stamps the event ID into
                // the club event data and adds one to TotalGamesPlayed.
                UserClubEventData cedNew = AppManager.Instance.UserData.ActiveClubEventData;
                EventDefinition ec = AppManager.Instance.Configuration.EventsList.GetActiveEvent();
                if(cedNew.ActiveGameIsForClubEvent(activeGame, ec)) {
                    cedNew.UpdateEventID(ec.GetEventID());
                    cedNew.TotalGamesPlayed += 1;
                }

                // The save test reads the same ActiveClubEventData and active event again after
                // that update. The game is saved, with both PostGameUpdate flags set, only when it
                // was a club event game or a prime event match and the current user won.
                UserClubEventData cedOld = AppManager.Instance.UserData.ActiveClubEventData;
                EventDefinition ec2 = AppManager.Instance.Configuration.EventsList.GetActiveEvent();
                bool bNeedsSave = false;
                bNeedsSave = bNeedsSave || cedOld.ActiveGameIsForClubEvent(activeGame, ec2);
                bNeedsSave = bNeedsSave || activeGame.Matchup == MatchType.PrimeEventSimulation;
                bNeedsSave = bNeedsSave && activeGame.DidCurrentUserWon();
                if (bNeedsSave) {
                    activeGame.HomeTeam.PostGameUpdate = true;
                    activeGame.VisitingTeam.PostGameUpdate = true;
                    GameActions.GameActions.SaveGame(activeGame, null);
                }

                // Update everything (Standings, Match History, Levels, Point Totals, etc.);
                switch (activeGame.Matchup) {
				// Each match type updates its own competition data, then progression. Tournament
				// and league save through their own server calls and record whether progression
				// changed for the status popup.
				case MatchType.TournamentSimulation:
					GameManager.UpdateBracketTournamentInfoForLocalUser(activeGame);
					GameManager.UpdateProgressionInfoForLocalUser(activeGame);
					bUserProgressionUpdated = AppManager.Instance.UserData.UserProgressionData.IsDirty ();
					SaveUserBracketPlayoffToServer ();
					break;

				case MatchType.LeagueSimulation:
					GameManager.UpdateLeagueInfoAfterHomeGameCompletedByLocalUser(activeGame, false);
					GameManager.UpdateProgressionInfoForLocalUser(activeGame);
					bUserProgressionUpdated = AppManager.Instance.UserData.UserProgressionData.IsDirty ();
					SaveLeagueInfoForLeagueAndLocalUserToServer( activeGame.CompetitionID );  
					break;

				// Prime events refresh leaderboard data after a win and only the leaderboard rank
				// after a loss; bUserProgressionUpdated is not set on this path.
				case MatchType.PrimeEventSimulation:
					GameManager.UpdatePrimeEventInfoAfterGameCompleted(activeGame, false);
					GameManager.UpdateProgressionInfoForLocalUser(activeGame);
					if (activeGame.DidCurrentUserWon()) {
						UpdateUserPrimeEventLeaderboardData ();
					} else {
						UpdateUserLeaderboardRank ();
					}
					break;

				// Other match types update bonus game info for the two simulation types, then
				// progression. Managed user data is saved with UserProgressionSaveComplete as the
				// callback, and a playoff promotion is also reported to analytics.
				default:
					if (activeGame.Matchup == MatchType.Simulation || activeGame.Matchup == MatchType.ShortSimulation) {
						GameManager.UpdateBonusGameInfoAfterGameCompleted (activeGame);
					}
					GameManager.UpdateProgressionInfoForLocalUser(activeGame);
					AppManager.Instance.UserData.SaveManagedUserData (null, UserProgressionSaveComplete);
					if (AppManager.Instance.UserData.UserProgressionData.JustWonPlayoffsAndGotPromoted) {
						GameAnalytics.ReportProgressionLevelUp ();
					}
					break;
				}
				break;
			} // end STATE_SHOW_PRIME_EVENT_END_INTERSTITIAL_POPUP_CENTER

			//////////////////////////////////////////////////////////////////

			case DETERMINE_AND_SAVE_PROGRESSION_CHAMPIONSHIP_REWARDS: 
			{
				// progressionRewards is replaced with the championship rewards; each one is
				// reported to analytics and then all are saved.
				// STATE_SHOW_PROGRESSION_CHAMPIONSHIP_AND_REWARDS later adds the game reward to
				// this same list.
				progressionRewards = AppManager.Instance.RewardsManager.GetRewardsForProgressionChampionshipWin();

                for(int i = 0; i < progressionRewards.Count; ++i) {
                    GameAnalytics.ReportRewardEarned(progressionRewards[i], "DIVISION LEVEL-UP");
                }

				UpdateAndSaveUserDataProgressionLevelUpRewardsToServer();
				break;
			} // end STATE_SET_REWARD_LEVELUP
				
			//////////////////////////////////////////////////////////////////

			case STATE_UPDATE_STATS_FOR_USER_TEAM_AND_PLAYERS:
			{
				GameManager.UpdateAllUserTeamAndPlayerStatsForLocalUser (activeGame);

				// Four stat groups are always saved. UserAchievementData is added only when
				// UpdateUserAchievementsAsAppropriate returns true, and UserStatsSaveComplete runs
				// after the save.
				List<string> attributeNames = new List<string> ();
				attributeNames.Add ("UserStatData");
				attributeNames.Add ("AgainstTeamStats");
				attributeNames.Add ("ForTeamStats");
				attributeNames.Add ("PlayerStats");
				if (UpdateUserAchievementsAsAppropriate (true)) {
					attributeNames.Add ("UserAchievementData");
				}
				GameActions.StoreActions.SaveAttributes (attributeNames, UserStatsSaveComplete);

				break;
			} // end STATE_SHOW_STATS_UPDATE_AFTER_REVIEWING_GAME_AND_SET_HITS_AND_RUNS_LEADERBOARD_UPDATE_INDICATOR
				
			//////////////////////////////////////////////////////////////////

			case STATE_UPDATE_USER_REWARDS:
			{
				// Winning is decided from the final score on the user's side; a tie counts as a
				// loss.
				bool bUserWonTheGame;
				if (AppManager.Instance.UserData.ID == activeGame.VisitingTeam.UserID) {
					if (activeGame.Scoreboard.VisitingTeamScore > activeGame.Scoreboard.HomeTeamScore) {
						bUserWonTheGame = true;
					} else {
						bUserWonTheGame = false;
					}
				} else {
					if (activeGame.Scoreboard.HomeTeamScore > activeGame.Scoreboard.VisitingTeamScore) {
						bUserWonTheGame = true;
					} else {
						bUserWonTheGame = false;
					}
				}

				// League rewards first try the league config's win and loss payoff mappings. They
				// fall back to the general end-of-game reward when reward is still null at that
				// point, including when the league data or config is missing.
				if (activeGame.Matchup == MatchType.LeagueSimulation) {
                    LeagueData leagueData = AppManager.Instance.UserData.LeagueList.Get(activeGame.CompetitionID);
                    LeagueConfig lc;
					if (leagueData != null) {
                        lc = AppManager.Instance.Configuration.LeagueConfigs.GetByID (leagueData.LeagueTypeId);

						if (lc != null) {
							reward = AppManager.Instance.RewardsManager.GetRewardForEndOfLeagueTourneyOrPrimeEventGame (bUserWonTheGame,
								lc.EndOfGameRewardPayoffMappingWin,
								lc.EndOfGameRewardPayoffMappingLoss);
						} 
					} 

					if (reward == null) {
						reward = AppManager.Instance.RewardsManager.GetRewardForEndOfGame (bUserWonTheGame, activeGame.Matchup, activeGame.VisitingTeam.DivisionRank, activeGame.HomeTeam.DivisionRank, null);
					}
				} else if (activeGame.Matchup == MatchType.PrimeEventSimulation) {
                    EventDefinition ed = AppManager.Instance.Configuration.EventsList.GetEventByID (activeGame.CompetitionID);
					// The prime event branch chains null checks: a missing event definition or
					// event config leaves reward null, and the ?? then falls back to the general
					// end-of-game reward.
					EventConfig ec = ed == null ? null : AppManager.Instance.Configuration.EventConfigs.GetEventConfigByID (ed.EventConfigID);
					reward = ec == null ? null : AppManager.Instance.RewardsManager.GetRewardForEndOfLeagueTourneyOrPrimeEventGame (bUserWonTheGame,
						ec.EndOfGameRewardPayoffMappingWin, ec.EndOfGameRewardPayoffMappingLoss);
					reward = reward ?? AppManager.Instance.RewardsManager.GetRewardForEndOfGame (bUserWonTheGame, activeGame.Matchup, activeGame.VisitingTeam.DivisionRank, activeGame.HomeTeam.DivisionRank, null);
				} else if (activeGame.Matchup == MatchType.TournamentSimulation) {
					BracketTournamentData btd = AppManager.Instance.UserData.BracketTournamentData;
					if (btd != null) {
						BracketTournament bt = AppManager.Instance.Configuration.BracketTournaments.GetByID (btd.BracketTournamentId);
						if (bt != null) {
							int winMapping, lossMapping;
							// The round index picks the win and loss mappings. Indexes 1 to 4 each
							// have their own pair, and any other index uses the first-round pair.
							switch (btd.RoundIndex) {
								case 1: winMapping = bt.EndOfGameRewardPayoffMappingFirstRoundWin; lossMapping = bt.EndOfGameRewardPayoffMappingSecondRoundLoss; break;
								case 2: winMapping = bt.EndOfGameRewardPayoffMappingSecondRoundWin; lossMapping = bt.EndOfGameRewardPayoffMappingSemiFinalLoss; break;
								case 3: winMapping = bt.EndOfGameRewardPayoffMappingSemiFinalWin; lossMapping = bt.EndOfGameRewardPayoffMappingFinalsLoss; break;
								case 4: winMapping = bt.EndOfGameRewardPayoffMappingFinalsWin; lossMapping = bt.EndOfGameRewardPayoffMappingFinalsLoss; break;
								default: winMapping = bt.EndOfGameRewardPayoffMappingFirstRoundWin; lossMapping = bt.EndOfGameRewardPayoffMappingFirstRoundLoss; break;
							}
							reward = AppManager.Instance.RewardsManager.GetRewardForEndOfLeagueTourneyOrPrimeEventGame (bUserWonTheGame, winMapping, lossMapping);
						} 
					} 

					if (reward == null) {
						reward = AppManager.Instance.RewardsManager.GetRewardForEndOfGame (bUserWonTheGame, activeGame.Matchup, activeGame.VisitingTeam.DivisionRank, activeGame.HomeTeam.DivisionRank, null);
					}
				} else {
					// Only this branch passes ResignedBy; the competition branches pass null.
					reward = AppManager.Instance.RewardsManager.GetRewardForEndOfGame (bUserWonTheGame, activeGame.Matchup, activeGame.VisitingTeam.DivisionRank, activeGame.HomeTeam.DivisionRank, activeGame.ResignedBy);
				}

				// The reward is reported to analytics after all branches and then saved through
				// UpdateAndSaveUserDataForRewardTypeToServer.
				GameAnalytics.ReportRewardEarned (reward, "POST-GAME");  	

				UpdateAndSaveUserDataForRewardTypeToServer ();
				break;
			} // end STATE_SHOW_PRIZE_EARNED_AND_SET_REWARD_INTERNAL
				
			//////////////////////////////////////////////////////////////////

			case STATE_SHOW_UPDATED_SCORE:
			{
				string inningOrdinal = StringUtils.Ordinalize(activeGame.Scoreboard.Inning);

				string outcome;
				string scoreText;
				// With unequal scores, the leader's name and the high-low score are shown: home 5
				// and visitors 3 give the home team name and 5 - 3. On a tie both numbers are
				// equal, so the visiting score fills both places.
				if (activeGame.Scoreboard.VisitingTeamScore != activeGame.Scoreboard.HomeTeamScore) {
					scoreText = Zenmetor.Localization.Strings.GetString("{0} now leads:");
					string teamName;
					int highScore, lowScore;
					if (activeGame.Scoreboard.VisitingTeamScore > activeGame.Scoreboard.HomeTeamScore) {
						teamName = activeGame.VisitingTeam.Name;
						highScore = activeGame.Scoreboard.VisitingTeamScore;
						lowScore = activeGame.Scoreboard.HomeTeamScore;
					} else {
						teamName = activeGame.HomeTeam.Name;
						highScore = activeGame.Scoreboard.HomeTeamScore;
						lowScore = activeGame.Scoreboard.VisitingTeamScore;
					}
					outcome = string.Format(scoreText, teamName);
					scoreText = Zenmetor.Localization.Strings.GetString("{0} - {1}");
					scoreText = string.Format(scoreText, highScore, lowScore);
				} else {
					outcome = Zenmetor.Localization.Strings.GetString("It's all tied up!");
					scoreText = Zenmetor.Localization.Strings.GetString("{0} - {1}");
					scoreText = string.Format(scoreText, activeGame.Scoreboard.VisitingTeamScore, activeGame.Scoreboard.VisitingTeamScore);
				}
				
				// As at the end of an inning, {0} receives the InningHalf enum value and {1} the
				// ordinal inning.
				string halfName = Zenmetor.Localization.Strings.GetString("{0} of {1}");
				string inningString = string.Format(halfName, activeGame.Scoreboard.InningHalf, inningOrdinal);

				HUDController.Instance.ShowUpdatedScorePopup(outcome, scoreText, inningString, DismissUpdatedScorePopup);
				break;
			} // end STATE_SHOW_UPDATED_SCORE_POPUP_CENTER

			//////////////////////////////////////////////////////////////////

			case STATE_PRE_AT_BAT:
			{
				// The expected at-bat style is computed before the batter panel shows.
				// STATE_POST_PITCH later checks atBatExpectedStyle for walk at-bats.
				baseballSim.ComputeAndSetAtBatExpectedStyle (fieldingManager.Pitcher.Data, fieldingManager.Batter.Data, AppManager.Instance.UserData.UserStatData.InningsPlayed);
				HUDController.Instance.ShowBatterInfoLowerLeft (fieldingManager.Batter.Data);
				break;
			} // end STATE_SHOW_RUNNERS_FIELDING_INFO_POPUP
				
			//////////////////////////////////////////////////////////////////

			case STATE_POST_PITCH:
			{
				// Show the speed of the pitch.
				HUDController.Instance.playerInfo.ShowSpeedInfo ( fSpeedCurrentPitch );

				// catcher should catch the ball
				if (baseballSim.hitResult != BaseballSim.EHitResult.WildPitch && 
				    baseballSim.hitResult != BaseballSim.EHitResult.PassedBall)
				{                        
					// The catcher only catches pitches that are not wild pitches or passed balls;
					// those are left to get past.
					fieldingManager.HaveCatcherCatchPitch();
				}

				float fVolume = soundManager.CrowdCurrentVolume();

				EHorizontalTarget hTarget = fieldingManager.Pitcher.currentHorizontalTarget;
				EVerticalTarget vTarget = fieldingManager.Pitcher.currentVerticalTarget;
				// runnersOnBase counts occupied bases. Two or more sets bMaxedTheFans, which makes
				// several crowd reactions below fire regardless of the current volume.
				int runnersOnBase = 0;
				if (activeGame.ManOnBase (1)) {
					++runnersOnBase;
				}
				if (activeGame.ManOnBase (2)) {
					++runnersOnBase;
				}
				if (activeGame.ManOnBase (3)) {
					++runnersOnBase;
				}

				bool bMaxedTheFans = (runnersOnBase > 1);

				// A strike is added to the count first, so Strikes holds the new value: 1 and 2
				// show messages, and any other value is a strikeout. Messages and the crowd block
				// are skipped during steals, wild pitches and passed balls, but the count still
				// changes.
				if (WasPitchAStrike ()) {
					activeGame.Scoreboard.Strikes++;
					soundManager.PlayUmpStrikeAfterBriefDelay (activeGame.Scoreboard.Strikes, Vector3.zero);

					// Don't show in case of steal, so the user doesn't lose track of the strikes.
					if (!IsStealing && baseballSim.hitResult != BaseballSim.EHitResult.WildPitch && baseballSim.hitResult != BaseballSim.EHitResult.PassedBall) {
						if (activeGame.Scoreboard.Strikes == 1) {
							if (WasItAFoulTip ()) {
								HUDController.Instance.ShowText (Zenmetor.Localization.Strings.GetString ("Foul Tip!\nStrike 1!"), OnPostPitchTextDone);
							} else {
								string strikeMsg = Zenmetor.Localization.Strings.GetString("Strike!");
								// Timing hints are appended only for beginners below the innings
								// threshold or in tutorials. Swinging too early takes priority
								// over too late, which takes priority over swinging at a bad
								// pitch.
								if (AppManager.Instance.UserData.UserStatData.InningsPlayed < BEGINNING_PLAYER_SHOW_HINTS_INNINGS_THRESHOLD || activeGame.IsTutorial) {
									if (bSwungTooEarly) {
										strikeMsg = strikeMsg + "\n" + Zenmetor.Localization.Strings.GetString ("Swung Too Early");
									} else if (bSwungTooLate) {
										strikeMsg = strikeMsg + "\n" + Zenmetor.Localization.Strings.GetString ("Swung Too Late");
									} else if (bSwungAtBadPitch) {
										strikeMsg = strikeMsg + "\n" + Zenmetor.Localization.Strings.GetString ("Wait For a Good Pitch");
									}							
								}
								HUDController.Instance.ShowText (Zenmetor.Localization.Strings.GetString (strikeMsg), OnPostPitchTextDone);
							}
						} else if (activeGame.Scoreboard.Strikes == 2) {
							// A bunter at two strikes switches straight to the taking-off-bunt
							// state through a nested SetState, with no text. The crowd block below
							// still runs afterwards with the same count.
							if (IsBunting) {
								SetState (STATE_SHOW_TAKING_OFF_BUNT_CONFIRMATION);
							} else if (activeGame.Scoreboard.Balls == 3) {
								HUDController.Instance.ShowText (Zenmetor.Localization.Strings.GetString ("Strike!\nFull Count!"), OnPostPitchTextDone);
							} else if (WasItAFoulTip ()) {
								HUDController.Instance.ShowText (Zenmetor.Localization.Strings.GetString ("Foul Tip!\nStrike 2!"), OnPostPitchTextDone);								
							} else {
								string strikeMsg = Zenmetor.Localization.Strings.GetString ("Strike 2!");
								if (AppManager.Instance.UserData.UserStatData.InningsPlayed < BEGINNING_PLAYER_SHOW_HINTS_INNINGS_THRESHOLD || activeGame.IsTutorial) {
									if (bSwungTooEarly) {
										strikeMsg = strikeMsg + "\n" + Zenmetor.Localization.Strings.GetString ("Swung Too Early");
									} else if (bSwungTooLate) {
										strikeMsg = strikeMsg + "\n" + Zenmetor.Localization.Strings.GetString ("Swung Too Late");
									} else if (bSwungAtBadPitch) {
										strikeMsg = strikeMsg + "\n" + Zenmetor.Localization.Strings.GetString ("Wait For a Good Pitch");
									}							
								}
								HUDController.Instance.ShowText (Zenmetor.Localization.Strings.GetString (strikeMsg), OnPostPitchTextDone);
							}
						} else {
							// On the third strike the result is forced to a strikeout and stored,
							// and the crowd groans at twice the current volume. A third strike
							// without a swing and miss, away from the middle-center target, also
							// draws boos.
							baseballSim.ForceHitResultToStrikeout ();
							StoreGameHitResult ();
							soundManager.PlayAudioSource (AudioCrowdGroan, 0.2f, fVolume * 2.0f);
							if (!DidBatterSwingAndMiss ()) {
								if (vTarget != EVerticalTarget.Medium || hTarget != EHorizontalTarget.Center) {
									soundManager.PlayAudioSource (AudioCrowdBoo, 0.3f, fVolume);
								}
							}
							fieldingManager.MakePitcherHappy ();
							fieldingManager.StartBaserunnersAfterStrikeout ();
						}

						// After strike one the crowd groans at half volume when it is already
						// above 0.4, when two or more runners are on, or when a strike without a
						// swing and miss comes with more than one ball. Otherwise a swinging miss
						// groans only on a high, off-center pitch with more than one ball. A
						// strike without a swing and miss off the middle-center target boos above
						// 0.25 volume and sounds surprised below it.
						if (activeGame.Scoreboard.Strikes == 1) {
							if (fVolume > 0.4f || bMaxedTheFans || (activeGame.Scoreboard.Balls > 1 && !DidBatterSwingAndMiss ())) {
								soundManager.PlayAudioSource (AudioCrowdGroan, 0.2f, fVolume * 0.5f);
                            } else if (DidBatterSwingAndMiss ()) {
                                if (activeGame.Scoreboard.Balls > 1 && vTarget == EVerticalTarget.High && hTarget != EHorizontalTarget.Center) {
                                    soundManager.PlayAudioSource (AudioCrowdGroan, 0.2f, fVolume * 0.75f);
                                }
							} else if (!DidBatterSwingAndMiss ()) {
								if (vTarget != EVerticalTarget.Medium || hTarget != EHorizontalTarget.Center) {
									if (fVolume  > 0.25f) {
										soundManager.PlayAudioSource (AudioCrowdBoo, 0.5f, fVolume);
									} else {
										soundManager.PlayAudioSource (AudioCrowdSurprise, 0.5f, fVolume);
									}
								}
							}
						}
						else if (activeGame.Scoreboard.Strikes == 2) {
							// At strike two, a strike without a swing and miss off middle-center
							// picks surprise-booing 40% of the time and booing otherwise. A
							// middle-center one on an 0-2 count groans. Loud crowds, two or more
							// runners, or a 20% roll also set groaning, but the flags play in
							// priority order, so only one sound plays.
							bool bPlayBooing = false;
							bool bPlaySurpriseBooing = false;
							bool bPlayGroaning = false;

							if (!DidBatterSwingAndMiss ()) {
								if (vTarget != EVerticalTarget.Medium || hTarget != EHorizontalTarget.Center) {
									float happyOrSad = UnityEngine.Random.Range (0.0f, 1.0f);
									if (happyOrSad < 0.4f) {
										bPlaySurpriseBooing = true;
									} else {
										bPlayBooing = true;
									}
								} else if (activeGame.Scoreboard.Balls == 0) {
									bPlayGroaning = true;
								}
							}

							if (fVolume > 0.5f || bMaxedTheFans) {
								bPlayGroaning = true;
							} else if (UnityEngine.Random.Range(0.0f, 1.0f) < 0.2f) {
								bPlayGroaning = true;
							}

							// Each flag has its own volume. The surprise-booing flag plays the boo
							// clip at 1.25 times the volume. The booing flag plays the surprise
							// clip at volume plus 0.2, raised to 0.55 when that is under 0.35.
							// Groaning plays at half volume with a 0.25 floor. A volume of 0.1
							// gives 0.55 for the booing flag and 0.25 for groaning.
							if (bPlaySurpriseBooing) {
								float volume = fVolume * 1.25f;
								soundManager.PlayAudioSource (AudioCrowdBoo, 0.5f, volume);
							} else if (bPlayBooing) {
								float volume = fVolume + 0.2f;
								if (volume < 0.35f) {
									volume = 0.55f;
								}
								soundManager.PlayAudioSource (AudioCrowdSurprise, 0.5f, volume);
							} else if (bPlayGroaning) {
								float volume = fVolume * 0.5f;
								if (volume < 0.25f) {	
									volume = 0.25f;
								}
								soundManager.PlayAudioSource (AudioCrowdGroan, 0.2f, volume);
							}
						}
					}

					// This runs on every strike, including during steals. With three balls, fewer
					// than three strikes and an at-bat expected to end in a walk, BaseballSim may
					// change it to an almost-walk.
					if (activeGame.Scoreboard.Balls == 3 && baseballSim.atBatExpectedStyle == BaseballSim.ETypicalAtBatEnding.Walk && activeGame.Scoreboard.Strikes < 3) {
						baseballSim.ConsiderChangingAtBatTypeWalkToAlmostWalkToKeepUserHonest ();
					}
				} else { // ball rather than a strike
					// A ball is added to the count first: 1 to 3 show messages, and the fourth
					// forces a walk. As with strikes, messages and crowd reactions are skipped
					// during steals, wild pitches and passed balls.
					activeGame.Scoreboard.Balls++;
	
					soundManager.PlayUmpBallAfterBriefDelay (activeGame.Scoreboard.Balls, Vector3.zero);
	
					if (!IsStealing && baseballSim.hitResult != BaseballSim.EHitResult.WildPitch && baseballSim.hitResult != BaseballSim.EHitResult.PassedBall) {
						if (activeGame.Scoreboard.Balls == 1) {
							string ballMsg = Zenmetor.Localization.Strings.GetString("Ball");

							// Beginners and tutorial players get a line saying where the pitch
							// missed, built by GetWherePitchMissedString.
							if (AppManager.Instance.UserData.UserStatData.InningsPlayed < BEGINNING_PLAYER_SHOW_HINTS_INNINGS_THRESHOLD || activeGame.IsTutorial) {
								ballMsg = ballMsg + "\n" + GetWherePitchMissedString ();
							}
							HUDController.Instance.ShowText (ballMsg, OnPostPitchTextDone);
						} else if (activeGame.Scoreboard.Balls == 2) {
							string ballMsg = Zenmetor.Localization.Strings.GetString("Ball 2");

							if (AppManager.Instance.UserData.UserStatData.InningsPlayed < BEGINNING_PLAYER_SHOW_HINTS_INNINGS_THRESHOLD || activeGame.IsTutorial) {
								ballMsg = ballMsg + "\n" + GetWherePitchMissedString ();
							}
							HUDController.Instance.ShowText (ballMsg, OnPostPitchTextDone);
						} else if (activeGame.Scoreboard.Balls == 3) {
							// 3-0 and full counts get fixed messages; a 3-1 count uses the plain
							// Ball 3 text with the beginner hint.
							if (activeGame.Scoreboard.Strikes == 0) {
								HUDController.Instance.ShowText (Zenmetor.Localization.Strings.GetString ("Ball!\n3-0 Count!"), OnPostPitchTextDone);
							} else if (activeGame.Scoreboard.Strikes == 2) {
								HUDController.Instance.ShowText (Zenmetor.Localization.Strings.GetString ("Ball 3!\nFull Count!"), OnPostPitchTextDone);
							} else {
								string ballMsg = "Ball 3";

								if (AppManager.Instance.UserData.UserStatData.InningsPlayed < BEGINNING_PLAYER_SHOW_HINTS_INNINGS_THRESHOLD || activeGame.IsTutorial) {
									ballMsg = ballMsg + "\n" + GetWherePitchMissedString ();
								}
								HUDController.Instance.ShowText (ballMsg, OnPostPitchTextDone);
							}

						} else {
							// Ball four forces the walk result and stores it before the crowd
							// sounds. Runners start with false and 0.6 passed to
							// StartBaserunnersAfterWalk.
							baseballSim.ForceHitResultToWalk();
							StoreGameHitResult();

							// An intentional walk gets boos at twice the volume plus a smaller
							// cheer, and the pitcher's reaction is left alone. A normal walk
							// cheers louder and makes the pitcher unhappy.
							if (isIntentionalWalk) {
								soundManager.PlayAudioSource(AudioCrowdBoo, 0.2f, fVolume * 2.0f);
								soundManager.PlayAudioSource(AudioCrowdMediumCheer, 0.2f, fVolume * 0.75f);
							} else {
								soundManager.PlayAudioSource(AudioCrowdMediumCheer, 0.2f, fVolume * 1.2f);
								fieldingManager.MakePitcherUnhappy();
							}

							fieldingManager.StartBaserunnersAfterWalk(false, 0.6f);
						}

						// Crowd reactions here cover balls one to three only; ball four was
						// handled above.
						if (activeGame.Scoreboard.Balls < 4) {
							// Intentional walks get booing from the crowd.
							if (isIntentionalWalk) {
								// Intentional-walk boos grow with the count. The random upper
								// bound is 0.45 per ball, so ball 2 picks up to 0.9, with a floor
								// of 35% of the current crowd volume.
								float newVolume = UnityEngine.Random.Range(0.0f, 0.45f * activeGame.Scoreboard.Balls);
								if (newVolume < soundManager.CrowdCurrentVolume() * 0.35f) {
									newVolume = soundManager.CrowdCurrentVolume() * 0.35f;
								}

								soundManager.PlayAudioSource(AudioCrowdBoo, 0.2f, newVolume);
							} else {
								bool bCheer = false;
								bool bSurpriseCheer = false;
								float cheerVolume;
								// On two strikes with fewer than three balls, a ball whose
								// vertical target is neither Low nor High plays a surprised
								// reaction at 1.5 times the current crowd volume and skips the
								// cheer logic.
								if (activeGame.Scoreboard.Strikes == 2 && activeGame.Scoreboard.Balls < 3) {
									if (vTarget == EVerticalTarget.Medium ||
										(vTarget != EVerticalTarget.Low && vTarget != EVerticalTarget.High)) {
											bSurpriseCheer = true;
											cheerVolume = soundManager.CrowdCurrentVolume() * 1.5f;
											soundManager.PlayAudioSource (AudioCrowdSurprise, 0.2f, cheerVolume);
									}
								} 
								// Ball one cheers only with a crowd above 0.75 or two or more
								// runners on. Ball two cheers when the crowd is loud, the count
								// has no strikes or two or more runners are on; failing that, with
								// volume above 0.25 and one strike; failing that, on a 33% roll.
								// Ball three always cheers.
								if (!bSurpriseCheer) {	
									cheerVolume = fVolume * 0.5f;
                                    if (activeGame.Scoreboard.Balls == 1) {
                                        if (fVolume > 0.75f || bMaxedTheFans) {
                                            bCheer = true;
                                            cheerVolume = fVolume * 0.5f;
                                        }
                                    } else if (activeGame.Scoreboard.Balls == 2) {
                                        if (fVolume > 0.75f || activeGame.Scoreboard.Strikes == 0 || bMaxedTheFans) {
                                            bCheer = true;
                                            cheerVolume = fVolume * 0.75f;
                                        } else if (fVolume > 0.25f && activeGame.Scoreboard.Strikes == 1) {
                                            bCheer = true;
                                            cheerVolume = fVolume * 0.5f;
                                        } else if (UnityEngine.Random.Range (0.0f, 1.0f) < 0.33f) {
                                            bCheer = true;
                                            cheerVolume = fVolume * 0.3f;
                                        }
                                    } else {
                                        bCheer = true;
                                        // Ball three cheers at 1.5 times the volume on 3-0 and
                                        // 3-2, and at 0.8 times on 3-1. With a volume of 0.5 that
                                        // gives 0.75 or 0.4.
                                        if (activeGame.Scoreboard.Strikes == 0 || activeGame.Scoreboard.Strikes == 2) {
                                            cheerVolume = fVolume * 1.5f;
                                        } else {
                                            cheerVolume = fVolume * 0.8f;
                                        }
                                    }
									if (bCheer) {
										soundManager.PlayAudioSource (AudioCrowdSmallCheer, 0.2f, cheerVolume);
									}
								}
							}
						}
					}
				}
				break;
			} // end STATE_SHOW_SPEED_OF_PITCH
				
			//////////////////////////////////////////////////////////////////

			case STATE_HIT_IN_THE_AIR:
			{
				// The time since contact is measured before the hit is launched and written back
				// to the ball afterwards, so the launched ball's clock is set to that elapsed
				// time.
				float timeSinceHit = fieldingManager.Ball.CurrentTime () - hitBallTime;

				// BaseballSim turns the stored hit result and contact values into ball physics,
				// launches the ball, and returns the spin to apply.
				baseballSim.DetermineHitBallPhysicsFromHitResultThenLaunchBall (hitPosition, hitDirection, hitAngle, out targetRotationAxis, out targetRotationSpeed);
				fieldingManager.Ball.SetCurrentTime (timeSinceHit);
				fieldingManager.Ball.SetRotation (targetRotationAxis, targetRotationSpeed);

				// A wide foul that no one will catch only plays the batter and pitcher miss
				// reactions. Fielders, runners and the follow camera are started only for balls in
				// play and catchable fouls.
				if (!IsHitAWideFoulThatWontBeCaught ()) {		
					fieldingManager.Batter.OnHit ();
					fieldingManager.Pitcher.OnHit ();
					fieldingManager.StartFieldersAfterBallHit ();
					fieldingManager.StartBaserunnersAfterBallHit ();
					
					// The rotating follow camera is used when BaseballSim allows it and the
					// camera-relative angle is near a field corner. Both cameras get the wall
					// position and height at the final hit angle.
					if (baseballSim.bAllowCameraToRotate && IsCameraRelativeHitAngleNearCornersOfField ()) {
						cameraManager.FollowBallWithCameraRotating (fieldingManager.Ball, fieldingManager.GetWallPosAndHeight (baseballSim.fFinalHitAngleUsed),
							baseballSim.fCameraRelativeHitAngle, baseballSim.bAllowCameraToPullBackFartherThanNormalOnWideRotate);
					} else {
						cameraManager.FollowBall (fieldingManager.Ball, fieldingManager.GetWallPosAndHeight (baseballSim.fFinalHitAngleUsed));
					}
				}
				else {
					fieldingManager.Batter.OnMiss ();
					fieldingManager.Pitcher.OnMiss ();
				}

				// bBallFieldedOrCaught is cleared for every hit, wide fouls included.
				bBallFieldedOrCaught = false;

				soundManager.PlayHitBall(fieldingManager.Ball.CurrentPosition(), baseballSim.WasMostRecentContactHitWell(), baseballSim.WasMostRecentContactHitPoorly());

				bool bNeedToRampUpCrowd;
				// The crowd target is the pre-play volume plus this hit's change. The out flag
				// tells the sound manager whether to ramp up.
				float volume = ComputePrePlayCrowdVolume() + ComputeHitBallBackgroundCrowdVolumeChange (out bNeedToRampUpCrowd);

				soundManager.SetBackgroundCrowdVolumeGradual (volume, bNeedToRampUpCrowd);

				// Popouts and bunt popouts that land close to the plate draw a groan at 2.25 times
				// the current crowd volume.
				if ( baseballSim.hitResult == BaseballSim.EHitResult.Popout || baseballSim.hitResult == BaseballSim.EHitResult.BuntPopout ) {
					Vector3 landingSpot = fieldingManager.Ball.CurrentLandingPoint(0.0f);
					
					// Within 125 units of the plate.
					if( landingSpot.sqrMagnitude < 15625.0f ) {
						soundManager.PlayAudioSource( AudioCrowdGroan, 0.15f, soundManager.CrowdCurrentVolume() * 2.25f );
					}
				}

				break;
			} // end STATE_SHOW_BALL_PLUNKED

			//////////////////////////////////////////////////////////////////
				
			case STATE_HIT_FIELDED_IN_OUTFIELD:
			{
				// The outfielder throws in immediately when the play is not over, on a
				// SingleRunnersOneBase, or on a plain Single with the bases empty. Within that, a
				// SingleRunnersTwoBases with a runner on first is held back.
				if( baseballSim.IsPlayOverHitFieldedInOutfield() == false || baseballSim.hitResult == BaseballSim.EHitResult.SingleRunnersOneBase ||
				   ( baseballSim.hitResult == BaseballSim.EHitResult.Single && !activeGame.ManOnBase(1) && !activeGame.ManOnBase (2) && !activeGame.ManOnBase (3) )) {
					if ( baseballSim.hitResult != BaseballSim.EHitResult.SingleRunnersTwoBases || !activeGame.ManOnBase (1) ) {
						fieldingManager.TossBallInFromOutfieldImmediately(iFieldingPlayerWithBall);
					}
				}
				break;
			} // end STATE_SEND_BALL_IN_FROM_DEEP

			//////////////////////////////////////////////////////////////////

			case STATE_HIT_LANDS:
			{								
				fieldingManager.LetRunnersKnowThatHitBallLanded();	
				
				// Cheers for good hits.
                if (baseballSim.hitResult == BaseballSim.EHitResult.Triple || baseballSim.hitResult == BaseballSim.EHitResult.DoubleRunnersScore || baseballSim.hitResult == BaseballSim.EHitResult.Double || baseballSim.hitResult == BaseballSim.EHitResult.DoubleRunnersTwoBases ||
                    baseballSim.hitResult == BaseballSim.EHitResult.GroundRuleDouble) {
					soundManager.PlayAnnouncerItsAHitAfterBriefDelay (Vector3.zero);
					soundManager.PlayAudioSource( AudioCrowdBigCheer, 0.05f, 0.75f );
				} else if (baseballSim.hitResult == BaseballSim.EHitResult.SingleRunnersTwoBases || baseballSim.hitResult == BaseballSim.EHitResult.SingleRunnersOneBase || baseballSim.hitResult == BaseballSim.EHitResult.Single ) {
					// A grounder single gets its small cheer with 1.1 instead of 0.05 as the
					// second argument. Extra-base hits also get the announcer's call and a big
					// cheer.
					if (baseballSim.hitResult == BaseballSim.EHitResult.Single && FieldingManager.bSingleIsAGrounder ) {
						soundManager.PlayAudioSource (AudioCrowdSmallCheer, 1.1f, 0.5f);
					}
					else {
						soundManager.PlayAudioSource (AudioCrowdSmallCheer, 0.05f, 0.5f);
					}
				}

				break;
			} // end STATE_SHOW_RUNNER_AND_BALL

			//////////////////////////////////////////////////////////////////
				
			case STATE_HIT_CAUGHT_ON_FLY:
			{
				soundManager.PlayUmpOutAfterBriefDelay (Vector3.zero);
				// After the umpire's out call, the crowd reacts when it is above 0.45, on the
				// second out, on lineouts, or on a 20% roll. The volume starts at half the crowd
				// level and triples for lineouts or well-hit balls, so at 0.5 it is 0.25 or 0.75.
				// Lineouts use the surprise clip; other catches use a groan.
				if ((soundManager.CrowdCurrentVolume() > 0.45f || activeGame.Scoreboard.Outs == 2 || baseballSim.hitResult == BaseballSim.EHitResult.Lineout || baseballSim.hitResult == BaseballSim.EHitResult.LineoutPossibleExtraOuts || UnityEngine.Random.Range(0.0f, 1.0f) < 0.2f)) { 
					float moreBooing = soundManager.CrowdCurrentVolume() * 0.5f;
					if (baseballSim.hitResult == BaseballSim.EHitResult.Lineout || baseballSim.hitResult == BaseballSim.EHitResult.LineoutPossibleExtraOuts || baseballSim.WasMostRecentContactHitWell()) {
						moreBooing = moreBooing * 3.0f;
					}
					if (baseballSim.hitResult == BaseballSim.EHitResult.Lineout || baseballSim.hitResult == BaseballSim.EHitResult.LineoutPossibleExtraOuts) {
						soundManager.PlayAudioSource (AudioCrowdSurprise, 0.05f, moreBooing);
					} else {
						soundManager.PlayAudioSource (AudioCrowdGroan, 0.05f, moreBooing);
					}
				}

				// The easy-play call has a 30% chance, and only on a FlyOutRunnersHold with no
				// outs and the bases empty.
				bool bPlayEasyPlayCall = baseballSim.hitResult == BaseballSim.EHitResult.FlyOutRunnersHold && activeGame.Scoreboard.Outs == 0 && !activeGame.ManOnBase (1) && !activeGame.ManOnBase (2) && !activeGame.ManOnBase (3) && UnityEngine.Random.Range(0.0f, 1.0f) < 0.3f;
				if (bPlayEasyPlayCall) {
					soundManager.PlayAnnouncerEasyPlayAfterBriefDelay (Vector3.zero);
				}
				fieldingManager.LetRunnersKnowThatHitBallWasCaughtOnTheFly();

				// With fewer than two outs and a catch by a fielder whose index is past Shortstop,
				// infielders are moved out of the runners' paths. The first argument is 0.9 when
				// the play is over, otherwise 0.4, 1.9 or 2.4 for a runner on third, second or
				// first, checked in that order.
				if (activeGame.Scoreboard.Outs < 2 && iFieldingPlayerWithBall > (int)FieldingManager.DefensePosition.Shortstop) {
					if (baseballSim.IsPlayOverBallCaughtOnFly ()) {
						fieldingManager.ForceInfieldersAwayFromBaserunnerPaths (0.9f, -1);
					} else if (activeGame.ManOnBase(3)) {	
						fieldingManager.ForceInfieldersAwayFromBaserunnerPaths (0.4f, -1);
					} else if (activeGame.ManOnBase(2)) {
						fieldingManager.ForceInfieldersAwayFromBaserunnerPaths (1.9f, -1);
					} else if (activeGame.ManOnBase(1)) {
						fieldingManager.ForceInfieldersAwayFromBaserunnerPaths (2.4f, -1);
					}
				}

				// If the play goes on after the catch, fielders restart with
				// iFieldingPlayerWithBall; otherwise the camera freezes.
				if (!baseballSim.IsPlayOverBallCaughtOnFly ()) {
					fieldingManager.RestartFieldersWhenBallCaughtOnFly (iFieldingPlayerWithBall);
				}
				else {
					cameraManager.SwitchToFreezeMode ();
				}

				break;
			} // end STATE_SHOW_BALL_OUT_OF_INFIELD_TO_1B

			//////////////////////////////////////////////////////////////////

			case STATE_FIELDED_BALL_AT_FIRST_BASE:
			{
				// Each base state plays the umpire call and crowd reaction for its base, then
				// restarts fielders only when the play is not over. Home is base 4 in all three
				// calls.
				PlayUmpSafeOrOutCallAsNeededWhenBallAtBase(1);
				PlayCrowdReactionToSafeOrOutCallAsNeededWhenBallAtBase(1);
												
				if (!baseballSim.IsPlayOverWhenBallAtBase (1)) {
					fieldingManager.RestartFieldersWhenBallAtBase (1, iFieldingPlayerWithBall);
				}
				
				break;
			} // end STATE_SHOW_BALL_OUT_OF_INFIELD_TO_2B

			//////////////////////////////////////////////////////////////////

			case STATE_FIELDED_BALL_AT_SECOND_BASE:
			{
				PlayUmpSafeOrOutCallAsNeededWhenBallAtBase(2);
				PlayCrowdReactionToSafeOrOutCallAsNeededWhenBallAtBase(2);

				if (!baseballSim.IsPlayOverWhenBallAtBase (2)) {
					fieldingManager.RestartFieldersWhenBallAtBase (2, iFieldingPlayerWithBall);
				}
				
				break;
			} // end STATE_SHOW_BALL_OUT_OF_INFIELD_TO_3B
			
			//////////////////////////////////////////////////////////////////
				
			case STATE_FIELDED_BALL_AT_THIRD_BASE:
			{
				PlayUmpSafeOrOutCallAsNeededWhenBallAtBase(3);
				PlayCrowdReactionToSafeOrOutCallAsNeededWhenBallAtBase(3);
								
				if (!baseballSim.IsPlayOverWhenBallAtBase (3)) {
					fieldingManager.RestartFieldersWhenBallAtBase (3, iFieldingPlayerWithBall);
				}
				
				break;
			} // end STATE_SHOW_BALL_OUT_OF_INFIELD_TO_HOME_PLATE_OR_NO_WHERE

			//////////////////////////////////////////////////////////////////
				
			case STATE_FIELDED_BALL_AT_HOME:
			{
				PlayUmpSafeOrOutCallAsNeededWhenBallAtBase(4);
				PlayCrowdReactionToSafeOrOutCallAsNeededWhenBallAtBase(4);
				
				if (!baseballSim.IsPlayOverWhenBallAtBase (4)) {
					fieldingManager.RestartFieldersWhenBallAtBase (4, iFieldingPlayerWithBall);
				}
				
				break;
			} // end STATE_SHOW_BALL_OUT_OF_INFIELD_TO_HOME_PLATE_OR_NO_WHERE_COVERED_BY_FIRST_BASE

			//////////////////////////////////////////////////////////////////

			case STATE_HIT_FIELDED_IN_INFIELD:
			{
				// Fielders restart only when the grounder does not end the play. A very hard
				// ground out adds a surprised crowd at 0.15 above the current volume.
				if (!baseballSim.IsPlayOverHitFieldedInInfield()) {
					fieldingManager.StartFieldersAfterGrounderFielded (iFieldingPlayerWithBall);
				} 

				if (baseballSim.bGroundOutHitVeryHard) {
					soundManager.PlayAudioSource( AudioCrowdSurprise, 0.05f, soundManager.CrowdCurrentVolume() + 0.15f );
				}

				break;
			} // end STATE_SHOW_BALL_IN_INFIELD

			//////////////////////////////////////////////////////////////////

			case STATE_REACT_TO_FLY_BALL_ERROR:
			{
				// A fly-ball error tells runners the ball landed before fielders restart, which
				// the grounder and throwing error state below does not do. Both then play the
				// announcer and crowd error reactions.
				fieldingManager.LetRunnersKnowThatHitBallLanded();	
				fieldingManager.RestartFieldersAfterFlyBallError (iFieldingPlayerWithBall);
				soundManager.PlayAnnouncerOhMy (Vector3.zero, true);
				HaveCrowdReactToError(false);
								
				break;
			} // end STATE_SHOW_ERROR_ON_FLY_BALL

			//////////////////////////////////////////////////////////////////

			case STATE_REACT_TO_GROUNDER_OR_THROWING_ERROR:
			{
				fieldingManager.RestartFieldersAfterGrounderOrThrowingError (iFieldingPlayerWithBall);
				soundManager.PlayAnnouncerOhMy (Vector3.zero, true);
				HaveCrowdReactToError (false);

				break;
			} // end STATE_SHOW_ERROR_ON_INFIELD

			//////////////////////////////////////////////////////////////////

			case STATE_WAITING_FOR_NEXT_FIELDING_PLAY_TO_COMPLETE:
			{
				break;
			} // end STATE_SHOW_SKIPPED_INFIELD

			//////////////////////////////////////////////////////////////////

			case STATE_WAITING_FOR_KEY_RUNNER_TO_COMPLETE:
			{
				// Steals and extra-base choices both delay the end of play for a close play.
				// Steals and normal plays set a camera cut to the key runner chosen by
				// BaseballSim, with different pre-cut times. Extra-base choices instead set the
				// tracked runner index directly.
				if (isStealing) {
					inPlayCameraCutToRunnerTime = STEAL_PRE_CAMERA_CUT_TIME;	
					bDelayRunnerCompleteToEndOfPlayDueToClosePlay = true;
					fTimerDelayRunnerCompleteToEndOfPlayDueToClosePlay = DELAY_BETWEEN_CLOSE_PLAY_AND_END_OF_PLAY_STATE;
					bNeedInPlayCameraCutToRunner = true;
					iKeyRunnerCameraShouldFollow = baseballSim.GetIndexForCriticalRunnerThatCameraShouldFollow ();

				} else if (baseballSim.hitResult == BaseballSim.EHitResult.SafeGoingForExtraBase || baseballSim.hitResult == BaseballSim.EHitResult.OutGoingForExtraBase) {
					bDelayRunnerCompleteToEndOfPlayDueToClosePlay = true;
					fTimerDelayRunnerCompleteToEndOfPlayDueToClosePlay = DELAY_BETWEEN_CLOSE_PLAY_AND_END_OF_PLAY_STATE;

					// For the extra base options cut, we adjust the 'key runner index' because passed-by runners will already be home and shouldn't be checked.
					if (activeGame.ManOnBase (3)) {
						// Runners who advanced before the extra-base choice are skipped by
						// subtracting the bases gained. With a man on third after a single, 3 - 1
						// gives index 2; after a fly-out tag-up, 3 - 0 keeps index 3.
						iIndexRunnerCameraTracking = 3 - iBasesGainedByRunnersBeforeExtraBaseChoice;
					} else {
						iIndexRunnerCameraTracking = 2 - iBasesGainedByRunnersBeforeExtraBaseChoice;
					}
				}
				else {
					inPlayCameraCutToRunnerTime = IN_PLAY_PRE_CAMERA_CUT_TO_RUNNER_TIME;
					bDelayRunnerCompleteToEndOfPlayDueToClosePlay = false;
					bNeedInPlayCameraCutToRunner = true;

					iKeyRunnerCameraShouldFollow = baseballSim.GetIndexForCriticalRunnerThatCameraShouldFollow ();
				}
				break;
			} // end STATE_SHOW_BABY_STEP_CAMERA_TODO

			//////////////////////////////////////////////////////////////////

			case STATE_SHOW_RATE_DIALOG:
			{
				HUDController.Instance.ShowPreScreenRateGameDialog (ILikeItAction, RateNotThisVersionAction);
				break;
			} // end STATE_SHOW_RATE_GAME_PROMPT

			//////////////////////////////////////////////////////////////////

			case STATE_END_OF_PLAY:
			{
				fieldingManager.Ball.EnableTrail (false);

				// The end-of-play timer and camera cut are set before the outcome is known. A foul
				// later shortens the timer and cancels the cut.
				ballLandTime = END_OF_PLAY_STATE_TIME;
				postPlayCameraCutTime = END_OF_PLAY_PRE_CAMERA_CUT_TIME;
				bConsiderEndOfPlayCameraCut = true;

				// Fielders switch to post-play only when no extra-base choice will be offered and
				// fewer than three outs are recorded; otherwise they are left as they are.
				if (!baseballSim.ShouldUserGetChoiceForExtraBase (didRunsScore) && activeGame.Scoreboard.Outs < 3) {
					fieldingManager.SwitchToPostPlay ();
				}

				bool bDidDoublePlay = false;

				// Store information about the play into the current inning log, as well as make this information available to the
				// rest of the game as applicable.
				if (baseballSim.hitResult == BaseballSim.EHitResult.SafeGoingForExtraBase || baseballSim.hitResult == BaseballSim.EHitResult.OutGoingForExtraBase) {
					// On an extra-base result, a true didRunsScore from the earlier part of the
					// play is kept even if this update reports no runs. Otherwise the flag takes
					// the update's return value.
					if (didRunsScore) {
						baseballSim.UpdateGameStatusAtEndOfPlay (fieldingManager.Batter.Data);
					}
					else {
						didRunsScore = baseballSim.UpdateGameStatusAtEndOfPlay (fieldingManager.Batter.Data);
					}

					// Play the extra base crowd sounds and stingers.
					if (baseballSim.hitResult == BaseballSim.EHitResult.SafeGoingForExtraBase) {
						if (didRunsScore) {
							PlayPostPlayCrowdSoundsAndAdjustVolume (baseballSim.hitResult, 1, 0);
							PlayPostPlayStingerIfAppropriate (2, 0);
						} else {
							PlayPostPlayCrowdSoundsAndAdjustVolume (baseballSim.hitResult, 0, 0);
							PlayPostPlayStingerIfAppropriate (0, 0);
						}
					} else {
						PlayPostPlayCrowdSoundsAndAdjustVolume (baseballSim.hitResult, 0, 1);
					}
				}
				// Play the normal end-of-play sounds.
				else {
					// Runs scored are derived from the combined score, so a total of 5 before and
					// 7 after gives 2 runs. Outs gained is the difference in outs, and more than
					// one marks a double play.
					int runsBefore = activeGame.Scoreboard.VisitingTeamScore + activeGame.Scoreboard.HomeTeamScore;
					int outsBefore = activeGame.Scoreboard.Outs;

					bool bDoublePlayPossible = false;
					// A double play is possible only for GroundOutPossibleDP with fewer than two
					// outs and a runner on first. This is checked before the update changes the
					// bases.
					if (baseballSim.hitResult == BaseballSim.EHitResult.GroundOutPossibleDP && activeGame.Scoreboard.Outs < 2 && activeGame.ManOnBase(1) ) {
						bDoublePlayPossible = true;
					}

					didRunsScore = baseballSim.UpdateGameStatusAtEndOfPlay (fieldingManager.Batter.Data);

					int runsAfter = activeGame.Scoreboard.VisitingTeamScore + activeGame.Scoreboard.HomeTeamScore;
					int outsAfter = activeGame.Scoreboard.Outs;

					int runsScored;
					if (didRunsScore) {
						runsScored = runsAfter - runsBefore;
					} else {
						runsScored = 0;
					}
					int outsGained = outsAfter - outsBefore;
	
				    if (outsGained > 1) {
						bDidDoublePlay = true;
					}

					// Play any end-of-play sounds for crowd and announcer.
					PlayPostPlayAnnouncerSound (baseballSim.hitResult, runsScored, bDoublePlayPossible, outsGained);

					PlayPostPlayCrowdSoundsAndAdjustVolume (baseballSim.hitResult, runsScored, outsGained);

					PlayPostPlayStingerIfAppropriate (runsScored, outsGained);
				}

				// The result string is taken before UpdateInningLogLastFewPlaysEntry runs. The
				// display below follows a priority order: home runs, hits, errors, double plays,
				// other run-scoring plays, strikeouts, walks, then plain text. Foul results are
				// kept out of the home run and hit displays.
				string inningStateResultString = baseballSim.DetermineHitResultStringToShow();

				baseballSim.UpdateInningLogLastFewPlaysEntry (fieldingManager.Batter.Data);

				// Fouls use the shorter foul timer, skip the spectator cut and get the umpire's
				// foul call.
				if (baseballSim.IsHitResultAFoul ()) {
					ballLandTime = END_OF_PLAY_STATE_FOUL_BALL_TIME;

					// Don't try to cut to spectators on a foul ball.
					bConsiderEndOfPlayCameraCut = false;
					soundManager.PlayUmpFoulAfterBriefDelay (Vector3.zero);
				}

				// Display the scoring result.
				if ((baseballSim.hitResult == BaseballSim.EHitResult.HomeRun || baseballSim.hitResult == BaseballSim.EHitResult.HomeRunWeak) && !baseballSim.IsHitResultAFoul()) {
					HUDController.Instance.ShowPlayResultForHomeRunWithEffects (inningStateResultString, fieldingManager.Batter.Data);
				} else if ((baseballSim.hitResult == BaseballSim.EHitResult.Triple || baseballSim.hitResult == BaseballSim.EHitResult.DoubleRunnersScore || baseballSim.hitResult == BaseballSim.EHitResult.Double || baseballSim.hitResult == BaseballSim.EHitResult.DoubleRunnersTwoBases || baseballSim.hitResult == BaseballSim.EHitResult.SingleRunnersTwoBases || baseballSim.hitResult == BaseballSim.EHitResult.SingleRunnersOneBase || baseballSim.hitResult == BaseballSim.EHitResult.Single || baseballSim.hitResult == BaseballSim.EHitResult.GroundRuleDouble) && !baseballSim.IsHitResultAFoul()) {
					if (didRunsScore) {
						HUDController.Instance.ShowPlayResultForRunScoredPlayWithEffects (inningStateResultString, fieldingManager.Batter.Data);
					} else {
						// Without runs, a hit is shown as a single, double or triple. Anything not
						// matched as a single or double is treated as a triple, which in this
						// branch can only be Triple.
						bool bIsSingle = (baseballSim.hitResult == BaseballSim.EHitResult.SingleRunnersTwoBases || baseballSim.hitResult == BaseballSim.EHitResult.SingleRunnersOneBase || baseballSim.hitResult == BaseballSim.EHitResult.Single);
						bool bIsDouble = (baseballSim.hitResult == BaseballSim.EHitResult.DoubleRunnersScore || baseballSim.hitResult == BaseballSim.EHitResult.Double || baseballSim.hitResult == BaseballSim.EHitResult.DoubleRunnersTwoBases || baseballSim.hitResult == BaseballSim.EHitResult.GroundRuleDouble);
						bool bIsTriple = !bIsSingle && !bIsDouble;

						HUDController.Instance.ShowPlayResultForSingleDoubleOrTripleWithEffects (inningStateResultString, bIsSingle, bIsDouble, bIsTriple, fieldingManager.Batter.Data);
					}
				}

				else if (baseballSim.hitResult == BaseballSim.EHitResult.ErrorOneBaseOnFlyBall || baseballSim.hitResult == BaseballSim.EHitResult.ErrorOneBaseOnPopUp || baseballSim.hitResult == BaseballSim.EHitResult.ErrorTwoBasesOnFlyBall || baseballSim.hitResult == BaseballSim.EHitResult.ErrorOneBaseOnGrounderField || baseballSim.hitResult == BaseballSim.EHitResult.ErrorOneBaseOnGrounderThrow || baseballSim.hitResult == BaseballSim.EHitResult.SingleAndError) {
					// Errors with runs use the run-scored display without a batter; errors without
					// runs use the error display.
					if (didRunsScore) {
						HUDController.Instance.ShowPlayResultForRunScoredPlayWithEffects (inningStateResultString, null);
					}
					else {
						HUDController.Instance.ShowPlayResultForErrorWithEffects (inningStateResultString);
					}
				} else if (bDidDoublePlay) {
					HUDController.Instance.ShowPlayResultForDoublePlayWithEffects (inningStateResultString);
				} else if (didRunsScore) {
					HUDController.Instance.ShowPlayResultForRunScoredPlayWithEffects (inningStateResultString, null);
				}

				else if (baseballSim.hitResult == BaseballSim.EHitResult.Strikeout) {
					HUDController.Instance.ShowPlayResultForStrikeoutWithEffects (inningStateResultString);
				} else if (baseballSim.hitResult == BaseballSim.EHitResult.Walk) {
					HUDController.Instance.ShowPlayResultForWalkWithEffects (inningStateResultString);
				} else {
					HUDController.Instance.ShowPlayResult (inningStateResultString);
				}

                // Occasionally show a coaching prompt after the play.
				string newPrompt = string.Empty;
				// At most one coaching prompt is chosen per play, checked in order: offense
				// upgrade, defense upgrade with an index, offensive player rating, then the
				// opposing pitcher's rating for the style of the current pitch type.
				int inningsPlayed = AppManager.Instance.UserData.UserStatData.InningsPlayed;
				int index;
				int promptValue;
				PlayerData promptPlayer;
				if (baseballSim.ShouldShowOffenseUpgradePromptForThisPlay (inningsPlayed, didRunsScore, playerRunnerForDecision)) {
					newPrompt = baseballSim.GetUpgradePromptStringForThisPlay (0);
				} else if (baseballSim.ShouldShowDefenseUpgradePromptForThisPlay (inningsPlayed, didRunsScore, out index)) {
					newPrompt = baseballSim.GetUpgradePromptStringForThisPlay (index);
				} else if (baseballSim.ShouldShowOffensivePlayerRatingPromptForThisPlay (inningsPlayed, didRunsScore, out promptValue, out promptPlayer)) {
					newPrompt = baseballSim.GetPlayerRatingPromptStringForThisPlay (promptValue, promptPlayer);
				} else if (baseballSim.ShouldShowOpposingPitcherPlayerRatingPromptForThisPlay (inningsPlayed, TrajectoryManager.pitchData [(int)fieldingManager.Pitcher.currentPitch].pitchStyle, out promptValue, out promptPlayer)) {
					newPrompt = baseballSim.GetPlayerRatingPromptStringForThisPlay (promptValue, promptPlayer);
				}

				// The prompt shows only when one of the checks produced text.
				if (newPrompt != string.Empty) {
					HUDController.Instance.ShowSmallText (newPrompt, false);
				}

				break;
			} // end STATE_RUNNING_FRAMES_BEFORE_MOVING_ON

			//////////////////////////////////////////////////////////////////

		} // end switch

		// The event fires after all entry work, with this call's newState and the state it
		// replaced. Any nested SetState in a case has already fired its own event by then.
		if (OnStateChange != null) {
			OnStateChange (newState, oldState);
		}

    } // end SetState

}
