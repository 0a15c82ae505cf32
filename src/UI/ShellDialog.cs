using System;
using System.Collections.Generic;
using UnityEngine;

using Zenmetor.Localization;

/// <summary>
/// A dialog or popup open over the screen: an object named after it, with a label showing its
/// text and the buttons it offers. Each button closes the dialog, then does what it offers. The
/// managers keep the open ones in a list, the newest last.
/// </summary>
public class ShellDialog : MonoBehaviour
{
    private List<ShellDialog> dialogs;
    private Action<bool> onClosed;

    /// <summary>
    /// Opens the dialog and adds it to dialogs. onClosed (may be null) hears true when one of the
    /// dialog's buttons closes it, false when it is closed from outside.
    /// </summary>
    public static ShellDialog Open(List<ShellDialog> dialogs, string name, string text, Action<bool> onClosed)
    {
        ShellDialog dialog = new GameObject(name).AddComponent<ShellDialog>();
        dialog.dialogs = dialogs;
        dialog.onClosed = onClosed;
        dialog.gameObject.AddComponent<UILabel>().text = text;
        dialogs.Add(dialog);
        return dialog;
    }

    /// <summary>
    /// The text of a rewards dialog: the rewards' quantities (where they have one) and names, or a
    /// player's first and last name, one a line.
    /// </summary>
    public static string RewardsText(List<RewardData> rewards)
    {
        return string.Join("\n", rewards.ConvertAll(reward =>
        {
            if (reward.IsPlayer())
            {
                // The player actually awarded, once there is one; before that the first on offer.
                PlayerData player = AppManager.Instance.PlayerDataList.getByID(reward.FreeAgentIDAwardedToLocalUser ?? reward.FreeAgentIDs[0]);
                return string.Format(Strings.GetString("{0} {1}"), player.Firstname, player.Lastname);
            }
            int quantity = RewardsManager.GetQuantityForRewardType(reward);
            return (quantity > 0 ? quantity + " " : string.Empty) + Strings.GetString(RewardsManager.GetInternalNameForRewardType(reward));
        }));
    }

    /// <summary>
    /// Closes the newest dialog, or every one open when all is true, newest first; their onClosed
    /// hear false. Dialogs gone with their scene are dropped.
    /// </summary>
    public static void Close(List<ShellDialog> dialogs, bool all)
    {
        dialogs.RemoveAll(dialog => dialog == null);
        int count = all ? dialogs.Count : Math.Min(1, dialogs.Count);
        List<ShellDialog> closing = dialogs.GetRange(dialogs.Count - count, count);
        for (int i = closing.Count - 1; i >= 0; i--)
        {
            closing[i].Finish(false);
        }
    }

    /// <summary>
    /// Adds a button whose tap closes the dialog and then runs onPressed (may be null).
    /// </summary>
    public ShellDialog AddButton(string name, Action onPressed)
    {
        GameObject buttonObject = new GameObject(name);
        buttonObject.transform.parent = transform;
        buttonObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(() =>
        {
            Finish(true);
            if (onPressed != null)
            {
                onPressed();
            }
        }));
        return this;
    }

    private void Finish(bool fromButton)
    {
        if (!dialogs.Remove(this))
        {
            return;
        }
        Destroy(gameObject);
        if (onClosed != null)
        {
            onClosed(fromButton);
        }
    }
}
