// Stand-in for the AssetBundles manager, which downloads the art bundles of this build.
using System.Collections.Generic;

namespace AssetBundles
{
    /// <summary>
    /// Downloads and keeps the asset bundles; the game asks it only for its tag and to reset.
    /// </summary>
    public static class AssetBundleManager
    {
        static readonly Dictionary<string, string> loadedBundles = new Dictionary<string, string>();

        /// <summary>
        /// The tag that names this build's bundles: the game's version.
        /// </summary>
        public static string buildTag
        {
            get { return typeof(AssetBundleManager).Assembly.GetName().Version.ToString(); }
        }

        /// <summary>
        /// Forgets every loaded bundle, as on a reboot.
        /// </summary>
        public static void AssetBundleManagerReset()
        {
            loadedBundles.Clear();
        }
    }
}
