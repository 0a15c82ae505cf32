namespace Zenmetor.ZenmetorAnalytic
{
    /// <summary>
    /// Represents state of mission
    /// </summary>
    public enum MissionResolution
    {
        /// <summary>
        /// Declaration order sets the values: started 0, completed 1, failed 2.
        /// </summary>
        MISSION_STARTED,
        MISSION_COMPLETED,
        MISSION_FAILED
    }
}
