namespace Zenmetor.Localization.Config
{
    /// <summary>
    /// Represents the way in which the translation files are stored.
    /// </summary>
    public enum ResourceSource
    {
        /// <summary>
        /// No source defined. This value is invalid. 
        /// </summary>
        None,

        /// <summary>
        /// Translations are stored as TextAssets in Resources.
        /// </summary>
        Resources,

        /// <summary>
        /// Translations are located in a single asset bundle.
        /// </summary>
        AssetBundle,

        /// <summary>
        /// Translations are in StreamingAssets.
        /// </summary>
        StreamingAssets,

        /// <summary>
        /// Translations are in separate AssetBundles.
        /// </summary>
        AssetBundles
    }
}
