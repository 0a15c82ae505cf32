using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Zenmetor.Localization;

/// <summary>
/// Runs the main menu (Shell scene): which section and menu are on screen, the section's
/// secondary menu, taps, help markers, and the dialogs open over the menus.
/// </summary>
public class ShellManager : MonoBehaviour
{
    public static ShellManager Instance;

    /// <summary>
    /// Every menu of the shell, the ones always on screen included.
    /// </summary>
    public ShellMenu[] Menus = new ShellMenu[0];

    public GameObject HelpItemPrefab;

    /// <summary>
    /// The help markers made by SetupHelpItem, and those of them on screen (updated each frame).
    /// </summary>
    public List<GameObject> helpItemInstanceList = new List<GameObject>();
    public List<GameObject> helpItemVisibilityList = new List<GameObject>();

    private readonly List<ShellDialog> openedDialogs = new List<ShellDialog>();
    private bool loading = true;
    private int clickBlockedUntilFrame;

    /// <summary>
    /// The title of the open section, localised, as the common header shows it.
    /// </summary>
    public string SectionName { get; private set; }

    /// <summary>
    /// Whether the open section shows its secondary menu (its ShellHeader).
    /// </summary>
    public bool SecondaryMenuOn { get; private set; }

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

    private IEnumerator Start()
    {
        // The user's games (the list is refreshed incrementally) and leagues as the server has them
        // now, so that a game made since the menus were last up is found.
        int loads = 2;
        Persistence.Game.GetUserGames(AppManager.Instance.UserData.GameList, status => loads--);
        GameActions.LeagueActions.RefreshLeagues(ok => loads--);
        while (loads > 0)
        {
            yield return null;
        }
        foreach (ShellMenu menu in Menus)
        {
            if (menu != null)
            {
                menu.Init();
            }
        }
        Open("Games", "Games", true);
        loading = false;
    }

    private void Update()
    {
        helpItemInstanceList.RemoveAll(item => item == null);
        helpItemVisibilityList.Clear();
        foreach (GameObject item in helpItemInstanceList)
        {
            if (item.activeInHierarchy)
            {
                helpItemVisibilityList.Add(item);
            }
        }
    }

    /// <summary>
    /// True until the menus have been set up.
    /// </summary>
    public bool IsLoading()
    {
        return loading;
    }

    /// <summary>
    /// Lets one tap through at a time: refused while loading, on a disabled collider, and for
    /// frames frames after the last tap let through.
    /// </summary>
    public bool ProposeClick(Collider collider, int frames)
    {
        if (loading || (collider != null && !collider.enabled) || Time.frameCount < clickBlockedUntilFrame)
        {
            return false;
        }
        clickBlockedUntilFrame = Time.frameCount + frames;
        return true;
    }

    /// <summary>
    /// Makes a hidden help marker at location; null while there is no marker or location.
    /// </summary>
    public GameObject SetupHelpItem(Transform location)
    {
        if (HelpItemPrefab == null || location == null)
        {
            return null;
        }
        GameObject item = Instantiate(HelpItemPrefab);
        item.transform.parent = location;
        item.transform.localPosition = Vector3.zero;
        item.SetActive(false);
        helpItemInstanceList.Add(item);
        return item;
    }

    /// <summary>
    /// A user who has not tried the tutorial plays the tutorial game instead.
    /// </summary>
    public void GamePressed(bool showSecondaryMenu)
    {
        if (!AppManager.Instance.UserData.UserStatData.HasTriedTutorial)
        {
            GameActions.GameActions.CreateTutorialGame(AppManager.Instance.Configuration.TutorialUserData, game => Loading.LoadGameplay(game, Loading.LoadFrom.MAINMENU));
            return;
        }
        Open("Games", "Games", showSecondaryMenu);
    }

    public void TeamPressed()
    {
        Open("Team", "Team", true);
    }

    public void TeamCustomizePressed()
    {
        Open("Team", "TeamCustomize", true);
    }

    public void CompetePressed()
    {
        Open("Compete", "Compete", true);
    }

    public void CompetePrimePressed()
    {
        Open("Compete", "CompetePrime", true);
    }

    public void CompeteLeaguesPressed()
    {
        Open("Compete", "CompeteLeagues", true);
    }

    public void CompeteTournamentsPressed()
    {
        Open("Compete", "CompeteTournaments", true);
    }

    public void CompeteDailyPressed()
    {
        Open("Compete", "CompeteDaily", true);
    }

    public void CompeteWeeklyPressed()
    {
        Open("Compete", "CompeteWeekly", true);
    }

    public void CompeteAllTimePressed()
    {
        Open("Compete", "CompeteAllTime", true);
    }

    public void ClubsPressed(bool showSecondaryMenu)
    {
        Open("Clubs", "Clubs", showSecondaryMenu);
    }

    public void ClubEventsPressed()
    {
        Open("Clubs", "ClubEvents", true);
    }

    public void StorePressed()
    {
        Open("Store", "Store", true);
    }

    public void DraftPicksPressed()
    {
        Open("Store", "DraftPicks", true);
    }

    public void FreeAgentsPressed()
    {
        Open("Store", "FreeAgents", true);
    }

    public void FranchisePressed()
    {
        Open("Store", "Franchise", true);
    }

    public void StoreUpgradesPressed()
    {
        Open("Store", "StoreUpgrades", true);
    }

    public void StoreUniformsPressed()
    {
        Open("Store", "StoreUniforms", true);
    }

