using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The progress indicator shown while a request is out, and the popups of failed requests: retry,
/// restart, and the searches for an opponent that found nobody.
/// </summary>
public static class NetworkPopupsManager
{
    private static readonly List<ShellDialog> openPopups = new List<ShellDialog>();

    private static GameObject networkProgress;

    public static void ShowNetworkProgress()
    {
        if (networkProgress == null)
        {
            networkProgress = new GameObject("NetworkProgress");
        }
    }

    public static void HideNetworkProgress()
    {
        if (networkProgress != null)
        {
            UnityEngine.Object.Destroy(networkProgress);
            networkProgress = null;
        }
    }

    /// <summary>
    /// The popup's button runs retry (a null retry only closes it).
    /// </summary>
    public static void ShowNetworkRetry(Action retry)
    {
        ShellDialog.Open(openPopups, "NetworkRetry", null, null).AddButton("RetryButton", retry);
    }

    public static void ShowNetworkRestart()
    {
        ShellDialog.Open(openPopups, "NetworkRestart", null, null).AddButton("RestartButton", () => AppManager.Instance.Reboot());
    }

    public static void ShowNicknameNotFound(string nickname)
    {
        ShellDialog.Open(openPopups, "NicknameNotFound", nickname, null).AddButton("OkButton", null);
    }

    public static void ShowRandomMatchSearchFailed(Action onClose)
    {
        ShellDialog.Open(openPopups, "RandomMatchSearchFailed", null, null).AddButton("OkButton", onClose);
    }

    public static void ShowRematchNotFound(string opponentName)
    {
        ShellDialog.Open(openPopups, "RematchNotFound", opponentName, null).AddButton("OkButton", null);
    }
}
