using System;
using System.Collections.Generic;

/// <summary>
/// A dialog or popup open over the screen: which one it is, what it shows and what its button
/// calls back. The managers keep the open ones in a list, the newest last.
/// </summary>
public class ShellDialog
{
    public string Name { get; private set; }

    /// <summary>
    /// What the dialog is about, such as a list of rewards or a mystery box; null when nothing.
    /// </summary>
    public object Subject { get; private set; }

    /// <summary>
    /// The dialog's yes/no setting, such as whether a nickname change may be cancelled.
    /// </summary>
    public bool Option { get; private set; }

    /// <summary>
    /// Called when the dialog closes: true from the dialog's own button, false when it is closed
    /// from outside.
    /// </summary>
    public Action<bool> Callback { get; private set; }

    public ShellDialog(string name, object subject, Action<bool> callback, bool option = false)
    {
        Name = name;
        Subject = subject;
        Callback = callback;
        Option = option;
    }

    /// <summary>
    /// A callback that runs action only when the dialog closes from its own button.
    /// </summary>
    public static Action<bool> OnConfirm(Action action)
    {
        if (action == null)
        {
            return null;
        }
        return confirmed =>
        {
            if (confirmed)
            {
                action();
            }
        };
    }

    /// <summary>
    /// The newest open dialog of the list, or null.
    /// </summary>
    public static ShellDialog Top(List<ShellDialog> dialogs)
    {
        return dialogs.Count > 0 ? dialogs[dialogs.Count - 1] : null;
    }

    /// <summary>
    /// Closes the newest dialog, or every one open now when all is true, newest first.
    /// </summary>
    public static void Close(List<ShellDialog> dialogs, bool all, bool confirmed)
    {
        int count = all ? dialogs.Count : Math.Min(1, dialogs.Count);
        List<ShellDialog> closing = dialogs.GetRange(dialogs.Count - count, count);
        dialogs.RemoveRange(dialogs.Count - count, count);
        for (int i = closing.Count - 1; i >= 0; i--)
        {
            if (closing[i].Callback != null)
            {
                closing[i].Callback(confirmed);
            }
        }
    }
}
