/*
 * Shows the user's currency totals and the current section title in the header, and opens the
 * currency and free-stuff dialogs. Update remembers the last values it wrote, so a label is only
 * rewritten when its currency or the section name changes. It also creates the navigation help
 * marker once and shows it when the user needs help elsewhere while the secondary menu is on.
 */
using UnityEngine;

using Zenmetor.Localization;

/// <summary>
/// Controls the Common Header.
/// </summary>
public class CommonHeader : ShellMenu
{	
	public LocalizedLabelProxy SoftCurrencyProxy;
	public LocalizedLabelProxy HardCurrencyProxy;
	public LocalizedLabelProxy SectionNameProxy;
	public GameObject videoButton;
	public UnityEngine.Transform MenuNavButtonHelpLocation;
		
	private GameObject helpItem;
	private string cachedSectionName;
	/// <summary>
	/// Starting at -1 means the first frame with any other currency value writes the label.
	/// </summary>
	private long cachedSoftCurrency = -1;
	private long cachedHardCurrency = -1;

	/// <summary>
	/// The body is empty and does not call the base method, so Refresh does nothing for this
	/// header.
	/// </summary>
	public override void Refresh()
	{
	}

	/// <summary>
	/// When the game object is updated.
	/// </summary>
	private void Update()
	{
		if (AppManager.Instance.UserData != null)
		{
			UserData userData = AppManager.Instance.UserData;

			if (userData != null)
			{		
				if (SoftCurrencyProxy != null && cachedSoftCurrency != userData.SoftCurrency)
				{
					cachedSoftCurrency = userData.SoftCurrency;
					SoftCurrencyProxy.text = cachedSoftCurrency.ToString();
				}

				if (HardCurrencyProxy != null && cachedHardCurrency != userData.HardCurrency)
				{
					cachedHardCurrency = userData.HardCurrency;
					HardCurrencyProxy.text = cachedHardCurrency.ToString();
				}
				
				string name = ShellManager.Instance.SectionName;
				// A null section name leaves the label unchanged. A new name, such as a change
				// from "Store" to "Stats", is stored in the cache and written once in upper case.
				if (SectionNameProxy != null && name != null && !name.Equals(cachedSectionName))
				{
					cachedSectionName = name;
					SectionNameProxy.text = name.ToUpper();
				}
			}
			
			if (helpItem == null)
			{
				// SetupHelpItem is called on each frame until it returns an object, and that same
				// marker is reused from then on.
				helpItem = ShellManager.Instance.SetupHelpItem(MenuNavButtonHelpLocation);
			}
			
			// Check if user needs help with anything
			bool needsHelpMatchMe = userData.DoesUserNeedMatchMeHelp();
			bool needsHelpBonusGame = userData.DoesUserNeedBonusGameHelp();
			bool needsHelpDraftPick = userData.DoesUserNeedDraftPickHelp();
			bool needsHelpMysteryBox = userData.DoesUserNeedMysteryBoxHelp();
			bool needsHelpFranchisePlayer = userData.DoesUserNeedFranchisePlayerHelp();
			bool needsHelpChangeName = userData.DoesUserNeedChangeNameHelp();
			bool needsHelpCollectAchievements = userData.DoesUserNeedCollectAchievementsHelp();
			bool needsHelpUpgrades = userData.DoesUserNeedUpgradesHelp();
			bool needsHelpTrade = userData.DoesUserNeedTradeHasRequiredPlayersHelp();

			// Every branch requires SecondaryMenuOn and compares SectionName with names from
			// Strings.GetString, so SectionName must hold the same localized text. Most branches
			// show the marker when help is needed for a section other than the one on screen. The
			// change-name branch is the reverse and needs the Games section to be open. If no
			// branch matches, the marker is hidden.
			if ((needsHelpBonusGame || needsHelpMatchMe) && ShellManager.Instance.SectionName != Strings.GetString("Games") && ShellManager.Instance.SecondaryMenuOn)
			{
				if (helpItem != null)
				{
					helpItem.SetActive(true);
				}
			}
			else if ((needsHelpDraftPick || needsHelpFranchisePlayer || needsHelpUpgrades) && ShellManager.Instance.SectionName != Strings.GetString("Store") && ShellManager.Instance.SecondaryMenuOn)
			{
				if (helpItem != null)
				{
					helpItem.SetActive(true);
				}
			}
			else if (needsHelpMysteryBox && ShellManager.Instance.SectionName != Strings.GetString("Mystery Boxes") && ShellManager.Instance.SecondaryMenuOn)
			{
				if (helpItem != null)
				{
					helpItem.SetActive(true);
				}
			}
			else if (needsHelpChangeName && ShellManager.Instance.SectionName == Strings.GetString("Games") && ShellManager.Instance.SecondaryMenuOn)
			{
				if (helpItem != null)
				{
					helpItem.SetActive(true);
				}
			}
			else if (needsHelpCollectAchievements && ShellManager.Instance.SectionName != Strings.GetString("Stats") && ShellManager.Instance.SecondaryMenuOn)
			{
				if (helpItem != null)
				{
					helpItem.SetActive(true);
				}
			}
			else if (needsHelpTrade && ShellManager.Instance.SectionName != Strings.GetString("Trades") && ShellManager.Instance.SecondaryMenuOn)
			{
				if (helpItem != null)
				{
					helpItem.SetActive(true);
				}
			}
			else
			{
				if (helpItem != null)
				{
					helpItem.SetActive(false);
				}
			}
		}
	}
	
	/// <summary>
	/// Handles the buy hard currency button press.
	/// </summary>
	public void BuyHardCurrency()
	{
		// If ProposeClick rejects the tap, no analytics report, sound or dialog follows.
		if (!ShellManager.Instance.ProposeClick(gameObject.GetComponent<Collider>(), 1))
		{
			return;
		}
		
		GameAnalytics.ReportAddCurrencyButtonClicked();
		AppManager.Instance.GameSoundManager.PlayUISlide();

		IAPPopupsManager.ShowPurchaseCurrencyDialog(EDialogPurchaseCurrencyMode.HardCurrencyMode);
	}
	
	/// <summary>
	/// Handles the buy soft currency button press.
	/// </summary>
	public void BuySoftCurrency()
	{
		if (!ShellManager.Instance.ProposeClick(gameObject.GetComponent<Collider>(), 1))
		{
			return;
		}
		
		GameAnalytics.ReportAddCurrencyButtonClicked();
		AppManager.Instance.GameSoundManager.PlayUISlide();

		IAPPopupsManager.ShowPurchaseCurrencyDialog(EDialogPurchaseCurrencyMode.HardCurrencyMode);
	}

	/// <summary>
	/// Watch a Video for hard currency.
	/// </summary>
	public void WatchVideoForHardCurrency()
	{
		if (!ShellManager.Instance.ProposeClick(gameObject.GetComponent<Collider>(), 1))
		{
			return;
		}
		
		AppManager.Instance.GameSoundManager.PlayUIClick();

		// Unlike the buy handlers, this one plays the click sound and reports an important menu
		// click before it opens the free-stuff dialog.
		GameAnalytics.ReportImportantMenuClick("FreeGold", "top_menu_gold");

		IAPPopupsManager.ShowDialogGetFreeStuff(true);

	}
}
