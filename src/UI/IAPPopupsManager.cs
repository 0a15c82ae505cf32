using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The store's dialogs: buy currency, not enough currency, free stuff, and the rewards just
/// acquired. They can open from any scene, so the open ones are kept with the class.
/// </summary>
public class IAPPopupsManager : MonoBehaviour
{
    public const string GeneralRewardsAcquired = "GeneralRewardsAcquired";
    public const string GetFreeStuff = "GetFreeStuff";
    public const string NotEnoughCurrency = "NotEnoughCurrency";
    public const string PurchaseCurrency = "PurchaseCurrency";

    public static IAPPopupsManager Instance;

    private static readonly List<ShellDialog> openDialogs = new List<ShellDialog>();

    /// <summary>
    /// The newest open dialog, or null.
    /// </summary>
    public static ShellDialog OpenedDialog
    {
        get { return ShellDialog.Top(openDialogs); }
    }

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    /// <summary>
    /// The subject is the list of rewards.
    /// </summary>
    public static void ShowDialogGeneralRewardsAcquired(List<RewardData> rewards)
    {
        openDialogs.Add(new ShellDialog(GeneralRewardsAcquired, rewards, null));
    }

    /// <summary>
    /// The option is offerVideo: whether the dialog offers a video for hard currency.
    /// </summary>
    public static void ShowDialogGetFreeStuff(bool offerVideo)
    {
        openDialogs.Add(new ShellDialog(GetFreeStuff, null, null, offerVideo));
    }

    /// <summary>
    /// The subject is the currency that is short.
    /// </summary>
    public static void ShowNotEnoughCurrencyDialog(ECurrencyType currency)
    {
        openDialogs.Add(new ShellDialog(NotEnoughCurrency, currency, null));
    }

    /// <summary>
    /// The subject is the mode, the currency offered.
    /// </summary>
    public static void ShowPurchaseCurrencyDialog(EDialogPurchaseCurrencyMode mode)
    {
        openDialogs.Add(new ShellDialog(PurchaseCurrency, mode, null));
    }

    /// <summary>
    /// Closes the newest dialog, or all of them.
    /// </summary>
    public void CloseOpenedDialog(bool all)
    {
        ShellDialog.Close(openDialogs, all, false);
    }

    /// <summary>
    /// The close button of the newest dialog.
    /// </summary>
    public static void OpenedDialogButtonPressed()
    {
        ShellDialog.Close(openDialogs, false, true);
    }
}
