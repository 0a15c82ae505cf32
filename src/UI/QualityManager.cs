/// <summary>
/// Picks the graphics quality for the device from its tier: dynamic fonts (which cost memory) on
/// medium and high devices, high-resolution ones on high devices only.
/// </summary>
public static class QualityManager
{
    private enum EQualityCategory
    {
        Low = 1,
        Medium = 2,
        High = 3
    }

    private static EQualityCategory qualityCategory;

    public static bool UseDynamicFont { get; private set; }

    public static bool UseHiResFont { get; private set; }

    public static void SetupQualityCategoryForCurrentDevice()
    {
        int tier = AndroidQualitySettings.Quality.Tier;
        if (tier <= (int)EQualityCategory.Low)
        {
            qualityCategory = EQualityCategory.Low;
        }
        else if (tier == (int)EQualityCategory.Medium)
        {
            qualityCategory = EQualityCategory.Medium;
        }
        else
        {
            qualityCategory = EQualityCategory.High;
        }

        UseDynamicFont = qualityCategory != EQualityCategory.Low;
        UseHiResFont = qualityCategory == EQualityCategory.High;
    }

    public static string DebugString()
    {
        return string.Format("Quality: device tier {0} (fallback {1}), category {2}, dynamic font {3}, hi-res font {4}",
            AndroidQualitySettings.Quality.Tier, AndroidQualitySettings.Quality.Fallback, qualityCategory, UseDynamicFont, UseHiResFont);
    }
}
