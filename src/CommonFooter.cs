/*
 * Keeps the footer bar in step with the current user and routes its navigation taps. Every frame
 * while AppManager holds user data, Update rewrites the name, win and loss labels, the rank icon,
 * the helmet and initial colours, the help markers and the settings badge. Each navigation handler
 * passes the tap to ShellManager, and most also call SetActiveBackground so the matching tab looks
 * selected.
 */
using UnityEngine;

using Zenmetor.Localization;

/// <summary>
/// Controls the Common Footer.
/// </summary>
public class CommonFooter : ShellMenu
{
	/// <summary>
	/// Paired by index with InactiveBackgrounds, so tab i is selected by showing
	/// ActiveBackgrounds[i] and hiding InactiveBackgrounds[i]. SetActiveBackground indexes both
	/// arrays directly, and the handlers pass indices 0 to 5, so each array needs at least six
	/// entries.
	/// </summary>
	public GameObject[] ActiveBackgrounds;
	public GameObject[] InactiveBackgrounds;

	public BadgeItem SettingsBadge;
	
	public LocalizedLabelProxy UserNameLabelProxy;
	public LocalizedLabelProxy WinsTitleLabelProxy;
	public LocalizedLabelProxy WinsNumberLabelProxy;
	public LocalizedLabelProxy LossesTitleLabelProxy;
	public LocalizedLabelProxy LossesNumberLabelProxy;
	public LocalizedLabelProxy UserFirstInitialLabelProxy;
	public UISprite RankIconSprite;
	public UISprite HelmetBase;
	public UISprite HelmetBill;
	
	[HideInInspector]
	public GameObject helpItemGames;
	[HideInInspector]
	public GameObject helpItemStore;
	[HideInInspector]
	public GameObject helpItemChangeName;
	[HideInInspector]
	public GameObject helpItemStats;
	
	public GameObject CompeteButtonChosen;
	public GameObject CompeteButtonNotChosen;
	public GameObject CompeteButtonLocked;
	
	/// <summary>
	/// Initialize the object.
	/// </summary>
	public override void Init()
	{
		base.Init();
		
		SetActiveBackground(0);
	}
	
