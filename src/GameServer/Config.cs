using System;

/// <summary>
/// Addresses and ids the client is built with.
/// </summary>
public static class Config
{
    const string DefaultGameStatusURL = "http://127.0.0.1:8080/gamestatus.xml";

    /// <summary>
    /// Where the game status is read: the environment variable GAME_STATUS_URL, else the loopback server.
    /// </summary>
    public static string GameStatusURL
    {
        get
        {
            string url = Environment.GetEnvironmentVariable("GAME_STATUS_URL");
            return string.IsNullOrEmpty(url) ? DefaultGameStatusURL : url;
        }
    }

    public const string MoPubZoneID = "YOUR_MOPUB_ZONE_ID";
}
