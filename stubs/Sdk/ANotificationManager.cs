// Stand-in for the Android local-notification manager: it keeps the scheduled and shown notifications.
using System.Collections.Generic;

/// <summary>
/// Local notifications of the Android plugin.
/// </summary>
public static class ANotificationManager
{
    /// <summary>
    /// Notifications waiting for their time.
    /// </summary>
    static readonly List<string> scheduledNotifications = new List<string>();

    /// <summary>
    /// Notifications shown in the device's notification area.
    /// </summary>
    static readonly List<string> activeNotifications = new List<string>();

    public static void ClearScheduledNotifications()
    {
        scheduledNotifications.Clear();
    }

    public static void ClearActiveNotifications()
    {
        activeNotifications.Clear();
    }
}
