// Stand-in for the push-notification service: it keeps the registration and the app icon's badge.
/// <summary>
/// Remote notifications and the app icon's badge.
/// </summary>
public static class PushNotifications
{
    static bool registered;

    /// <summary>
    /// The number on the app icon; 0 shows no badge.
    /// </summary>
    public static int Badge { get; private set; }

    public static void Register()
    {
        registered = true;
    }

    /// <summary>
    /// Without a count the badge is removed.
    /// </summary>
    public static void SetBadge(int count = 0)
    {
        Badge = count;
    }
}
