using UnityEngine;

/// <summary>
/// Moves between the menus and a game: keeps which scene is being loaded.
/// </summary>
public static class Loading
{
    public enum LoadFrom
    {
        MAINMENU
    }

    private static string sceneToLoad;
    private static int requestFrame;

    /// <summary>
    /// Makes game the active game and loads the Gameplay scene, which plays it.
    /// </summary>
    public static void LoadGameplay(GameData game, LoadFrom from)
    {
        AppManager.Instance.ActiveGame = game;
        sceneToLoad = "Gameplay";
        requestFrame = Time.frameCount;
        Application.LoadLevel(sceneToLoad);
    }

    /// <summary>
    /// The scene asked for, until it is loaded; null when no load is under way.
    /// </summary>
    public static string GetSceneToLoad()
    {
        // A level asked for is built at the end of that frame.
        if (sceneToLoad != null && Time.frameCount > requestFrame && Application.loadedLevelName == sceneToLoad)
        {
            sceneToLoad = null;
        }
        return sceneToLoad;
    }
}
