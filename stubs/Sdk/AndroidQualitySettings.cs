// Stand-in for the Android quality-settings plugin, which rates the device into a tier.
using System;

/// <summary>
/// The device's quality tier for the game's settings.
/// </summary>
public static class AndroidQualitySettings
{
    /// <summary>
    /// The device's tier: 1 (low) to 3 (high).
    /// </summary>
    public class QualityInfo
    {
        public int Tier { get; private set; }

        /// <summary>
        /// True when the device is on no model list and the tier comes from its memory instead.
        /// </summary>
        public bool Fallback { get; private set; }

        internal QualityInfo(int tier, bool fallback)
        {
            Tier = tier;
            Fallback = fallback;
        }
    }

    static QualityInfo quality;

    /// <summary>
    /// The stand-in knows no device models, so the tier always comes from the memory the program can use.
    /// </summary>
    public static QualityInfo Quality
    {
        get
        {
            if (quality == null)
            {
                long megabytes = GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024);
                int tier = megabytes <= 1024 ? 1 : (megabytes <= 2048 ? 2 : 3);
                quality = new QualityInfo(tier, true);
            }
            return quality;
        }
    }
}