	/// <summary>
	/// When the game object is updated.
	/// </summary>
	private void Update()
	{
		// Until user data exists nothing in the footer is touched. After that, every label is
		// rewritten on every frame, not only when its value changes.
		if (AppManager.Instance.UserData != null)
		{
			UserData userData = AppManager.Instance.UserData;
			
			if (UserNameLabelProxy != null)
			{
				if (userData.Name != null)
				{
					UserNameLabelProxy.text = userData.Name.ToUpper();
				}
				else
				{
					UserNameLabelProxy.text = string.Empty;
				}
			}
			
			if (WinsTitleLabelProxy != null)
			{
				WinsTitleLabelProxy.text = Strings.GetString("WINS");
			}
			
			if (WinsNumberLabelProxy != null)
			{
				WinsNumberLabelProxy.text = string.Empty + userData.UserStatData.OverallWins;
			}
			
			if (LossesTitleLabelProxy != null)
			{
				LossesTitleLabelProxy.text = Strings.GetString("LOSSES");
			}
			
			if (LossesNumberLabelProxy != null)
			{
				LossesNumberLabelProxy.text = string.Empty + userData.UserStatData.OverallLosses;
			}
				
			if (RankIconSprite != null)
			{
				// The icon only changes when getByRank finds a division for the user's
				// DivisionRank. If it returns null, the sprite keeps its previous name.
				ProgressionDivision division = AppManager.Instance.Configuration.ProgressionDivisions.getByRank(userData.UserProgressionData.DivisionRank);
				if (division != null)
				{
					RankIconSprite.spriteName = division.IconName;
				}
			}
	
			if (UserFirstInitialLabelProxy != null)
			{
				string colorAsString = userData.ActiveUniform.HomeUniform.PrimaryLightColor;
	
				if (colorAsString == null)
				{
					// If the uniform has no light colour, the string "0xffffff" is passed to
					// UniformData.StringToColor instead.
					colorAsString = "0xffffff";
				}
				Color32 color = UniformData.StringToColor(colorAsString);
				
				UserFirstInitialLabelProxy.color = color;
				// Substring(0, 1) needs at least one character, so a null or empty name leaves the
				// initial blank.
				if (!string.IsNullOrEmpty(userData.Name))
				{
					UserFirstInitialLabelProxy.text = string.Empty + userData.Name.Substring(0, 1).ToUpper();
				}
				else
				{
					UserFirstInitialLabelProxy.text = string.Empty;
				}
			}
			
			if (HelmetBase != null && HelmetBill != null)
			{
				string colorAsString = userData.ActiveUniform.HomeUniform.PrimaryDarkColor;

				Color32 color = UniformData.StringToColor(colorAsString);
				HelmetBase.color = color;
				HelmetBill.color = color;
			}
			
			// Check if user needs help with anything
			bool needsHelpBonusGame = userData.DoesUserNeedBonusGameHelp();
			bool needsHelpDraftPick = userData.DoesUserNeedDraftPickHelp();
			bool needsHelpMysteryBox = userData.DoesUserNeedMysteryBoxHelp();
			bool needsHelpFranchisePlayer = userData.DoesUserNeedFranchisePlayerHelp();
			bool needsHelpChangeName = userData.DoesUserNeedChangeNameHelp();
			bool needsHelpCollectAchievements = userData.DoesUserNeedCollectAchievementsHelp();
			
			// The help markers follow a fixed priority: bonus game help comes first, then store
			// help (draft pick, franchise player or mystery box), then change-name help, then
			// achievement help. Each branch turns one marker on and the other three off, and the
			// last branch hides all four, so at most one marker is ever visible. For example, a
			// user who needs both change-name and achievement help sees only the change-name
			// marker.
			if (needsHelpBonusGame)
			{
				if (helpItemGames != null)
				{
					helpItemGames.SetActive(true);
				}
				
				if (helpItemStore != null)
				{
					helpItemStore.SetActive(false);
				}
				
				if (helpItemChangeName != null)
				{
					helpItemChangeName.SetActive(false);
				}
				
				if (helpItemStats != null)
				{
					helpItemStats.SetActive(false);
				}
			}
			else if (needsHelpDraftPick || needsHelpFranchisePlayer || needsHelpMysteryBox)
			{
				if (helpItemStore != null)
				{
					helpItemStore.SetActive(true);
				}
				
				if (helpItemGames != null)
				{
					helpItemGames.SetActive(false);
				}
				
				if (helpItemChangeName != null)
				{
					helpItemChangeName.SetActive(false);
				}
				
				if (helpItemStats != null)
				{
					helpItemStats.SetActive(false);
				}
			}
			else if (needsHelpChangeName)
			{
				if (helpItemGames != null)
				{
					helpItemGames.SetActive(false);
				}
				
				if (helpItemStore != null)
				{
					helpItemStore.SetActive(false);
				}
				
				if (helpItemChangeName != null)
				{
					helpItemChangeName.SetActive(true);
				}
				
				if (helpItemStats != null)
				{
					helpItemStats.SetActive(false);
				}
			}
			else if (needsHelpCollectAchievements)
			{
				if (helpItemGames != null)
				{
					helpItemGames.SetActive(false);
				}
				
				if (helpItemStore != null)
				{
					helpItemStore.SetActive(false);
				}
				
				if (helpItemChangeName != null)
				{
					helpItemChangeName.SetActive(false);
				}
				
				if (helpItemStats != null)
				{
					helpItemStats.SetActive(true);
				}
			}
			else
			{
				if (helpItemGames != null)
				{
					helpItemGames.SetActive(false);
				}
				
				if (helpItemStore != null)
				{
					helpItemStore.SetActive(false);
				}
				
				if (helpItemChangeName != null)
				{
					helpItemChangeName.SetActive(false);
				}
				
				if (helpItemStats != null)
				{
					helpItemStats.SetActive(false);
				}
			}			
			
			CompeteButtonLocked.SetActive(false);
			
			// The badge refresh sits inside the user-data check, so with no user data the settings
			// badge keeps its last count.
			UpdateBadges();
		}
	}
	
