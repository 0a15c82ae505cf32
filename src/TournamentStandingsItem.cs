/*
 * Runs one bracket-tournament panel. Set reads the player's tournament status and saved bracket
 * data, looks up the tournament's configuration, and switches between the collect-reward,
 * join-new-tournament, current-game, bracket and rewards areas. The bracket view shows each round
 * the player reached and placeholders for the rest. The rewards area shows reward slots and a
 * difficulty taken from the gap between opponent and player division. Button handlers resume or
 * start the current round's game, collect the reward and redraw through Set, dismiss a finished
 * tournament, or open mystery box details. They index the rewards field in the same swapped order
 * BuildRewardUI uses.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameActions;
using Zenmetor.Localization;

/// <summary>
/// Labels, areas and icons are null-checked before each use, so a prefab may leave any of them
/// unassigned. RewardItems is read without a check and must be assigned.
/// </summary>
public class TournamentStandingsItem : MonoBehaviour
{
    public LocalizedLabelProxy TournamentTitleLabelProxy;
    public GameObject CollectArea;
    public LocalizedLabelProxy CollectYouWonLabelProxy;
    public LocalizedLabelProxy CollectButtonLabelProxy;
    public GameObject JoinNewTournamentArea;
    public LocalizedLabelProxy PreviousResultsLabelProxy;
    public LocalizedLabelProxy JoinNewTournamentLabelProxy;
    public GameObject GameItemArea;
    public GameSinglePlayerTournamentItem gameSinglePlayerTournamentItem;
    public GameObject BracketsArea;
    /// <summary>
    /// Bracket round widgets for rounds 1 to 4. PopulateBracketRoundVisuals gives each one its
    /// round's data once the player has reached that round.
    /// </summary>
    public TournamentStandingsBracketRound tsbr1;
    public TournamentStandingsBracketRound tsbr2;
    public TournamentStandingsBracketRound tsbr3;
    public TournamentStandingsBracketRound tsbr4;
    //Round 1
    public LocalizedLabelProxy Round1LabelProxy;
    public LocalizedLabelProxy Round1OpponentProxy;
    public GameObject UserCap1;
    public GameObject OpponentCap1;
    //Round 2
    public LocalizedLabelProxy Round2LabelProxy;
    public LocalizedLabelProxy Round2OpponentProxy;
    public GameObject UserCap2;
    public GameObject OpponentCap2;
    /// <summary>
    /// Placeholders shown in place of the caps for a round the player has not reached. Round 1 has
    /// none because it is always drawn.
    /// </summary>
    public GameObject UserUnknown2;
    public GameObject OpponentUnknown2;
    //Round 3
    public LocalizedLabelProxy Round3LabelProxy;
    public LocalizedLabelProxy Round3OpponentProxy;
    public GameObject UserCap3;
    public GameObject OpponentCap3;
    public GameObject UserUnknown3;
    public GameObject OpponentUnknown3;
    //Round 4
    public LocalizedLabelProxy Round4LabelProxy;
    public LocalizedLabelProxy Round4OpponentProxy;
    public GameObject UserCap4;
    public GameObject OpponentCap4;
    public GameObject UserUnknown4;
    public GameObject OpponentUnknown4;

    public GameObject RewardsArea;
    public LocalizedLabelProxy RewardsDescriptionLabelProxy;

    public LocalizedLabelProxy DifficultyTitleLabelProxy;
    public LocalizedLabelProxy DifficultyLabelProxy;
    /// <summary>
    /// PopulateRewardsArea turns on exactly one of these five icons, matching the difficulty label
    /// text.
    /// </summary>
    public GameObject SuperHardIcon;
    public GameObject HardIcon;
    public GameObject MediumIcon;
    public GameObject EasyIcon;
    public GameObject SuperEasyIcon;

    /// <summary>
    /// Reward slots in display order. BuildRewardUI shows one slot per reward, up to the array's
    /// length, and hides the rest.
    /// </summary>
    public RewardItem[] RewardItems;
    /// <summary>
    /// The large player display is used when the only reward is a player. The Small pair goes to
    /// slot 0 when there are several rewards.
    /// </summary>
    public GameObject SingleRewardPlayerItemRoot;
    public PlayerItem SingleRewardPlayerItem;
    public GameObject SingleRewardPlayerItemRootSmall;
    public PlayerItem SingleRewardPlayerItemSmall;

    /// <summary>
    /// Kept so the reward-collected callback can call Set again with the same action.
    /// </summary>
    private System.Action _action;
    private BracketTournament bracketTourney;
    /// <summary>
    /// Reward list from the tournament configuration. The Reward*Pressed handlers index it in the
    /// same swapped slot order as BuildRewardUI and read it without a null check, so Set must have
    /// loaded it first.
    /// </summary>
    private RewardData[] rewards;

    /// <summary>
    /// The switch handles the pending, in-progress and ready-to-collect statuses and returns. Any
    /// other status falls through to a layout chosen from the bracket data. If data is present but
    /// not complete and the status is unhandled, neither branch below runs, and the areas keep
    /// their previous visibility.
    /// </summary>
    public void Set(BracketTournamentData bracketTournamentData, System.Action action)
    {
        _action = action;

		// The status is read from BracketTournamentStatus, not from the passed data. The data
		// picks the layout only when the switch does not return.
		EBracketTournamentStatus bts = BracketTournamentStatus.GetBracketTournamentStatus();
		
		// Rewards are loaded and reward slots built only inside this block. With no title label
		// assigned, rewards and bracketTourney keep their earlier values.
		if (TournamentTitleLabelProxy != null)
		{
			TournamentTitleLabelProxy.text = string.Empty;

			if (bracketTournamentData != null)
			{
				// When no configuration is found, the title stays empty and rewards keeps its
				// earlier value.
				BracketTournament bt = AppManager.Instance.Configuration.BracketTournaments.GetByID(bracketTournamentData.BracketTournamentId);
				bracketTourney = bt;

				if (bt != null)
				{
					rewards = bracketTourney.Rewards;
					BuildRewardUI();

					TournamentTitleLabelProxy.text = bt.Name;
				}
			}
		}
		
		// Statuses without a case here, including NotInTournament, leave the switch and reach the
		// data-driven layout below. The handled ones return.
		switch (bts)
		{
			case EBracketTournamentStatus.NotInTournament:
				break;
			// A round is pending or being played: the game entry, bracket and rewards are shown,
			// and the collect and join areas are hidden.
			case EBracketTournamentStatus.NeedGameCreated:
			case EBracketTournamentStatus.GameInProgress:
				if (CollectArea != null)
				{
					CollectArea.SetActive(false);
				}
				if (JoinNewTournamentArea != null)
				{
					JoinNewTournamentArea.SetActive(false);
				}
				if (GameItemArea != null)
				{
					GameItemArea.SetActive(true);
					if (gameSinglePlayerTournamentItem != null)
					{
						gameSinglePlayerTournamentItem.Set(null);
					}
				}
				if (BracketsArea != null)
				{
					BracketsArea.SetActive(true);
					PopulateBracketRoundVisuals(bracketTournamentData);
				}
				if (RewardsArea != null)
				{
					RewardsArea.SetActive(true);
					PopulateRewardsArea(bracketTournamentData);
				}
				return;
			// The player won and has not collected yet: the collect prompt replaces the game
			// entry, and the bracket and rewards stay visible.
			case EBracketTournamentStatus.ReadyToCollectReward:
				if (CollectArea != null)
				{
					CollectArea.SetActive(true);
					if (CollectYouWonLabelProxy != null)
					{
						CollectYouWonLabelProxy.text = Strings.GetString("YOU WON THE TOURNAMENT!");
					}
					if (CollectButtonLabelProxy != null)
					{
						CollectButtonLabelProxy.text = Strings.GetString("COLLECT REWARD");
					}
				}
				if (JoinNewTournamentArea != null)
				{
					JoinNewTournamentArea.SetActive(false);
				}
				if (GameItemArea != null)
				{
					GameItemArea.SetActive(false);
				}
				if (BracketsArea != null)
				{
					BracketsArea.SetActive(true);
					PopulateBracketRoundVisuals(bracketTournamentData);
				}
				if (RewardsArea != null)
				{
					RewardsArea.SetActive(true);
					PopulateRewardsArea(bracketTournamentData);
				}
				return;
		}

		// No tournament on record: only the join prompt is shown, with an empty previous-results
		// line.
		if (bracketTournamentData == null || bracketTournamentData.BracketTournamentId == null)
		{
            if (CollectArea != null)
			{
			    CollectArea.SetActive(false);
			}
			if (JoinNewTournamentArea != null)
			{
			    JoinNewTournamentArea.SetActive(true);
				if (PreviousResultsLabelProxy != null)
				{
					PreviousResultsLabelProxy.text = string.Empty;
				}
				if (JoinNewTournamentLabelProxy != null)
				{
				    JoinNewTournamentLabelProxy.text = "JOIN A NEW TOURNAMENT";
				}
			}
			if (GameItemArea != null)
			{
			    GameItemArea.SetActive(false);
			}
			if (BracketsArea != null)
			{
			    BracketsArea.SetActive(false);
			}
			if (RewardsArea != null)
			{
			    RewardsArea.SetActive(false);
			}
		}
		else if (bracketTournamentData.Complete == true)
		{    
		    // Finished tournament: the join prompt also reports how far the player got, and the
		    // bracket stays visible as a record.
		    if (CollectArea != null)
			{
			    CollectArea.SetActive(false);
			}
			if (JoinNewTournamentArea != null)
			{
			    JoinNewTournamentArea.SetActive(true);
				if (PreviousResultsLabelProxy != null)
				{
					// RoundIndex is the zero-based round the run ended on. For example, RoundIndex
					// 2 means it ended in round 3, reported as the Semi-Finals. Any value below 1
					// falls to the first-round message.
					if (bracketTournamentData.RoundIndex >= BracketTournamentData.NumberOfRounds)
					{
						PreviousResultsLabelProxy.text = Strings.GetString("YOU WON THE TOURNAMENT!");
					}
					else if (bracketTournamentData.RoundIndex == 3)
					{
						PreviousResultsLabelProxy.text = Strings.GetString("You lost in the Finals");
					}
					else if (bracketTournamentData.RoundIndex == 2)
					{                                                                    
						PreviousResultsLabelProxy.text = Strings.GetString("You lost in the Semi-Finals");
					}
					else if (bracketTournamentData.RoundIndex == 1)
					{
						PreviousResultsLabelProxy.text = Strings.GetString("You were eliminated in the 2nd Round");
					}
					else
					{
						PreviousResultsLabelProxy.text = Strings.GetString("You were eliminated in the 1st Round");
				    }
				}
				if (JoinNewTournamentLabelProxy != null)
				{
				    JoinNewTournamentLabelProxy.text = "JOIN A NEW TOURNAMENT";
				}
			}
			if (GameItemArea != null)
			{
			    GameItemArea.SetActive(false);
			}
			if (BracketsArea != null)
			{
			    BracketsArea.SetActive(true);
				PopulateBracketRoundVisuals(bracketTournamentData);
			}
			if (RewardsArea != null)
			{
			    // Rewards are shown after a loss and hidden after a win. This uses the same
			    // RoundIndex test as the win message above.
			    if (bracketTournamentData.RoundIndex < BracketTournamentData.NumberOfRounds)
				{
			        RewardsArea.SetActive(true);
					PopulateRewardsArea(bracketTournamentData);
				}
				else
				{
				    RewardsArea.SetActive(false);
				}
			}
		}
    }

    /// <summary>
    /// Fills the visible reward slots from rewards. lastRewardIndex is the last index, not the count: 3
    /// rewards give 2, so slots 0 to 2 are shown and the rest hidden. No rewards array leaves the
    /// slots as they were.
    /// </summary>
    void BuildRewardUI()
    {
        if (rewards != null)
        {
            // An empty array gives -1, so every slot is hidden.
            int lastRewardIndex = rewards.Length - 1;
            bool shiftAwayFromCenter = false;
            // With three or more rewards, the first two slots swap contents: rewards A, B, C
            // display as B, A, C.
            if (rewards.Length > 2)
            {
                shiftAwayFromCenter = true;
            }

            // Rewards beyond RewardItems.Length are not shown.
            for (int i = 0; i < RewardItems.Length; ++i)
            {
                RewardItem item = RewardItems[i];

                if (i <= lastRewardIndex)
                {
                    // A lone player reward uses the large player display. A lone non-player reward
                    // leaves the slot's player display as it was.
                    if (lastRewardIndex == 0 && rewards[i].IsPlayer())
                    {
                        item.FreeAgentRoot = SingleRewardPlayerItemRoot;
                        item.FreeAgent = SingleRewardPlayerItem;
                    }
                    else if (lastRewardIndex > 0 && i == 0)
                    {
                        // With several rewards, only slot 0 gets the small player display. With
                        // three or more, that slot holds rewards[1] after the swap below. Other
                        // slots keep whatever player display they already had.
                        item.FreeAgentRoot = SingleRewardPlayerItemRootSmall;
                        item.FreeAgent = SingleRewardPlayerItemSmall;
                    }

                    RewardData data = rewards[i];
                    if (shiftAwayFromCenter)
                    {
                        if (i == 0)
                        {
                            data = rewards[1];
                        }
                        else if (i == 1)
                        {
                            data = rewards[0];
                        }
                    }

                    item.Set(data, false);
                    item.gameObject.SetActive(true);
                }
                else
                {
                    item.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Fills the four rounds from btd.RoundIndex. Every round up to index RoundIndex gets caps,
    /// round data and an opponent name. The next round gets caps via SetOpponentHatInUserHatSlot if
    /// the run is complete, or unknown placeholders if not. Later rounds get placeholders and no
    /// opponent text. For example, RoundIndex 1, not complete, fills rounds 1 and 2 and leaves 3
    /// and 4 unknown. btd must not be null.
    /// </summary>
    void PopulateBracketRoundVisuals(BracketTournamentData btd)
    {
        if (Round1LabelProxy != null)
        {
            Round1LabelProxy.text = string.Format(Strings.GetString("Round {0}"), 1);
        }
        
        if (Round2LabelProxy != null)
        {
            Round2LabelProxy.text = string.Format(Strings.GetString("Round {0}"), 2);
        }
        
        if (Round3LabelProxy != null)
        {
            Round3LabelProxy.text = Strings.GetString("Semi-Finals");
        }
        
        if (Round4LabelProxy != null)
        {
            Round4LabelProxy.text = Strings.GetString("Finals");
        }
        
        // Round 1 is always drawn, whatever RoundIndex holds.
        BracketTournamentRoundData round = btd.GetRoundDataFromIndex(0);
        
        //Round 1
        if (UserCap1 != null)
        {
            UserCap1.SetActive(true);
        }
        
        if (OpponentCap1 != null)
        {
            OpponentCap1.SetActive(true);
        }
        
        if (tsbr1 != null)
        {
            tsbr1.Set(round);
        }
        
        if (Round1OpponentProxy != null)
        {
            Round1OpponentProxy.text = string.Format(Strings.GetString("vs. {0}"), round.OpponentName);
        }

        //Round 2
        if (btd.RoundIndex > 0) // They've played round 1 and either won or lost
        {
            round = btd.GetRoundDataFromIndex(1);
            
            // In reached rounds, the unknown placeholder is hidden only when the matching cap
            // reference is assigned, because the hide is nested inside that check.
            if (UserCap2 != null)
            {
                UserCap2.SetActive(true);
                
                if (UserUnknown2 != null)
                {
                    UserUnknown2.SetActive(false);
                }
            }
            
            if (OpponentCap2 != null)
            {
                OpponentCap2.SetActive(true);
                
                if (OpponentUnknown2 != null)
                {
                    OpponentUnknown2.SetActive(false);
                }
            }
            
            if (tsbr2 != null)
            {
                tsbr2.Set(round);
            }
            
            if (Round2OpponentProxy != null)
            {
                Round2OpponentProxy.text = string.Format(Strings.GetString("vs. {0}"), round.OpponentName);
            }

            if (btd.RoundIndex > 1) // At least 2 so they've played round 2 and either won or lost
            {
                round = btd.GetRoundDataFromIndex(2);

                //Round 3
                if (UserCap3 != null)
                {
                    UserCap3.SetActive(true);
                    
                    if (UserUnknown3 != null)
                    {
                        UserUnknown3.SetActive(false);
                    }
                }
                
                if (OpponentCap3 != null)
                {
                    OpponentCap3.SetActive(true);
                    
                    if (OpponentUnknown3 != null)
                    {
                        OpponentUnknown3.SetActive(false);
                    }
                }
                
                if (tsbr3 != null)
                {
                    tsbr3.Set(round);
                }
                
                if (Round3OpponentProxy != null)
                {
                    Round3OpponentProxy.text = string.Format(Strings.GetString("vs. {0}"), round.OpponentName);
                }

                if (btd.RoundIndex > 2) // At least 3 so they've played round 3 and either won or lost and moved on to round 4
                {
                    //Round 4
                    if (UserCap4 != null)
                    {
                        UserCap4.SetActive(true);
                        
                        if (UserUnknown4 != null)
                        {
                            UserUnknown4.SetActive(false);
                        }
                    }
                    
                    if (OpponentCap4 != null)
                    {
                        OpponentCap4.SetActive(true);
                        
                        if (OpponentUnknown4 != null)
                        {
                            OpponentUnknown4.SetActive(false);
                        }
                    }

                    round = btd.GetRoundDataFromIndex(3);

                    if (tsbr4 != null)
                    {
                        tsbr4.Set(round);
                    }
                    
                    if (Round4OpponentProxy != null)
                    {
                        Round4OpponentProxy.text = string.Format(Strings.GetString("vs. {0}"), round.OpponentName);
                    }
                }
                else
                {
                    // The run ended in round 3 (RoundIndex 2). The finals slot is filled by
                    // SetOpponentHatInUserHatSlot from round 3's and round 4's data, and both caps
                    // are shown instead of placeholders.
                    if (btd.Complete == true)
                    {
                        BracketTournamentRoundData round4Data = btd.GetRoundDataFromIndex(3);

                        if (tsbr4 != null)
                        {
                            tsbr4.SetOpponentHatInUserHatSlot(round, round4Data);
                        }

                        if (UserCap4 != null)
                        {
                            UserCap4.SetActive(true);
                        }
                        
                        if (UserUnknown4 != null)
                        {
                            UserUnknown4.SetActive(false);
                        }
                        
                        if (OpponentCap4 != null)
                        {
                            OpponentCap4.SetActive(true);
                        }
                        
                        if (OpponentUnknown4 != null)
                        {
                            OpponentUnknown4.SetActive(false);
                        }
                    }
                    else
                    {
                        if (UserCap4 != null)
                        {
                            UserCap4.SetActive(false);
                        }

                        if (UserUnknown4 != null)
                        {
                            UserUnknown4.SetActive(true);
                        }
                        
                        if (OpponentCap4 != null)
                        {
                            OpponentCap4.SetActive(false);
                        }
                        
                        if (OpponentUnknown4 != null)
                        {
                            OpponentUnknown4.SetActive(true);
                        }
                    }
                    
                    if (Round4OpponentProxy != null)
                    {
                        // A round the player did not play gets no opponent name, even when its
                        // caps are filled.
                        Round4OpponentProxy.text = string.Empty;
                    }
                }
            }
            else
            {
                // The run ended in round 2 (RoundIndex 1). The semi-finals slot gets the same
                // treatment, and round 4 is left as placeholders.
                if (btd.Complete == true)
                {
                    BracketTournamentRoundData round3Data = btd.GetRoundDataFromIndex(2);
                    
                    if (tsbr3 != null)
                    {
                        tsbr3.SetOpponentHatInUserHatSlot(round, round3Data);
                    }
                    
                    if (UserCap3 != null)
                    {
                        UserCap3.SetActive(true);
                    }
                    
                    if (UserUnknown3 != null)
                    {
                        UserUnknown3.SetActive(false);
                    }
                    
                    if (OpponentCap3 != null)
                    {
                        OpponentCap3.SetActive(true);
                    }
                    
                    if (OpponentUnknown3 != null)
                    {
                        OpponentUnknown3.SetActive(false);
                    }
                }
                else
                {
                    if (UserCap3 != null)
                    {
                        UserCap3.SetActive(false);
                    }
                    
                    if (UserUnknown3 != null)
                    {
                        UserUnknown3.SetActive(true);
                    }
                    
                    if (OpponentCap3 != null)
                    {
                        OpponentCap3.SetActive(false);
                    }
                    
                    if (OpponentUnknown3 != null)
                    {
                        OpponentUnknown3.SetActive(true);
                    }
                }
                
                if (Round3OpponentProxy != null)
                {
                    Round3OpponentProxy.text = string.Empty;
                }

                if (UserCap4 != null)
                {
                    UserCap4.SetActive(false);
                }
                
                if (UserUnknown4 != null)
                {
                    UserUnknown4.SetActive(true);
                }
                
                if (OpponentCap4 != null)
                {
                    OpponentCap4.SetActive(false);
                }
                
                if (OpponentUnknown4 != null)
                {
                    OpponentUnknown4.SetActive(true);
                }
                
                if (Round4OpponentProxy != null)
                {
                    Round4OpponentProxy.text = string.Empty;
                }
            }
        }
        else // They've only played and won/lost round 1
        {
            // The run ended in round 1. Round 2's slot is filled from rounds 1 and 2 data if
            // complete, and rounds 3 and 4 are always placeholders.
            if (btd.Complete == true)
            {
                BracketTournamentRoundData round2Data = btd.GetRoundDataFromIndex(1);
                
                if (tsbr2 != null)
                {
                    tsbr2.SetOpponentHatInUserHatSlot(round, round2Data);
                }
                
                if (UserCap2 != null)
                {
                    UserCap2.SetActive(true);
                }
                
                if (UserUnknown2 != null)
                {
                    UserUnknown2.SetActive(false);
                }
                
                if (OpponentCap2 != null)
                {
                    OpponentCap2.SetActive(true);
                }
                
                if (OpponentUnknown2 != null)
                {
                    OpponentUnknown2.SetActive(false);
                }
            }
            else
            {
                if (UserCap2 != null)
                {
                    UserCap2.SetActive(false);
                }
                
                if (UserUnknown2 != null)
                {
                    UserUnknown2.SetActive(true);
                }
                
                if (OpponentCap2 != null)
                {
                    OpponentCap2.SetActive(false);
                }
                
                if (OpponentUnknown2 != null)
                {
                    OpponentUnknown2.SetActive(true);
                }
            }
            
            if (Round2OpponentProxy != null)
            {
                Round2OpponentProxy.text = string.Empty;
            }

            if (UserCap3 != null)
            {
                UserCap3.SetActive(false);
            }
            
            if (UserUnknown3 != null)
            {
                UserUnknown3.SetActive(true);
            }
            
            if (OpponentCap3 != null)
            {
                OpponentCap3.SetActive(false);
            }
            
            if (OpponentUnknown3 != null)
            {
                OpponentUnknown3.SetActive(true);
            }
            
            if (Round3OpponentProxy != null)
            {
                Round3OpponentProxy.text = string.Empty;
            }

            if (UserCap4 != null)
            {
                UserCap4.SetActive(false);
            }
            
            if (UserUnknown4 != null)
            {
                UserUnknown4.SetActive(true);
            }
            
            if (OpponentCap4 != null)
            {
                OpponentCap4.SetActive(false);
            }
            
            if (OpponentUnknown4 != null)
            {
                OpponentUnknown4.SetActive(true);
            }
            
            if (Round4OpponentProxy != null)
            {
                Round4OpponentProxy.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Sets the reward caption and a difficulty rating. delta is the tournament's opponent division
    /// rank minus the player's effective progression division. Above 1 is HARDEST, 1 is HARD, 0 is
    /// MEDIUM, -1 is EASY and below -1 is EASIEST. For example, opponents at 6 and the player at 5
    /// give delta 1, which is HARD.
    /// </summary>
    void PopulateRewardsArea(BracketTournamentData btd)
    {
        if (RewardsDescriptionLabelProxy != null)
        {
            RewardsDescriptionLabelProxy.text = Strings.GetString("WIN ALL FOUR ROUNDS TO EARN THIS REWARD!");
        }

        if (DifficultyTitleLabelProxy != null)
        {
            DifficultyTitleLabelProxy.text = Strings.GetString("DIFFICULTY:");
        }

        // The configuration is looked up here from btd, separately from Set, so this does not
        // depend on the title label being assigned.
        BracketTournament bt = AppManager.Instance.Configuration.BracketTournaments.GetByID(btd.BracketTournamentId);

        int delta;

        if (bt != null)
        {
            delta = bt.DivisionRankIDOpponents - AppManager.Instance.UserData.GetEffectiveProgressionDivisionForCompetitions();
        }
        else
        {
            // With no configuration found, delta 2 falls in the HARDEST band.
            delta = 2;
        }

        bool isEasiest = false;
        bool isEasy = false;
        bool isMedium = false;
        bool isHard = false;
        bool isHardest = false;

        if (delta > 1)
        {
            isHardest = true;
        }
        else if (delta == 1)
        {
            isHard = true;
        }
        else if (delta == 0)
        {
            isMedium = true;
        }
        else if (delta == -1)
        {
            isEasy = true;
        }
        else
        {
            isEasiest = true;
        }

        if (SuperHardIcon != null)
        {
            SuperHardIcon.SetActive(isHardest);
        }

        if (HardIcon != null)
        {
            HardIcon.SetActive(isHard);
        }

        if (MediumIcon != null)
        {
            MediumIcon.SetActive(isMedium);
        }

        if (EasyIcon != null)
        {
            EasyIcon.SetActive(isEasy);
        }

        if (SuperEasyIcon != null)
        {
            SuperEasyIcon.SetActive(isEasiest);
        }

        if (DifficultyLabelProxy != null)
        {
            if (isHardest)
            {
                DifficultyLabelProxy.text = Strings.GetString("HARDEST");
            }
            else if (isHard)
            {
                DifficultyLabelProxy.text = Strings.GetString("HARD");
            }
            else if (isMedium)
            {
                DifficultyLabelProxy.text = Strings.GetString("MEDIUM");
            }
            else if (isEasy)
            {
                DifficultyLabelProxy.text = Strings.GetString("EASY");
            }
            else if (isEasiest)
            {
                DifficultyLabelProxy.text = Strings.GetString("EASIEST");
            }
        }
    }

    /// <summary>
    /// Acts only for the pending or in-progress statuses. For any other status, only the slide
    /// sound plays. Every game path ends by loading gameplay from the main menu once the game data
    /// is ready.
    /// </summary>
    public void GameButtonAction()
    {
        AppManager.Instance.GameSoundManager.PlayUISlide();
        
        EBracketTournamentStatus bts = BracketTournamentStatus.GetBracketTournamentStatus();
        
		switch (bts)
        {
            case EBracketTournamentStatus.NotInTournament:
                break;
            case EBracketTournamentStatus.NeedGameCreated:
            case EBracketTournamentStatus.GameInProgress:
            {
                // Reads the user's stored bracket data, not the data passed to Set, and RoundIndex
                // picks the round being played. A null round does nothing.
                BracketTournamentRoundData btrd = AppManager.Instance.UserData.BracketTournamentData.GetRoundDataFromIndex(AppManager.Instance.UserData.BracketTournamentData.RoundIndex);

                if (btrd != null)
                {
                    // A game ID whose game is still in the game list resumes that game. A missing
                    // ID, or a game no longer in the list, starts a new tournament game for the
                    // round.
                    if (btrd.GameID != BracketTournamentRoundData.NoGameID)
                    {
                        GameMetaData gmd = AppManager.Instance.UserData.GameList.Get(btrd.GameID);
                        if (gmd != null)
                        {
                            GameActions.GameActions.LoadGame(gmd, (GameData gameData) =>
                            {
                                Loading.LoadGameplay(gameData, Loading.LoadFrom.MAINMENU);
                            });
                        }
                        else
                        {
                            TournamentActions.StartBracketTournamentGame(btrd, (GameData gameData) =>
                            {
                                Loading.LoadGameplay(gameData, Loading.LoadFrom.MAINMENU);
                            });
                        }
                    }
                    else
                    {
                        TournamentActions.StartBracketTournamentGame(btrd, (GameData gameData) =>
                                                                     {
                            Loading.LoadGameplay(gameData, Loading.LoadFrom.MAINMENU);
                        });
                    }
                }
                break;
            }
            case EBracketTournamentStatus.ReadyToCollectReward:
                break;
        }
    }

    /// <summary>
    /// Collection goes through the user's bracket data. The panel changes only when the callback
    /// below runs.
    /// </summary>
    public void CollectRewardAction()
    {
        AppManager.Instance.UserData.BracketTournamentData.CollectRewards(BracketTournamentRewardCollectedCallback);
    }
    
    /// <summary>
    /// Shows the reward dialog, clears the free-agent award on the first reward, and refreshes the
    /// menus. It then calls Set with the current user data, so the status read inside Set picks the
    /// new layout.
    /// </summary>
    private void BracketTournamentRewardCollectedCallback(RewardData[] rewards)
    {
        ShellManager.Instance.ShowDialogGeneralRewardsAcquired(new List<RewardData>(rewards), null);

        if (rewards != null && rewards.Length > 0)
        {
            rewards[0].FreeAgentIDAwardedToLocalUser = null;   
        }

        ShellManager.Instance.RefreshMenusAfterRewardAwarded();
        
        ShellManager.Instance.RefreshCompeteTournamentsMenu();

        Set(AppManager.Instance.UserData.BracketTournamentData, _action);
    }

    public void ForceJoinTournamentMenu()
    {
        // just need to deactivate the what's up tournament section in the CompeteTournament menu
        AppManager.Instance.UserData.BracketTournamentData.PostTourneyMenuDismissed = true;
        // Only the BracketTournamentData attribute is saved, so the dismissed flag persists
        // without writing other user fields.
        Persistence.User.SetAttributes(AppManager.Instance.UserData, new List<String> { "BracketTournamentData" }, null);

        ShellManager.Instance.RefreshCompeteTournamentsMenu();
    }

    /// <summary>
    /// idx is an index into rewards, not a slot number. Out-of-range indices and non-mystery-box
    /// rewards do nothing.
    /// </summary>
    void RewardPressed(int idx)
    {
        if (rewards.Length > idx && rewards[idx].IsMysteryBox())
        {
            //hook up mystery box info to reward and display
            MysteryBox mb = AppManager.Instance.Configuration.MysteryBoxes.FindByID(rewards[idx].MysteryBoxID);
            
            ShellManager.Instance.ShowMysteryBoxInfo(mb, null);
        }
    }

    /// <summary>
    /// The first slot shows rewards[1] when there are three or more rewards, because of the swap in
    /// BuildRewardUI. Otherwise it shows rewards[0].
    /// </summary>
    public void Reward1Pressed()
    {
        RewardPressed(rewards.Length <= 2 ? 0 : 1);
    }

    /// <summary>
    /// The second slot shows rewards[0] after the swap, or rewards[1] with two or fewer rewards.
    /// With a single reward, the range check makes this do nothing.
    /// </summary>
    public void Reward2Pressed()
    {
        RewardPressed(rewards.Length > 2 ? 0 : 1);
    }
    
    /// <summary>
    /// The third slot is never swapped. With fewer than three rewards, the range check makes this
    /// do nothing.
    /// </summary>
    public void Reward3Pressed()
    {
        RewardPressed(2);
    }
}
