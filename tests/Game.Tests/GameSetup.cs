using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests take turns in it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh engine with the app manager up and the shipped data loaded through LoadConfigs, as the
/// Boot scene does it.
/// </summary>
static class GameSetup
{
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
}
