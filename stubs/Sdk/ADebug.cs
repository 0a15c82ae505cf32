// Stand-in for the Android plugins' debug logger (ADebug), which writes through the engine's log.
using UnityEngine;

/// <summary>
/// Logging of the Android plugins, on in debug builds.
/// </summary>
public static class ADebug
{
    public static bool IsBuildDebug()
    {
        return Debug.isDebugBuild;
    }

    public static void Log(string message)
    {
        Debug.Log(message);
    }

    public static void LogError(string message)
    {
        Debug.LogError(message);
    }
}
