using UnityEngine;

/// <summary>
/// The Boot scene's start-up component. Its start-up sequence (init coroutines, session, user
/// data, LoadConfigs, then the Shell scene) is a later issue; for now it holds the flag
/// AppManager.Reboot sets.
/// </summary>
public class Boot : MonoBehaviour
{
    /// <summary>
    /// Set when the app reboots itself (AppManager.Reboot) rather than starting cold.
    /// </summary>
    public static bool softReboot;
}