	// Handle button tapping
	public void OnNameTapped()
	{
		// ProposeClick can refuse the tap, and when it returns false the nickname dialog is not
		// opened.
		if (!ShellManager.Instance.ProposeClick(gameObject.GetComponent<Collider>(), 1))
		{
			return;
		}
		
		ShellManager.Instance.ShowChangeNicknameDialog(false);
	}
	
	/// <summary>
	/// Handles the play button press.
	/// </summary>
	public void PlayPressed()
	{
		ShellManager.Instance.GamePressed(true);
		
		SetActiveBackground(0);
	}
	
	/// <summary>
	/// Handles the team button press.
	/// </summary>
	public void TeamPressed()
	{
		ShellManager.Instance.TeamPressed();
		
		SetActiveBackground(1);
	}
	
	/// <summary>
	/// Handles the compete button press.
	/// </summary>
	public void CompetePressed()
	{
		ShellManager.Instance.CompetePressed();
		
		// Compete uses index 5, the highest tab index used by these handlers.
		SetActiveBackground(5);
	}
	
	/// <summary>
	/// Handles the clubs button press.
	/// </summary>
	public void ClubsPressed()
	{
		// Clubs, trades and mystery boxes do not call SetActiveBackground, so the tab that was
		// highlighted before stays highlighted after these taps.
		ShellManager.Instance.ClubsPressed(false);
	}
	
	/// <summary>
	/// Handles the store button press.
	/// </summary>
	public void StorePressed()
	{
		ShellManager.Instance.StorePressed();
		
		SetActiveBackground(2);    

		AppManager.PlayHavenContentRequest("store_launch", "store_launch");
	}
	
	/// <summary>
	/// Handles the trades button press.
	/// </summary>
	public void TradesPressed()
	{
		ShellManager.Instance.TradesPressed (false);
	}

	/// <summary>
	/// Handles the mystery boxes button press.
	/// </summary>
	public void MysteryBoxesPressed()
	{
		ShellManager.Instance.MysteryBoxesPressed (false, false);
	}
	
	/// <summary>
	/// Handles the stats button press.
	/// </summary>
	public void StatsPressed()
	{
		ShellManager.Instance.StatsPressed();
	
		SetActiveBackground(3);
	}
	
	/// <summary>
	/// Handles the settings button press.
	/// </summary>
	public void SettingsPressed()
	{
		ShellManager.Instance.SettingsPressed();
		
		SetActiveBackground(4);
	}
	
	/// <summary>
	/// Sets the active background.
	/// </summary>
	/// <param name="index">Index.</param>
	public void SetActiveBackground(int index)
	{
		// Deactivate all backgrounds
		foreach (GameObject background in ActiveBackgrounds)
		{
			// Every tab is first reset to its unselected look, and only the requested index is
			// then swapped. For example, SetActiveBackground(2) hides every active background,
			// shows every inactive one, then shows ActiveBackgrounds[2] and hides
			// InactiveBackgrounds[2].
			background.SetActive(false);
		}
		
		// Activate all inactive backgrounds
		foreach (GameObject background in InactiveBackgrounds)
		{
			background.SetActive(true);
		}
		
		// If we are supposed to be active...
		if (ActiveBackgrounds[index] != null)
		{
			// Activate the active background
			ActiveBackgrounds[index].SetActive(true);
		}
		
		// ...and if we are not supposed to be inactive...
		if (InactiveBackgrounds[index] != null)
		{
			// Deactivate the inactive background
			InactiveBackgrounds[index].SetActive(false);
		}
	}	
	
	/// <summary>
	/// Updates the badges.
	/// </summary>
	private void UpdateBadges()
	{
		// Update the settings badge
		int badgeNum = 0;
		
		// The settings badge count is just the HelpShift notification count. A count of zero is
		// still passed to Set.
		badgeNum += Zenmetor.HelpShift.NotificationCount;
		
		// Set the actual badge
		if (SettingsBadge != null)
		{
			SettingsBadge.Set (badgeNum);
		}
	}
}
