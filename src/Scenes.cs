/*
 * Builds the game's four scenes in code. Register pairs each scene name with a builder, and each
 * builder creates GameObjects, adds components and fills their fields with children made by small
 * helpers. Child is the base helper: it makes a named child object and returns the requested
 * component, adding it when the object lacks one. Group, Badge, PlayerCard, BracketRound,
 * TournamentStandings and Button are all built on Child. NotificationPrefab and PrefabChild
 * instead load their objects from Resources by path. Several lookups rely on names given by
 * earlier steps, so the order of steps and the name strings must stay in step.
 */
using UnityEngine;

using GarvaZo.Core;

/// <summary>
/// The game's scenes. Scene files are engine assets; here each scene is the code that builds the
/// objects it holds and wires their fields, registered with the engine under the scene's name.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each call pairs a scene name with a builder that takes no arguments and returns nothing, so
    /// everything a scene holds lives only in the objects that builder creates.
    /// </summary>
    public static void Register()
    {
        Application.RegisterLevel("Boot", BuildBoot);
        Application.RegisterLevel("Shell", BuildShell);
        Application.RegisterLevel("Gameplay", BuildGameplay);
        Application.RegisterLevel("FieldVisualsNight", BuildFieldVisualsNight);
    }

    static void BuildBoot()
    {
        // AppManager and LoadConfigs share one object, so the app reaches its config loader as a
        // component beside it.
        GameObject appObject = new GameObject("AppManager");
        AppManager app = appObject.AddComponent<AppManager>();
        app.LoadConfigs = appObject.AddComponent<LoadConfigs>();
        // These two managers are made with new rather than added to an object.
        app.OutfitManager = new PlayerOutfitManager();
        app.GameSoundManager = new GameSoundManager();
        // Each font gets its own child object under AppManager, named RegularFont and BoldFont.
        app.RegularFont = Child<UIFont>(appObject, "RegularFont");
        app.BoldFont = Child<UIFont>(appObject, "BoldFont");

        // Boot gets its own top-level object, separate from AppManager, made after the app's
        // fields are filled.
        new GameObject("Boot").AddComponent<Boot>();
    }

    static void BuildShell()
    {
        // The ShellManager is created first because SetupHelpItem is called on it for the footer's
        // buttons further down, and its Menus field is filled at the end.
        GameObject shellObject = new GameObject("Shell");
        ShellManager shell = shellObject.AddComponent<ShellManager>();
        shellObject.AddComponent<IAPPopupsManager>();
        NotificationsManager notifications = shellObject.AddComponent<NotificationsManager>();
        notifications.TieredSpenderNotificationPrefab = NotificationPrefab("Prefabs/TieredSpenderNotification");
        notifications.StadiumUpdatePrefab = NotificationPrefab("Prefabs/StadiumUpdate");
        // Unlike the notification prefabs, the help item prefab is loaded as is, with no
        // components added; it is set before the SetupHelpItem calls below.
        shell.HelpItemPrefab = (GameObject)Resources.Load("Prefabs/HelpItem", typeof(GameObject));

        CommonHeader header = Child<CommonHeader>(shellObject, "CommonHeader");
        header.SoftCurrencyProxy = Child<LocalizedLabelProxy>(header.gameObject, "SoftCurrency");
        header.HardCurrencyProxy = Child<LocalizedLabelProxy>(header.gameObject, "HardCurrency");
        header.SectionNameProxy = Child<LocalizedLabelProxy>(header.gameObject, "SectionName");
        // Made directly instead of with Group because the field holds a Transform; the next line
        // parents it to the header, as Child would.
        header.MenuNavButtonHelpLocation = new GameObject("MenuNavButtonHelpLocation").transform;
        header.MenuNavButtonHelpLocation.parent = header.transform;
        // The two buy buttons are not kept; only the video button's object is stored, in
        // videoButton.
        Button(header.gameObject, "BuyHardCurrencyButton", header, "BuyHardCurrency");
        Button(header.gameObject, "BuySoftCurrencyButton", header, "BuySoftCurrency");
        header.videoButton = Button(header.gameObject, "VideoButton", header, "WatchVideoForHardCurrency").gameObject;

        CommonFooter footer = Child<CommonFooter>(shellObject, "CommonFooter");
        // Six paired backgrounds: index i gets ActiveBackground i and InactiveBackground i, from
        // ActiveBackground0 to ActiveBackground5, each stored as its GameObject.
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
        // Each string is both the footer's handler and the button's name with Button appended, so
        // PlayPressed gives a child PlayPressedButton whose tap calls the footer's PlayPressed.
        foreach (string handler in new[] { "OnNameTapped", "PlayPressed", "TeamPressed", "CompetePressed", "ClubsPressed", "StorePressed", "TradesPressed", "MysteryBoxesPressed", "StatsPressed", "SettingsPressed" })
        {
            Button(footer.gameObject, handler + "Button", footer, handler);
        }
        // Find looks up the buttons made by the loop above by their built names, so these lines
        // must stay after that loop and match its strings; Transform.Find returns null for a name
        // with no such child.
        footer.helpItemGames = shell.SetupHelpItem(footer.transform.Find("PlayPressedButton"));
        footer.helpItemStore = shell.SetupHelpItem(footer.transform.Find("StorePressedButton"));
        footer.helpItemChangeName = shell.SetupHelpItem(footer.transform.Find("OnNameTappedButton"));
        footer.helpItemStats = shell.SetupHelpItem(footer.transform.Find("StatsPressedButton"));

        CompeteHeader compete = Child<CompeteHeader>(shellObject, "CompeteHeader");
        compete.MenuName = "Compete";
        // Three tabs, each getting one BadgeManager; concatenating an enum value gives its member
        // name, so the children are named PRIMEBadge, LEAGUEBadge and TOURNAMENTBadge.
        EventConfig.EventType[] tabs = { EventConfig.EventType.PRIME, EventConfig.EventType.LEAGUE, EventConfig.EventType.TOURNAMENT };
        compete.badges = new BadgeManager[tabs.Length];
        for (int i = 0; i < tabs.Length; i++)
        {
            compete.badges[i] = Child<BadgeManager>(compete.gameObject, tabs[i] + "Badge");
            compete.badges[i].EventType = tabs[i];
            // Each badge manager holds a BadgeItem child named Badge, with its own Count label.
            compete.badges[i].Badge = Badge(compete.badges[i].gameObject, "Badge");
        }
        // Same naming as the footer: LeaguesPressed becomes LeaguesPressedButton, which calls the
        // compete header's LeaguesPressed.
        foreach (string handler in new[] { "PrimePressed", "LeaguesPressed", "TournamentsPressed", "DailyPressed", "WeeklyPressed", "AllTimePressed" })
        {
            Button(compete.gameObject, handler + "Button", compete, handler);
        }

        CompeteTournamentsMenu tournaments = Child<CompeteTournamentsMenu>(shellObject, "CompeteTournaments");
        tournaments.MenuName = "CompeteTournaments";
        tournaments.StandingsItem = TournamentStandings(tournaments.gameObject, "TournamentStandingsItem");
        tournaments.JoinButtonsRoot = Group(tournaments.gameObject, "JoinButtons");

        // Only these four are given to the shell as menus; the IAP and notification managers are
        // components on the shell object but are not listed.
        shell.Menus = new ShellMenu[] { header, footer, compete, tournaments };
    }

    static void BuildGameplay()
    {
        // HUD and Gameplay are separate top-level objects; the HUD is filled first, apart from its
        // exit button.
        GameObject hudObject = new GameObject("HUD");
        HUDController hud = hudObject.AddComponent<HUDController>();
        hud.playerInfo = Child<HUDPlayerInfo>(hudObject, "PlayerInfo");
        // BatterInfoRoot is the BatterInfo child's object; the batter's name and position labels
        // go under it, while Speed sits directly under PlayerInfo.
        hud.playerInfo.BatterInfoRoot = Child<Transform>(hud.playerInfo.gameObject, "BatterInfo").gameObject;
        hud.playerInfo.BatterNameLabelProxy = Child<LocalizedLabelProxy>(hud.playerInfo.BatterInfoRoot, "BatterName");
        hud.playerInfo.BatterPositionLabelProxy = Child<LocalizedLabelProxy>(hud.playerInfo.BatterInfoRoot, "BatterPosition");
        hud.playerInfo.SpeedLabelProxy = Child<LocalizedLabelProxy>(hud.playerInfo.gameObject, "Speed");
        hud.ScoreboardDimmer = Child<Transform>(hudObject, "ScoreboardDimmer").gameObject;
        hud.PlayResultLabelProxy = Child<LocalizedLabelProxy>(hudObject, "PlayResult");
        // Each root is the label's own object, not a parent of it, so showing or hiding a root
        // shows or hides just that label.
        hud.PlayResultRoot = hud.PlayResultLabelProxy.gameObject;
        hud.TextLabelProxy = Child<LocalizedLabelProxy>(hudObject, "Text");
        hud.TextRoot = hud.TextLabelProxy.gameObject;
        hud.SmallTextLabelProxy = Child<LocalizedLabelProxy>(hudObject, "SmallText");
        hud.SmallTextRoot = hud.SmallTextLabelProxy.gameObject;

        GameObject gameplayObject = new GameObject("Gameplay");
        GameplayManager gameplay = gameplayObject.AddComponent<GameplayManager>();
        // The exit button is wired only here, after GameplayManager exists, because its tap
        // targets that manager's ExitPressed.
        hud.ExitButton = Button(hudObject, "ExitButton", gameplay, "ExitPressed").gameObject;
        // BaseballSim shares the Gameplay object with its manager, while the fielding and camera
        // managers are children.
        gameplay.baseballSim = gameplayObject.AddComponent<BaseballSim>();
        gameplay.fieldingManager = Child<FieldingManager>(gameplayObject, "FieldingManager");
        gameplay.cameraManager = Child<CameraManager>(gameplayObject, "CameraManager");
        gameplay.AudioBackgroundCrowd = Child<AudioSource>(gameplayObject, "AudioBackgroundCrowd");
        gameplay.AudioCrowdBigCheer = Child<AudioSource>(gameplayObject, "AudioCrowdBigCheer");
        gameplay.AudioCrowdMediumCheer = Child<AudioSource>(gameplayObject, "AudioCrowdMediumCheer");
        gameplay.AudioCrowdSmallCheer = Child<AudioSource>(gameplayObject, "AudioCrowdSmallCheer");
        gameplay.AudioCrowdBoo = Child<AudioSource>(gameplayObject, "AudioCrowdBoo");
        gameplay.AudioCrowdGroan = Child<AudioSource>(gameplayObject, "AudioCrowdGroan");
        gameplay.AudioCrowdSurprise = Child<AudioSource>(gameplayObject, "AudioCrowdSurprise");
    }

    /// <summary>
    /// The night field: lights and stands, which are art, so an empty object.
    /// </summary>
    static void BuildFieldVisualsNight()
    {
        // The object is not kept in a variable; it only needs to exist under its name.
        new GameObject("FieldVisualsNight");
    }

    /// <summary>
    /// A new child object holding a component of type T.
    /// </summary>
    static T Child<T>(GameObject parent, string name) where T : Component
    {
        // The name given becomes the child's object name, which the later Transform.Find calls
        // rely on.
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        // For Transform, which every GameObject has, GetComponent returns it and nothing is added;
        // for other types a new object has none, so the component is added and the result cast
        // back to T.
        return child.GetComponent<T>() ?? (T)child.AddComponent(typeof(T));
    }

    /// <summary>
    /// A notification prefab, hidden until NotificationsManager brings it in: the title, the tier or
    /// level (with its area) and the amounts before and after.
    /// </summary>
    static GameObject NotificationPrefab(string path)
    {
        // path must name a GameObject asset under a Resources folder; Load returns null otherwise.
        GameObject prefab = (GameObject)Resources.Load(path, typeof(GameObject));
        prefab.AddComponent<UINotification>();
        // Every prefab made here, StadiumUpdate included, gets both UINotification and
        // TieredSpenderNotification and the same five parts.
        TieredSpenderNotification notification = prefab.AddComponent<TieredSpenderNotification>();
        // Part paths extend the prefab's path, so for Prefabs/StadiumUpdate the title is loaded
        // from Prefabs/StadiumUpdate/Title.
        notification.TitleLabelProxy = PrefabChild<LocalizedLabelProxy>(prefab, path + "/Title");
        notification.LevelRoot = PrefabChild<Transform>(prefab, path + "/Level").gameObject;
        // The level label is a part of the Level part, so it is parented to LevelRoot and its path
        // runs through Level.
        notification.LevelLabelProxy = PrefabChild<LocalizedLabelProxy>(notification.LevelRoot, path + "/Level/Label");
        notification.MoneyPrevLabelProxy = PrefabChild<LocalizedLabelProxy>(prefab, path + "/MoneyPrev");
        notification.MoneyNewLabelProxy = PrefabChild<LocalizedLabelProxy>(prefab, path + "/MoneyNew");
        // Deactivated after wiring, so the prefab stays hidden until NotificationsManager brings
        // it in.
        prefab.SetActive(false);
        return prefab;
    }

    /// <summary>
    /// A part of a prefab holding a component of type T: like the prefab, an object loaded from
    /// Resources (a blank placeholder, as art is missing), not in the scene.
    /// </summary>
    static T PrefabChild<T>(GameObject parent, string path) where T : Component
    {
        // Loads the object from its Resources path rather than creating one, then parents it as
        // Child does.
        GameObject child = (GameObject)Resources.Load(path, typeof(GameObject));
        child.transform.parent = parent.transform;
        return child.GetComponent<T>() ?? (T)child.AddComponent(typeof(T));
    }

    /// <summary>
    /// A new empty child object, for an area or a marker that is only shown and hidden.
    /// </summary>
    static GameObject Group(GameObject parent, string name)
    {
        // This call never adds a component, since every object already has a Transform.
        return Child<Transform>(parent, name).gameObject;
    }

    /// <summary>
    /// The standings of the user's bracket tournament: title, collect and join-new areas, the game
    /// of the current round with its play button, the four bracket rounds, and the rewards with
    /// the difficulty.
    /// </summary>
    static TournamentStandingsItem TournamentStandings(GameObject parent, string name)
    {
        // Each area below is an empty group, so it can be shown or hidden on its own.
        TournamentStandingsItem item = Child<TournamentStandingsItem>(parent, name);
        item.TournamentTitleLabelProxy = Child<LocalizedLabelProxy>(item.gameObject, "TournamentTitle");

        item.CollectArea = Group(item.gameObject, "CollectArea");
        item.CollectYouWonLabelProxy = Child<LocalizedLabelProxy>(item.CollectArea, "CollectYouWon");
        // The button is made under CollectArea, and its label is a Label child of the button
        // itself; a tap calls the item's CollectRewardAction.
        item.CollectButtonLabelProxy = Child<LocalizedLabelProxy>(Button(item.CollectArea, "CollectButton", item, "CollectRewardAction").gameObject, "Label");

        item.JoinNewTournamentArea = Group(item.gameObject, "JoinNewTournamentArea");
        item.PreviousResultsLabelProxy = Child<LocalizedLabelProxy>(item.JoinNewTournamentArea, "PreviousResults");
        // Same layout as the collect button, with the tap calling ForceJoinTournamentMenu on the
        // item.
        item.JoinNewTournamentLabelProxy = Child<LocalizedLabelProxy>(Button(item.JoinNewTournamentArea, "JoinNewTournamentButton", item, "ForceJoinTournamentMenu").gameObject, "Label");

        item.GameItemArea = Group(item.gameObject, "GameItemArea");
        // The opponent's logo nests three levels deep: GameItemArea, then the game item, then
        // OpponentLogo with its helmet sprites and initial.
        GameSinglePlayerTournamentItem game = Child<GameSinglePlayerTournamentItem>(item.GameItemArea, "GameSinglePlayerTournamentItem");
        game.OpponentNameLabelProxy = Child<LocalizedLabelProxy>(game.gameObject, "OpponentName");
        game.ScoreLabelProxy = Child<LocalizedLabelProxy>(game.gameObject, "Score");
        game.OpponentLogo = Child<TeamLogoItem>(game.gameObject, "OpponentLogo");
        game.OpponentLogo.HelmetBase = Child<UISprite>(game.OpponentLogo.gameObject, "HelmetBase");
        game.OpponentLogo.HelmetBill = Child<UISprite>(game.OpponentLogo.gameObject, "HelmetBill");
        game.OpponentLogo.InitialLabelProxy = Child<LocalizedLabelProxy>(game.OpponentLogo.gameObject, "Initial");
        // The play button sits under the game object, but its tap calls the standings item's
        // GameButtonAction, not a handler on the game item.
        Button(game.gameObject, "PlayButton", item, "GameButtonAction");
        item.gameSinglePlayerTournamentItem = game;

        item.BracketsArea = Group(item.gameObject, "BracketsArea");
        // BracketRound makes the UserCap and OpponentCap children that the Find calls below depend
        // on; the round name and opponent labels are extra children added here to each round.
        item.tsbr1 = BracketRound(item.BracketsArea, "Round1");
        item.Round1LabelProxy = Child<LocalizedLabelProxy>(item.tsbr1.gameObject, "RoundName");
        item.Round1OpponentProxy = Child<LocalizedLabelProxy>(item.tsbr1.gameObject, "Opponent");
        item.UserCap1 = item.tsbr1.transform.Find("UserCap").gameObject;
        item.OpponentCap1 = item.tsbr1.transform.Find("OpponentCap").gameObject;
        item.tsbr2 = BracketRound(item.BracketsArea, "Round2");
        item.Round2LabelProxy = Child<LocalizedLabelProxy>(item.tsbr2.gameObject, "RoundName");
        item.Round2OpponentProxy = Child<LocalizedLabelProxy>(item.tsbr2.gameObject, "Opponent");
        item.UserCap2 = item.tsbr2.transform.Find("UserCap").gameObject;
        item.OpponentCap2 = item.tsbr2.transform.Find("OpponentCap").gameObject;
        // Round 1 has no unknown markers; rounds 2 to 4 each get UserUnknown and OpponentUnknown
        // groups.
        item.UserUnknown2 = Group(item.tsbr2.gameObject, "UserUnknown");
        item.OpponentUnknown2 = Group(item.tsbr2.gameObject, "OpponentUnknown");
        item.tsbr3 = BracketRound(item.BracketsArea, "Round3");
        item.Round3LabelProxy = Child<LocalizedLabelProxy>(item.tsbr3.gameObject, "RoundName");
        item.Round3OpponentProxy = Child<LocalizedLabelProxy>(item.tsbr3.gameObject, "Opponent");
        item.UserCap3 = item.tsbr3.transform.Find("UserCap").gameObject;
        item.OpponentCap3 = item.tsbr3.transform.Find("OpponentCap").gameObject;
        item.UserUnknown3 = Group(item.tsbr3.gameObject, "UserUnknown");
        item.OpponentUnknown3 = Group(item.tsbr3.gameObject, "OpponentUnknown");
        item.tsbr4 = BracketRound(item.BracketsArea, "Round4");
        item.Round4LabelProxy = Child<LocalizedLabelProxy>(item.tsbr4.gameObject, "RoundName");
        item.Round4OpponentProxy = Child<LocalizedLabelProxy>(item.tsbr4.gameObject, "Opponent");
        item.UserCap4 = item.tsbr4.transform.Find("UserCap").gameObject;
        item.OpponentCap4 = item.tsbr4.transform.Find("OpponentCap").gameObject;
        item.UserUnknown4 = Group(item.tsbr4.gameObject, "UserUnknown");
        item.OpponentUnknown4 = Group(item.tsbr4.gameObject, "OpponentUnknown");

        item.RewardsArea = Group(item.gameObject, "RewardsArea");
        item.RewardsDescriptionLabelProxy = Child<LocalizedLabelProxy>(item.RewardsArea, "RewardsDescription");
        item.DifficultyTitleLabelProxy = Child<LocalizedLabelProxy>(item.RewardsArea, "DifficultyTitle");
        item.DifficultyLabelProxy = Child<LocalizedLabelProxy>(item.RewardsArea, "Difficulty");
        // Five difficulty icons, one group each, from SuperHardIcon down to SuperEasyIcon.
        item.SuperHardIcon = Group(item.RewardsArea, "SuperHardIcon");
        item.HardIcon = Group(item.RewardsArea, "HardIcon");
        item.MediumIcon = Group(item.RewardsArea, "MediumIcon");
        item.EasyIcon = Group(item.RewardsArea, "EasyIcon");
        item.SuperEasyIcon = Group(item.RewardsArea, "SuperEasyIcon");
        // Two single-reward cards: the large one is hidden at once, while the small one stays
        // active and is shared with the first reward slot below.
        item.SingleRewardPlayerItemRoot = Group(item.RewardsArea, "SingleRewardPlayer");
        item.SingleRewardPlayerItem = PlayerCard(item.SingleRewardPlayerItemRoot, "PlayerItem");
        item.SingleRewardPlayerItemRoot.SetActive(false);
        item.SingleRewardPlayerItemRootSmall = Group(item.RewardsArea, "SingleRewardPlayerSmall");
        item.SingleRewardPlayerItemSmall = PlayerCard(item.SingleRewardPlayerItemRootSmall, "PlayerItem");
        // Three reward slots, named Reward1 to Reward3 from i + 1, whose buttons call
        // Reward1Pressed to Reward3Pressed on the item.
        item.RewardItems = new RewardItem[3];
        for (int i = 0; i < item.RewardItems.Length; i++)
        {
            RewardItem reward = Child<RewardItem>(item.RewardsArea, "Reward" + (i + 1));
            reward.RewardRoot = Group(reward.gameObject, "Reward");
            reward.QuantityLabelProxy = Child<LocalizedLabelProxy>(reward.RewardRoot, "Quantity");
            reward.NameLabelProxy = Child<LocalizedLabelProxy>(reward.RewardRoot, "Name");
            // The first slot shows a player reward on the small single card (the item swaps it in).
            reward.FreeAgentRoot = i == 0 ? item.SingleRewardPlayerItemRootSmall : Group(reward.gameObject, "FreeAgent");
            reward.FreeAgent = i == 0 ? item.SingleRewardPlayerItemSmall : PlayerCard(reward.FreeAgentRoot, "PlayerItem");
            // Every slot's button is named Button but sits under its own slot object, so the names
            // do not clash.
            Button(reward.gameObject, "Button", item, "Reward" + (i + 1) + "Pressed");
            item.RewardItems[i] = reward;
        }
        return item;
    }

    /// <summary>
    /// One bracket round: the user's and the opponent's caps (helmet and initial), their lines to
    /// the next round, and the score.
    /// </summary>
    static TournamentStandingsBracketRound BracketRound(GameObject parent, string name)
    {
        // Each cap is an empty group holding an Initial label and three helmet sprites; the
        // standings item finds the caps by these names.
        TournamentStandingsBracketRound round = Child<TournamentStandingsBracketRound>(parent, name);
        GameObject userCap = Group(round.gameObject, "UserCap");
        round.UserInitialLabelProxy = Child<LocalizedLabelProxy>(userCap, "Initial");
        round.UserHelmetBase = Child<UISprite>(userCap, "HelmetBase");
        round.UserHelmetBill = Child<UISprite>(userCap, "HelmetBill");
        round.UserHelmetTop = Child<UISprite>(userCap, "HelmetTop");
        GameObject opponentCap = Group(round.gameObject, "OpponentCap");
        round.OpponentInitialLabelProxy = Child<LocalizedLabelProxy>(opponentCap, "Initial");
        round.OpponentHelmetBase = Child<UISprite>(opponentCap, "HelmetBase");
        round.OpponentHelmetBill = Child<UISprite>(opponentCap, "HelmetBill");
        round.OpponentHelmetTop = Child<UISprite>(opponentCap, "HelmetTop");
        round.UserAdvanceToNextRoundLine = Group(round.gameObject, "UserAdvanceToNextRoundLine");
        round.OpponentAdvanceToNextRoundLine = Group(round.gameObject, "OpponentAdvanceToNextRoundLine");
        round.RoundScoreLabelProxy = Child<LocalizedLabelProxy>(round.gameObject, "RoundScore");
        return round;
    }

    /// <summary>
    /// A player card: name, position and a star rating with five full and five half stars.
    /// </summary>
    static PlayerItem PlayerCard(GameObject parent, string name)
    {
        PlayerItem player = Child<PlayerItem>(parent, name);
        player.NameLabelProxy = Child<LocalizedLabelProxy>(player.gameObject, "Name");
        player.PositionLabelProxy = Child<LocalizedLabelProxy>(player.gameObject, "Position");
        player.StarRatingItem = Child<StarRating>(player.gameObject, "StarRating");
        // Both arrays hold five; index i of each is the Star i or HalfStar i group, e.g. Star0 and
        // HalfStar0 for the first star.
        player.StarRatingItem.Stars = new GameObject[5];
        player.StarRatingItem.HalfStars = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            player.StarRatingItem.Stars[i] = Group(player.StarRatingItem.gameObject, "Star" + i);
            player.StarRatingItem.HalfStars[i] = Group(player.StarRatingItem.gameObject, "HalfStar" + i);
        }
        return player;
    }

    /// <summary>
    /// A badge is a BadgeItem child with a Count label under it.
    /// </summary>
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
        // handler is a method name held in a string, so renaming that method on the target breaks
        // the tap without a compile error.
        button.onClick.Add(new EventDelegate(target, handler));
        return button;
    }
}
