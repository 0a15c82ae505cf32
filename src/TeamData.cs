/*
 * Holds one team's game state, saved through the XML serialization attributes on each member and
 * the Serializable<TeamData> base: the owning user, club, uniform, roster, lineup and pitching
 * usage, per-game pitcher decisions, stats, upgrades and game plan. The comparison methods each
 * turn two rating percentages into a signed, clamped checkmark count, and
 * HowManyOverallCheckmarksInComparison averages five of them. The starting-pitcher comparison and
 * GetPlayerOnPosition read the shared AppManager.Instance, so an active game and its player list
 * must exist before they are called.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using UnityEngine;

using FacebookAccess;

[System.Serializable]
[XmlTypeAttribute ("TeamData")]
public class TeamData : Serializable<TeamData>
{
	/// <summary>
	/// Clamp bound for every per-category comparison, so each category result lies in -80..80, and
	/// the five-way average in HowManyOverallCheckmarksInComparison stays in that range too.
	/// </summary>
	public const int iMaxCheckmarksDiffPerComparisonCategory = 80;

	
	// basically a 'user' object
	[XmlAttributeAttribute ("UserID")]
	public string UserID { get; set; }
	
	[XmlAttributeAttribute ("Name")]
	public string Name { get; set; }
	
	[XmlElementAttribute ("FacebookName")]
	public string FacebookName { get; set; }
	
	// basicallly the team object
	[XmlAttributeAttribute ("ClubName")]
	public string ClubName { get; set; }

	/// <summary>
	/// A public field rather than a property; XmlSerializer writes public fields as well, so it is
	/// saved like the properties around it.
	/// </summary>
	[XmlElementAttribute ("Uniform")]
	public UniformData Uniform;
	
	[XmlElementAttribute ("RosterData")]
	public RosterData RosterData { get; set; }
	
	[XmlAttributeAttribute ("DivisionRank")]
	public int DivisionRank { get; set; }

    // just words / ids
	[XmlAttributeAttribute ("BattingOrder")]
	public string[] BattingOrder { get; set; }
	
	[XmlAttributeAttribute ("NextBatterSlot")]
	public int NextBatterSlot { get; set; }
	
	[XmlElementAttribute ("Pitcher")]
	public string Pitcher { get; set; }
	
	[XmlElementAttribute ("UsedPitchers")]
	public string[] UsedPitchers { get; set; }
	
	[XmlElementAttribute ("UsedSubs")]
	public string[] UsedSubs { get; set; }
	
	[XmlElementAttribute ("BoxScoreOrderBatters")]
	public string[] BoxScoreOrderBatters { get; set; }
	
	[XmlElementAttribute ("BoxScoreOrderPitchers")]
	public string[] BoxScoreOrderPitchers { get; set; }
	
	[XmlElementAttribute ("CurrentPitcherInningsPitched")]
	public int CurrentPitcherInningsPitched { get; set; }
	
	[XmlElementAttribute ("CurrentPitcherRunsAllowed")]
	public int CurrentPitcherRunsAllowed { get; set; }
	
	[XmlElementAttribute ("PotentialWinningPitcher")]
	public string PotentialWinningPitcher { get; set; }
	
	[XmlElementAttribute ("PotentialLosingPitcher")]
	public string PotentialLosingPitcher { get; set; }
	
	[XmlElementAttribute ("PotentialSavePitcher")]
	public string PotentialSavePitcher { get; set; }
	
	// for strike out / walk score boosts
	[XmlAttributeAttribute ("BattingStrikeoutCredits")]
	public int BattingStrikeoutCredits { get; set; }
	
	[XmlAttributeAttribute ("BattingWalkCredits")]
	public int BattingWalkCredits { get; set; }
	
	// non-rostered key stats
	private Stats _TeamStats = new Stats();
	/// <summary>
	/// The backing field starts as an empty Stats, so a new or deserialized team without this
	/// element still has a non-null TeamStats until something assigns over it.
	/// </summary>
	[XmlElementAttribute ("TeamStats")]
	public Stats TeamStats {
		get {return _TeamStats;}
		set {_TeamStats = value;}
	}
	
	// a bunch of stats >_>
	private DictionaryOfStats _PlayerStats = new DictionaryOfStats();
	/// <summary>
	/// As with TeamStats, the backing dictionary is created up front so callers can add entries
	/// without a null check.
	/// </summary>
	[XmlElementAttribute ("PlayerStats")]
	public DictionaryOfStats PlayerStats {
		get {return _PlayerStats;}
		set {_PlayerStats = value;}
	}
	
	[XmlElementAttribute ("UpgradesOwned")]
	public UpgradesOwned UpgradesOwned { get; set; }
	
	[XmlElementAttribute ("Gameplan")]
	public Gameplan Gameplan { get; set; }
	
	// a bunch of ids needed for facebook posting
	[XmlElementAttribute ("FranchisePlayersInGame")]
	public List<string> FranchisePlayersInGame { get; set; }
	
	[XmlAttributeAttribute ("PostGameUpdate")]
	public bool PostGameUpdate { get; set; }
	
	[XmlElementAttribute ("FirstTurnUpdate")]
	public bool FirstTurnUpdate { get; set; }
	
	[XmlElementAttribute ("BattingBoostID")]
	public string BattingBoostID {get; set;}
	
	
	/// <summary>
	/// Returns positive when this team's hitting rating beats the opponent's and negative when it
	/// trails. Both teams must have a RosterData.
	/// </summary>
	public int HowManyBattingCheckmarksInComparison(TeamData teamOpponent)
	{
		float fThisTeamHittingCheckmarksPct = RosterData.GetHittingRatingCheckmarksPctOfMaxScore();
		float fOpposingTeamHittingCheckmarksPct = teamOpponent.RosterData.GetHittingRatingCheckmarksPctOfMaxScore();
		
		// Scaling by 100 turns the gap between the two percentages into checkmarks, e.g. 0.62
		// against 0.50 gives about 12.
		float fCheckmarksDiff = (fThisTeamHittingCheckmarksPct-fOpposingTeamHittingCheckmarksPct)*100f;
		
		// Clamp to the bounds, e.g. 0.95 against 0.10 gives 85, which returns 80, and the mirror
		// case returns -80.
		if (fCheckmarksDiff > iMaxCheckmarksDiffPerComparisonCategory)
		{
			return iMaxCheckmarksDiffPerComparisonCategory;
		}
		else if (fCheckmarksDiff < -iMaxCheckmarksDiffPerComparisonCategory)
		{
			return -iMaxCheckmarksDiffPerComparisonCategory;
		}
		else
		{
			// Rounding here absorbs float error such as 11.9999 from the scaling, returning 12.
			return Mathf.RoundToInt(fCheckmarksDiff);
		}
	}
	
	/// <summary>
	/// Same scale, clamp and round steps as the batting comparison, using the power rating instead.
	/// </summary>
	public int HowManyPowerCheckmarksInComparison(TeamData teamOpponent)
	{
		float fThisTeamPowerCheckmarksPct = RosterData.GetPowerRatingCheckmarksPctOfMaxScore();
		float fOpposingTeamPowerCheckmarksPct = teamOpponent.RosterData.GetPowerRatingCheckmarksPctOfMaxScore();
		
		float fCheckmarksDiff = (fThisTeamPowerCheckmarksPct-fOpposingTeamPowerCheckmarksPct)*100f;

		if (fCheckmarksDiff > iMaxCheckmarksDiffPerComparisonCategory)
		{
			return iMaxCheckmarksDiffPerComparisonCategory;
		}
		else if (fCheckmarksDiff < -iMaxCheckmarksDiffPerComparisonCategory)
		{
			return -iMaxCheckmarksDiffPerComparisonCategory;
		}
		else
		{		
			return Mathf.RoundToInt(fCheckmarksDiff);
		}
	}
	
	/// <summary>
	/// Unlike the other comparisons, this takes the game and a side flag instead of an opponent. It
	/// treats each team's first entry in BoxScoreOrderPitchers as its starter. Both teams' arrays
	/// must be non-null and non-empty, or the indexing throws.
	/// </summary>
	public int HowManyStartingPitcherCheckmarksInComparison(GameData activeGame, bool bTeamIsVisitors)
	{
		float fThisTeamStartingPitcherCheckmarksPct;
		float fOpposingTeamStartingPitcherCheckmarksPct;
		string pitcherID;

		// The flag only decides which side's starter counts as "this team", so the sign of the
		// result flips with it.
		if (bTeamIsVisitors)
		{
			pitcherID = activeGame.VisitingTeam.BoxScoreOrderPitchers[0];
			fThisTeamStartingPitcherCheckmarksPct = RosterData.GetStartingPitcherCheckmarkPctOfMaxScore(pitcherID);

			pitcherID = activeGame.HomeTeam.BoxScoreOrderPitchers[0];
			// Each starter's percentage is looked up through
			// RosterData.GetStartingPitcherCheckmarkPctOfMaxScore using that pitcher's ID.
			fOpposingTeamStartingPitcherCheckmarksPct = RosterData.GetStartingPitcherCheckmarkPctOfMaxScore(pitcherID);
		}
		else // show as if this is the home team
		{
			pitcherID = activeGame.HomeTeam.BoxScoreOrderPitchers[0];
			fThisTeamStartingPitcherCheckmarksPct = RosterData.GetStartingPitcherCheckmarkPctOfMaxScore(pitcherID);

			pitcherID = activeGame.VisitingTeam.BoxScoreOrderPitchers[0];
			fOpposingTeamStartingPitcherCheckmarksPct = RosterData.GetStartingPitcherCheckmarkPctOfMaxScore(pitcherID);
		}

		// From here the steps match the other categories: scale by 100, clamp to plus or minus 80,
		// round.
		float fCheckmarksDiff = (fThisTeamStartingPitcherCheckmarksPct-fOpposingTeamStartingPitcherCheckmarksPct)*100f;

		if (fCheckmarksDiff > iMaxCheckmarksDiffPerComparisonCategory)
		{
			return iMaxCheckmarksDiffPerComparisonCategory;
		}
		else if (fCheckmarksDiff < -iMaxCheckmarksDiffPerComparisonCategory)
		{
			return -iMaxCheckmarksDiffPerComparisonCategory;
		}
		else
		{		
			return Mathf.RoundToInt(fCheckmarksDiff);
		}
	}
	
	/// <summary>
	/// Bullpen version of the same pattern: scale the rating gap by 100, clamp, round.
	/// </summary>
	public int HowManyBullpenCheckmarksInComparion(TeamData teamOpponent)
	{
		float fThisTeamBullpenRatingCheckmarksPct = RosterData.GetBullpenRatingCheckmarksPctOfMaxScore();
		float fOpposingTeamBullpenRatingCheckmarksPct = teamOpponent.RosterData.GetBullpenRatingCheckmarksPctOfMaxScore();
		
		float fCheckmarksDiff = (fThisTeamBullpenRatingCheckmarksPct-fOpposingTeamBullpenRatingCheckmarksPct)*100f;
		
		if (fCheckmarksDiff > iMaxCheckmarksDiffPerComparisonCategory)
		{
			return iMaxCheckmarksDiffPerComparisonCategory;
		}
		else if (fCheckmarksDiff < -iMaxCheckmarksDiffPerComparisonCategory)
		{
			return -iMaxCheckmarksDiffPerComparisonCategory;
		}
		else
		{		
			return Mathf.RoundToInt(fCheckmarksDiff);
		}
		
	}
	
	/// <summary>
	/// Reads from UpgradesOwned instead of RosterData, so both teams need a non-null UpgradesOwned.
	/// </summary>
	public int HowManyUpgradeCheckmarksInComparion(TeamData teamOpponent)
	{
		float fThisTeamUpgradeCheckmarksPct = UpgradesOwned.GetUpgradesRatingCheckmarksPctOfMaxScore();
		float fOpposingTeamUpgradeCheckmarksPct = teamOpponent.UpgradesOwned.GetUpgradesRatingCheckmarksPctOfMaxScore();
		
		float fCheckmarksDiff = (fThisTeamUpgradeCheckmarksPct-fOpposingTeamUpgradeCheckmarksPct)*100f;
		
		if (fCheckmarksDiff > iMaxCheckmarksDiffPerComparisonCategory)
		{
			return iMaxCheckmarksDiffPerComparisonCategory;
		}
		else if (fCheckmarksDiff < -iMaxCheckmarksDiffPerComparisonCategory)
		{
			return -iMaxCheckmarksDiffPerComparisonCategory;
		}
		else
		{		
			return Mathf.RoundToInt(fCheckmarksDiff);
		}
	}
	
	/// <summary>
	/// Maps a fielding position to this team's player. It returns null when the position has no
	/// roster mapping or no player ID is set there.
	/// </summary>
	public PlayerData GetPlayerOnPosition(FieldingManager.DefensePosition position)
	{
		// Inactive is the "no mapping" marker. Any position not listed below, such as one outside
		// the eight fielders, leaves it set and ends in null.
		ERosterPositionType eRosterPos = ERosterPositionType.Inactive;
		switch (position)
		{
			case FieldingManager.DefensePosition.Catcher: eRosterPos = ERosterPositionType.Catcher; break;
			case FieldingManager.DefensePosition.FirstBase: eRosterPos = ERosterPositionType.FirstBase; break;
			case FieldingManager.DefensePosition.SecondBase: eRosterPos = ERosterPositionType.SecondBase; break;
			case FieldingManager.DefensePosition.ThirdBase: eRosterPos = ERosterPositionType.ThirdBase; break;
			case FieldingManager.DefensePosition.Shortstop: eRosterPos = ERosterPositionType.Shortstop; break;
			case FieldingManager.DefensePosition.RightField: eRosterPos = ERosterPositionType.RightField; break;
			case FieldingManager.DefensePosition.CenterField: eRosterPos = ERosterPositionType.CenterField; break;
			case FieldingManager.DefensePosition.LeftField: eRosterPos = ERosterPositionType.LeftField; break;
			default: break;
		}

		if(eRosterPos != ERosterPositionType.Inactive)
		{
			// The roster only stores IDs, so the full PlayerData comes from the global player
			// list.
			string strPlayerID = RosterData.GetID(eRosterPos);
			if(strPlayerID != null)
			{
				return AppManager.Instance.PlayerDataList.getByID(strPlayerID);
			}
			else
			{
				return null;
			}
		}
		else
		{
			return null;
		}
	}

	//BoxScore helper method for the comparison
	public int HowManyOverallCheckmarksInComparison(TeamData teamOpponent)
	{
		int batting = HowManyBattingCheckmarksInComparison(teamOpponent);
		int power = HowManyPowerCheckmarksInComparison(teamOpponent);
		// If the opponent is the active game's home team, this team is treated as the visitors.
		// Otherwise it is treated as home.
		int startingPitcher = HowManyStartingPitcherCheckmarksInComparison(AppManager.Instance.ActiveGame, 
		                                                                   teamOpponent.UserID == AppManager.Instance.ActiveGame.HomeTeam.UserID);
		int bullpen = HowManyBullpenCheckmarksInComparion(teamOpponent);
		int upgrades = HowManyUpgradeCheckmarksInComparion(teamOpponent);
		
		// Integer division truncates toward zero, e.g. 80+40-10+5+0 = 115 gives 23, and a sum of
		// -7 gives -1.
		int overall = (batting + power + startingPitcher + bullpen + upgrades) / 5;
		
		return overall;
	}
}
