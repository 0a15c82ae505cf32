using System;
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
    public static void NewDevice()
    {
        string folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", folder);
        PlayerPrefs.Reload();
    }

    /// <summary>
    /// Loads the Boot scene against the server at statusUrl and runs frames until the main menu
    /// is up or the boot has stopped; true when the main menu is up.
    /// </summary>
    public static bool Boot(string statusUrl)
    {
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