    public void ConsumablesPressed()
    {
        Open("Store", "Consumables", true);
    }

    public void StoreThreePlayerPacksPressed()
    {
        Open("Store", "StoreThreePlayerPacks", true);
    }

    public void StadiumInvestmentPressed()
    {
        Open("Money Tree", "StadiumInvestment", true);
    }

    public void EndorsementInvestmentPressed()
    {
        Open("Money Tree", "EndorsementInvestment", true);
    }

    public void TradesPressed(bool showSecondaryMenu)
    {
        Open("Trades", "Trades", showSecondaryMenu);
    }

    /// <summary>
    /// refresh redraws the menu even when it is already on screen.
    /// </summary>
    public void MysteryBoxesPressed(bool showSecondaryMenu, bool refresh)
    {
        Open("Mystery Boxes", "MysteryBoxes", showSecondaryMenu);
        if (refresh)
        {
            RefreshMenu("MysteryBoxes");
        }
    }

    public void StatsPressed()
    {
        Open("Stats", "Stats", true);
    }

    public void SettingsPressed()
    {
        Open("Settings", "Settings", true);
    }

    /// <summary>
    /// Redraws every menu on screen.
    /// </summary>
    public void RefreshMenusAfterRewardAwarded()
    {
        foreach (ShellMenu menu in Menus)
        {
            if (menu != null && menu.gameObject.activeInHierarchy)
            {
                menu.Refresh();
            }
        }
    }

    public void RefreshCompeteTournamentsMenu()
    {
        RefreshMenu("CompeteTournaments");
    }

    public void UpdateMenusAfterLeaguesListChange()
    {
        RefreshMenu("CompeteLeagues");
    }

    /// <summary>
    /// Shows the user's nickname in a field; Save gives the server the one typed, and once the
    /// server's user takes it the name is marked changed. mandatory leaves out the button that
    /// closes it.
    /// </summary>
    public void ShowChangeNicknameDialog(bool mandatory)
    {
        UserData userData = AppManager.Instance.UserData;
        ShellDialog dialog = ShellDialog.Open(openedDialogs, "ChangeNickname", userData.Name, null);
        UIInput field = new GameObject("NicknameInput").AddComponent<UIInput>();
        field.transform.parent = dialog.transform;
        field.value = userData.Name;
        dialog.AddButton("SaveButton", () => Persistence.User.SetNickname(userData, field.value, status =>
        {
            if (status == GameServer.ResponseStatus.NO_ERROR)
            {
                userData.MiscUserData.HasChangedName = true;
                Persistence.User.SetAttributes(userData, new List<string> { "MiscUserData" }, null);
            }
        }));
        if (!mandatory)
        {
            dialog.AddButton("CloseButton", null);
        }
    }

    /// <summary>
    /// callback hears true from the dialog's button, false when the dialog is closed from outside.
    /// </summary>
    public void ShowDialogGeneralRewardsAcquired(List<RewardData> rewards, Action<bool> callback)
    {
        ShellDialog.Open(openedDialogs, "GeneralRewardsAcquired", ShellDialog.RewardsText(rewards), callback).AddButton("OkButton", null);
    }

    public void ShowErrorMessageDialog(string message, Action onClose)
    {
        ShellDialog.Open(openedDialogs, "ErrorMessage", message, null).AddButton("OkButton", onClose);
    }

    public void ShowMoneyTreeEndorsementAcquiredDialog(MoneyTreeEndorsement endorsement)
    {
        ShellDialog.Open(openedDialogs, "MoneyTreeEndorsementAcquired", endorsement.ID, null).AddButton("OkButton", null);
    }

    public void ShowMoneyTreeStadiumAcquiredDialog(MoneyTreeStadium stadium, bool fromReward)
    {
        ShellDialog.Open(openedDialogs, "MoneyTreeStadiumAcquired", stadium.Name, null).AddButton("OkButton", null);
    }

    public void ShowMysteryBoxInfo(MysteryBox mysteryBox, Action onClose)
    {
        ShellDialog.Open(openedDialogs, "MysteryBoxInfo", mysteryBox.ID, null).AddButton("OkButton", onClose);
    }

    /// <summary>
    /// Closes the newest dialog, or all of them.
    /// </summary>
    public void CloseOpenedDialog(bool all)
    {
        ShellDialog.Close(openedDialogs, all);
    }

    /// <summary>
    /// Shows the named menu and the section's ShellHeader (when showSecondaryMenu), hides the
    /// other named menus, and enters the ones that come on screen.
    /// </summary>
    private void Open(string section, string menuName, bool showSecondaryMenu)
    {
        SectionName = Strings.GetString(section);
        SecondaryMenuOn = showSecondaryMenu;

        foreach (ShellMenu menu in Menus)
        {
            if (menu == null || string.IsNullOrEmpty(menu.MenuName))
            {
                continue;
            }

            bool show = menu is ShellHeader ? menu.MenuName == section && showSecondaryMenu : menu.MenuName == menuName;
            if (show && !menu.IsEntered)
            {
                menu.gameObject.SetActive(true);
                menu.OnEnter();
            }
            else if (!show)
            {
                if (menu.IsEntered)
                {
                    menu.OnExit();
                }
                menu.gameObject.SetActive(false);
            }
        }
    }

    private void RefreshMenu(string menuName)
    {
        foreach (ShellMenu menu in Menus)
        {
            if (menu != null && menu.MenuName == menuName)
            {
                menu.Refresh();
            }
        }
    }
}
