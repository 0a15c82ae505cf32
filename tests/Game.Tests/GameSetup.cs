using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests take turns in it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game the way the host does, on a fresh engine.
/// </summary>
static class GameSetup
{
    /// <summary>
    /// The app manager up and the shipped data loaded through LoadConfigs, as the Boot scene does it.
    /// </summary>
    public static AppManager StartWithData()
    {
        PlayerLoop.Reset();
        AppManager.Instance = null;
        GameObject app = new GameObject("AppManager");
        AppManager manager = app.AddComponent<AppManager>();
        LoadConfigs loader = app.AddComponent<LoadConfigs>();
        manager.LoadConfigs = loader;
        loader.StartCoroutine(loader.Load());
        PlayerLoop.RunUntil(() => manager.PlayerDataList != null && manager.BadWords != null, 60);
        return manager;
    }

    /// <summary>
    /// A new device: its own data folder, so its own device id and PlayerPrefs.
    /// </summary>
    public static string NewDevice()
    {
        string folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        UseDevice(folder);
        return folder;
    }

    public static void UseDevice(string folder)
    {
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", folder);
        PlayerPrefs.Reload();
    }

    /// <summary>
    /// Runs frames until done holds; the test fails when it does not within ten seconds of game time.
    /// </summary>
    public static void Run(Func<bool> done)
    {
        Assert.True(PlayerLoop.RunUntil(done, 600));
    }

    /// <summary>
    /// The name of the dialog that is open, or null.
    /// </summary>
    public static string OpenDialog()
    {
        ShellDialog dialog = UnityEngine.Object.FindObjectOfType<ShellDialog>();
        return dialog == null ? null : dialog.name;
    }

    /// <summary>
    /// Waits for the dialog of that name, then taps its first button.
    /// </summary>
    public static void Tap(string dialogName)
    {
        Run(() => OpenDialog() == dialogName);
        UnityEngine.Object.FindObjectOfType<ShellDialog>().GetComponentInChildren<UIButton>().Click();
        PlayerLoop.Frame();
    }

    /// <summary>
    /// Reads the user's balances again from the server, as the game does after a purchase.
    /// </summary>
    public static void RefreshCurrencies()
    {
        bool refreshed = false;
        GameActions.UserActions.RefreshCurrencies(() => refreshed = true);
        Run(() => refreshed);
    }

    /// <summary>
    /// The booted user takes the computer team of that division rank as its own, saved on the server.
    /// </summary>
    public static void GiveTeam(int rank)
    {
        UserData user = AppManager.Instance.UserData;
        UserData team = AppManager.Instance.Configuration.PlayoffRosters.Items[rank];
        user.RosterData = team.RosterData;
        user.UpgradesOwned = team.UpgradesOwned;
        user.Gameplan = team.Gameplan;
        user.ActiveUniform = team.ActiveUniform;
        user.UserProgressionData.DivisionRank = rank;
        bool saved = false;
        GameActions.StoreActions.SaveAttributes(new List<string> { "RosterData", "UpgradesOwned", "Gameplan", "ActiveUniformID", "UserProgressionData" }, () => saved = true);
        Run(() => saved);
    }

    /// <summary>
    /// Loads the Boot scene against the server at statusUrl and runs frames until the main menu
    /// is up or the boot has stopped; true when the main menu is up.
    /// </summary>
    public static bool Boot(string statusUrl)
    {
        // The server client counts the requests it has out; those of the world being left are
        // answered (or fail) first, so the count starts right.
        PlayerLoop.RunUntil(() => GameServer.GameServerManager.Instance.ActiveRequests == 0, 600);
        Environment.SetEnvironmentVariable("GAME_STATUS_URL", statusUrl);
        PlayerLoop.Reset();
        AppManager.Instance = null;
        Scenes.Register();
        Application.LoadLevel("Boot");
        return RunUntilMenuUp();
    }

    public static bool RunUntilMenuUp()
    {
        bool up = PlayerLoop.RunUntil(() => MenuUp() || Stopped(), 60 * 30);
        PlayerLoop.Frame();
        return up && MenuUp();
    }

    static bool MenuUp()
    {
        return ShellManager.Instance != null && !ShellManager.Instance.IsLoading();
    }

    static bool Stopped()
    {
        return AppManager.Instance != null && AppManager.Instance.GameStatus != null && AppManager.Instance.GameStatus.ErrorCode != 0;
    }
}
