using UnityEngine;

using GarvaZo.Core;

/// <summary>
/// The game's scenes. Scene files are engine assets; here each scene is the code that builds the
/// objects it holds and wires their fields, registered with the engine under the scene's name.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Application.RegisterLevel("Boot", BuildBoot);
        Application.RegisterLevel("Shell", BuildShell);
    }

    static void BuildBoot()
    {
        GameObject appObject = new GameObject("AppManager");
        AppManager app = appObject.AddComponent<AppManager>();
        app.LoadConfigs = appObject.AddComponent<LoadConfigs>();
        app.OutfitManager = new PlayerOutfitManager();
        app.GameSoundManager = new GameSoundManager();
        app.RegularFont = Child<UIFont>(appObject, "RegularFont");
        app.BoldFont = Child<UIFont>(appObject, "BoldFont");

        new GameObject("Boot").AddComponent<Boot>();
    }

    static void BuildShell()
    {
        GameObject shellObject = new GameObject("Shell");
        ShellManager shell = shellObject.AddComponent<ShellManager>();
        shellObject.AddComponent<IAPPopupsManager>();
        shellObject.AddComponent<NotificationsManager>();
        shell.HelpItemPrefab = (GameObject)Resources.Load("Prefabs/HelpItem", typeof(GameObject));

        CommonHeader header = Child<CommonHeader>(shellObject, "CommonHeader");
        header.SoftCurrencyProxy = Child<LocalizedLabelProxy>(header.gameObject, "SoftCurrency");
        header.HardCurrencyProxy = Child<LocalizedLabelProxy>(header.gameObject, "HardCurrency");
        header.SectionNameProxy = Child<LocalizedLabelProxy>(header.gameObject, "SectionName");
        header.MenuNavButtonHelpLocation = new GameObject("MenuNavButtonHelpLocation").transform;
        header.MenuNavButtonHelpLocation.parent = header.transform;
        Button(header.gameObject, "BuyHardCurrencyButton", header, "BuyHardCurrency");
        Button(header.gameObject, "BuySoftCurrencyButton", header, "BuySoftCurrency");
        header.videoButton = Button(header.gameObject, "VideoButton", header, "WatchVideoForHardCurrency").gameObject;

        CommonFooter footer = Child<CommonFooter>(shellObject, "CommonFooter");
        footer.ActiveBackgrounds = new GameObject[6];
        footer.InactiveBackgrounds = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            footer.ActiveBackgrounds[i] = Child<Transform>(footer.gameObject, "ActiveBackground" + i).gameObject;
            footer.InactiveBackgrounds[i] = Child<Transform>(footer.gameObject, "InactiveBackground" + i).gameObject;
        }
        footer.SettingsBadge = Badge(footer.gameObject, "SettingsBadge");
        footer.UserNameLabelProxy = Child<LocalizedLabelProxy>(footer.gameObject, "UserName");
        footer.WinsTitleLabelProxy = Child<LocalizedLabelProxy>(footer.gameObject, "WinsTitle");
        footer.WinsNumberLabelProxy = Child<LocalizedLabelProxy>(footer.gameObject, "WinsNumber");
        footer.LossesTitleLabelProxy = Child<LocalizedLabelProxy>(footer.gameObject, "LossesTitle");
        footer.LossesNumberLabelProxy = Child<LocalizedLabelProxy>(footer.gameObject, "LossesNumber");
        footer.UserFirstInitialLabelProxy = Child<LocalizedLabelProxy>(footer.gameObject, "UserFirstInitial");
        footer.RankIconSprite = Child<UISprite>(footer.gameObject, "RankIcon");
        footer.HelmetBase = Child<UISprite>(footer.gameObject, "HelmetBase");
        footer.HelmetBill = Child<UISprite>(footer.gameObject, "HelmetBill");
        footer.CompeteButtonChosen = Child<Transform>(footer.gameObject, "CompeteButtonChosen").gameObject;
        footer.CompeteButtonNotChosen = Child<Transform>(footer.gameObject, "CompeteButtonNotChosen").gameObject;
        footer.CompeteButtonLocked = Child<Transform>(footer.gameObject, "CompeteButtonLocked").gameObject;
        foreach (string handler in new[] { "OnNameTapped", "PlayPressed", "TeamPressed", "CompetePressed", "ClubsPressed", "StorePressed", "TradesPressed", "MysteryBoxesPressed", "StatsPressed", "SettingsPressed" })
        {
            Button(footer.gameObject, handler + "Button", footer, handler);
        }

        CompeteHeader compete = Child<CompeteHeader>(shellObject, "CompeteHeader");
        compete.MenuName = "Compete";
        EventConfig.EventType[] tabs = { EventConfig.EventType.PRIME, EventConfig.EventType.LEAGUE, EventConfig.EventType.TOURNAMENT };
        compete.badges = new BadgeManager[tabs.Length];
        for (int i = 0; i < tabs.Length; i++)
        {
            compete.badges[i] = Child<BadgeManager>(compete.gameObject, tabs[i] + "Badge");
            compete.badges[i].EventType = tabs[i];
            compete.badges[i].Badge = Badge(compete.badges[i].gameObject, "Badge");
        }
        foreach (string handler in new[] { "PrimePressed", "LeaguesPressed", "TournamentsPressed", "DailyPressed", "WeeklyPressed", "AllTimePressed" })
        {
            Button(compete.gameObject, handler + "Button", compete, handler);
        }

        shell.Menus = new ShellMenu[] { header, footer, compete };
    }

    /// <summary>
    /// A new child object holding a component of type T.
    /// </summary>
    static T Child<T>(GameObject parent, string name) where T : Component
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child.GetComponent<T>() ?? (T)child.AddComponent(typeof(T));
    }

    static BadgeItem Badge(GameObject parent, string name)
    {
        BadgeItem badge = Child<BadgeItem>(parent, name);
        badge.CountLabelProxy = Child<LocalizedLabelProxy>(badge.gameObject, "Count");
        return badge;
    }

    /// <summary>
    /// A button whose tap calls the target's handler of that name.
    /// </summary>
    static UIButton Button(GameObject parent, string name, MonoBehaviour target, string handler)
    {
        UIButton button = Child<UIButton>(parent, name);
        button.gameObject.AddComponent<Collider>();
        button.onClick.Add(new EventDelegate(target, handler));
        return button;
    }
}
