using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The store's dialogs: buy currency, not enough currency, free stuff, and the rewards just
/// acquired. They can open from any scene, so the open ones are kept with the class.
/// </summary>
public class IAPPopupsManager : MonoBehaviour
{
    public static IAPPopupsManager Instance;

    private static readonly List<ShellDialog> openDialogs = new List<ShellDialog>();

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

    public static void ShowDialogGeneralRewardsAcquired(List<RewardData> rewards)
    {
        ShellDialog.Open(openDialogs, "GeneralRewardsAcquired", ShellDialog.RewardsText(rewards), null).AddButton("OkButton", null);
    }

    /// <summary>
    /// Offers the offerwall, and with offerVideo a video for hard currency.
    /// </summary>
    public static void ShowDialogGetFreeStuff(bool offerVideo)
    {
        ShellDialog dialog = ShellDialog.Open(openDialogs, "GetFreeStuff", null, null);
        dialog.AddButton("OfferwallButton", () => AppManager.Instance.OpenOfferwall());
        if (offerVideo)
        {
            dialog.AddButton("VideoButton", () => AppManager.Instance.PlayVideoForGold());
        }
        dialog.AddButton("CloseButton", null);
    }

    public static void ShowNotEnoughCurrencyDialog(ECurrencyType currency)
    {
        ShellDialog.Open(openDialogs, "NotEnoughCurrency", currency.ToString(), null).AddButton("OkButton", null);
    }

    public static void ShowPurchaseCurrencyDialog(EDialogPurchaseCurrencyMode mode)
    {
        ShellDialog.Open(openDialogs, "PurchaseCurrency", mode.ToString(), null).AddButton("CloseButton", null);
    }

    /// <summary>
    /// Closes the newest dialog, or all of them.
    /// </summary>
    public void CloseOpenedDialog(bool all)
    {
        ShellDialog.Close(openDialogs, all);
    }
}
