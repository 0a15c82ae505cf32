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
    public static readonly List<string> ScheduledNotifications = new List<string>();

    /// <summary>
    /// Notifications shown in the device's notification area.
    /// </summary>
    public static readonly List<string> ActiveNotifications = new List<string>();

    public static void ClearScheduledNotifications()
    {
        ScheduledNotifications.Clear();
    }

    public static void ClearActiveNotifications()
    {
        ActiveNotifications.Clear();
    }
}
