// Stand-in for the AMiscUtils pixel-unit helper, which AppManager names but does not use.
namespace Zenmetor.Plugins.AMiscUtils
{
    /// <summary>
    /// Converts between screen pixels and density-independent units.
    /// </summary>
    public static class PixelUnit
    {
    }
}
