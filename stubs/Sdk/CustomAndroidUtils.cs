// Stand-in for the game's Android bridge (CustomAndroidUtils): it makes the plugin wrappers and answers the app-checksum query.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Answers from the Java side reach the game as UnitySendMessage does: a method called by name on
/// the next frame (HandleUpdates).
/// </summary>
public class CustomAndroidUtils
{
    public static CustomAndroidUtils Instance { get; private set; }

    readonly List<KeyValuePair<string, string>> messagesToAppManager = new List<KeyValuePair<string, string>>();

    /// <summary>
    /// Set on the first frame that the main menu (ShellManager) is up.
    /// </summary>
    public bool HasReachedMainMenu { get; private set; }

    public static void Init()
    {
        if (Instance == null)
        {
            Instance = new CustomAndroidUtils();
        }
    }

    public void InitWrappers()
    {
        if (AAds_Wrapper.Instance == null)
        {
            AAds_Wrapper.Instance = new AAds_Wrapper();
        }
    }

    /// <summary>
    /// Asks for the app's checksum: the MD5 of the game's own file, answered to
    /// AppManager.OnPlayerTackle as {"md5":{"APK":[path, md5]}}.
    /// </summary>
    public void SendQueries()
    {
        string path = typeof(CustomAndroidUtils).Assembly.Location;
        string md5;
        using (MD5 hasher = MD5.Create())
        using (FileStream stream = File.OpenRead(path))
        {
            md5 = Convert.ToHexString(hasher.ComputeHash(stream)).ToLowerInvariant();
        }
        string answer = "{\"md5\":{\"APK\":[" + JsonSerializer.Serialize(path) + "," + JsonSerializer.Serialize(md5) + "]}}";
        SendMessageToAppManager("OnPlayerTackle", answer);
    }

    /// <summary>
    /// A plugin's message to AppManager's method of that name, delivered on the next frame; a method
    /// without a parameter is called without the value, as UnitySendMessage does.
    /// </summary>
    internal void SendMessageToAppManager(string methodName, string value)
    {
        messagesToAppManager.Add(new KeyValuePair<string, string>(methodName, value));
    }

    public void HandleUpdates()
    {
        if (!HasReachedMainMenu && ShellManager.Instance != null)
        {
            HasReachedMainMenu = true;
        }

        while (messagesToAppManager.Count > 0 && AppManager.Instance != null)
        {
            KeyValuePair<string, string> message = messagesToAppManager[0];
            messagesToAppManager.RemoveAt(0);
            MethodInfo method = typeof(AppManager).GetMethod(message.Key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                Debug.LogError("CustomAndroidUtils: AppManager has no method " + message.Key);
                continue;
            }
            method.Invoke(AppManager.Instance, method.GetParameters().Length == 0 ? null : new object[] { message.Value });
        }
    }
}
