namespace GameServer
{
    /// <summary>
    /// Which users a leaderboard request covers.
    /// </summary>
    public enum ELeaderboardScope
    {
        Global,
        Friends
    }

    /// <summary>
    /// Which period a leaderboard request covers.
    /// </summary>
    public enum ELeaderboardRecency
    {
        AllTime,
        Daily,
        Weekly
    }
}
