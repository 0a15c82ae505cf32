using System;
using System.Collections.Generic;

/// <summary>
/// The progress indicator shown while a request is out, and the popups of failed requests: retry,
/// restart, and the searches for an opponent that found nobody.
/// </summary>
public static class NetworkPopupsManager
{
    public const string NetworkRetry = "NetworkRetry";
    public const string NetworkRestart = "NetworkRestart";
    public const string NicknameNotFound = "NicknameNotFound";
    public const string RandomMatchSearchFailed = "RandomMatchSearchFailed";
    public const string RematchNotFound = "RematchNotFound";

    private static readonly List<ShellDialog> openPopups = new List<ShellDialog>();

    public static bool IsNetworkProgressShown { get; private set; }

    /// <summary>
    /// The newest open popup, or null.
    /// </summary>
    public static ShellDialog OpenPopup
    {
        get { return ShellDialog.Top(openPopups); }
    }

    public static void ShowNetworkProgress()
    {
        IsNetworkProgressShown = true;
    }

    public static void HideNetworkProgress()
    {
        IsNetworkProgressShown = false;
    }

    /// <summary>
    /// The popup's button runs retry again (a null retry only closes it).
    /// </summary>
    public static void ShowNetworkRetry(Action retry)
    {
        openPopups.Add(new ShellDialog(NetworkRetry, null, ShellDialog.OnConfirm(retry)));
    }

    /// <summary>
    /// The popup's button restarts the app.
    /// </summary>
    public static void ShowNetworkRestart()
    {
        openPopups.Add(new ShellDialog(NetworkRestart, null, ShellDialog.OnConfirm(() => AppManager.Instance.Reboot())));
    }

    public static void ShowNicknameNotFound(string nickname)
    {
        openPopups.Add(new ShellDialog(NicknameNotFound, nickname, null));
    }

    public static void ShowRandomMatchSearchFailed(Action onClose)
    {
        openPopups.Add(new ShellDialog(RandomMatchSearchFailed, null, ShellDialog.OnConfirm(onClose)));
    }

    public static void ShowRematchNotFound(string opponentName)
    {
        openPopups.Add(new ShellDialog(RematchNotFound, opponentName, null));
    }

    /// <summary>
    /// The button of the newest popup: closes it and does what it offers.
    /// </summary>
    public static void OpenPopupButtonPressed()
    {
        ShellDialog.Close(openPopups, false, true);
    }
}
