using UnityEngine;

using System;

using System.Collections.Generic;

using GameServer;

using GarvaZo.Core;

using Zenmetor.Localization;

/// <summary>
/// Controls the Compete Header.
/// </summary>
public class CompeteHeader : ShellHeader
{
	/// <summary>
	/// Entries may be null; OnEnter skips them.
	/// </summary>
	public BadgeManager[] badges;
	
	/// <summary>
	/// Initialize the object.
	/// </summary>
	public override void Init()
	{
		base.Init();

	}
	
	/// <summary>
	/// Called when the game object is entered.
	/// </summary>
	public override void OnEnter()
	{
		base.OnEnter();
		
		BadgeManager badge = null;
		for (int ii = 0; ii < badges.Length; ii++)
		{
			badge = badges[ii];
			if (badge != null)
			{
				// Badges are refreshed on each entry, not just once at Init.
				badge.RefreshBadge();
			}
		}
	}
	
	#region Menu Functions
	
	/// <summary>
	/// Handles the prime button press.
	/// </summary>
	private void PrimePressed()
	{
		// Records the active event as viewed only when its type matches this tab and it has not
		// already been recorded, so the save is sent once per event.
		EventDefinition activeEvent = AppManager.Instance.Configuration.EventsList.GetActiveEvent();
		if (activeEvent != null && activeEvent.IsType(EventConfig.EventType.PRIME) && activeEvent.GetEventID() != AppManager.Instance.UserData.MiscUserData.LastViewedClubEventIDCompeteMenuBadge)
		{
			AppManager.Instance.UserData.MiscUserData.LastViewedClubEventIDCompeteMenuBadge = activeEvent.GetEventID();
			// The save is sent without waiting; its response is ignored, so a failed save leaves
			// the local value changed anyway.
			Persistence.User.SetAttributes(AppManager.Instance.UserData, new List<String>(new String[] { "MiscUserData" }), delegate(GameServer.ResponseStatus response) { });
		}
		
		// Navigates whether or not the event was recorded.
		ShellManager.Instance.CompetePrimePressed();
	}
	
	/// <summary>
	/// Handles the leagues button press.
	/// </summary>
	private void LeaguesPressed()
	{
		EventDefinition activeEvent = AppManager.Instance.Configuration.EventsList.GetActiveEvent();
		if (activeEvent != null && activeEvent.IsType(EventConfig.EventType.LEAGUE) && activeEvent.GetEventID() != AppManager.Instance.UserData.MiscUserData.LastViewedClubEventIDCompeteMenuBadge)
		{
			// The same last-viewed field is shared by prime, league and tournament events.
			AppManager.Instance.UserData.MiscUserData.LastViewedClubEventIDCompeteMenuBadge = activeEvent.GetEventID();
			Persistence.User.SetAttributes(AppManager.Instance.UserData, new List<String>(new String[] { "MiscUserData" }), delegate(GameServer.ResponseStatus response) { });
		}
		
		ShellManager.Instance.CompeteLeaguesPressed();
	}
	
	/// <summary>
	/// Handles the tournaments button press.
	/// </summary>
	private void TournamentsPressed()
	{
		EventDefinition activeEvent = AppManager.Instance.Configuration.EventsList.GetActiveEvent();
		if (activeEvent != null && activeEvent.IsType(EventConfig.EventType.TOURNAMENT) && activeEvent.GetEventID() != AppManager.Instance.UserData.MiscUserData.LastViewedClubEventIDCompeteMenuBadge)
		{
			AppManager.Instance.UserData.MiscUserData.LastViewedClubEventIDCompeteMenuBadge = activeEvent.GetEventID();
			Persistence.User.SetAttributes(AppManager.Instance.UserData, new List<String>(new String[] { "MiscUserData" }), delegate(GameServer.ResponseStatus response) { });
		}
		
		ShellManager.Instance.CompeteTournamentsPressed();
	}
	
	/// <summary>
	/// Handles the daily button press.
	/// </summary>
	private void DailyPressed()
	{
		// Daily, weekly and all-time tabs do not touch the last-viewed event.
		ShellManager.Instance.CompeteDailyPressed();
	}
	
	/// <summary>
	/// Handles the weekly button press.
	/// </summary>
	private void WeeklyPressed()
	{
		ShellManager.Instance.CompeteWeeklyPressed();
	}
	
	/// <summary>
	/// Handles the all time button press.
	/// </summary>
	private void AllTimePressed()
	{
		ShellManager.Instance.CompeteAllTimePressed();
	}
	
	#endregion
}
