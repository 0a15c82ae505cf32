// Stand-in for the AAds Android ads plugin (AAds_Wrapper, Advertising) and the AdColony video SDK: ads show nothing and call back as finished views; the offerwall's close reaches AppManager.OnOfferwallClosed.
using System;
using System.Collections.Generic;

/// <summary>
/// The ads plugin; CustomAndroidUtils.InitWrappers makes it.
/// </summary>
public class AAds_Wrapper
{
    public static AAds_Wrapper Instance { get; internal set; }

    /// <summary>
    /// Set while an offerwall opened from the plugin has the screen; the stand-in's closes at once.
    /// </summary>
    public bool OfferWall { get; set; }

    /// <summary>
    /// Every placement ad shown, in order.
    /// </summary>
    readonly List<string> shownPlacements = new List<string>();

    public void ShowPlacementAd(string placement)
    {
        shownPlacements.Add(placement);
    }

    /// <summary>
    /// Plays a rewarded video of the AdColony zone; an empty zone plays the default one.
    /// </summary>
    public void LaunchVideo(string zoneId)
    {
        AdColony.ShowV4VC(zoneId);
    }
}

/// <summary>
/// AdColony's rewarded (V4VC) videos.
/// </summary>
public static class AdColony
{
    public static event Action OnVideoStarted;

    /// <summary>
    /// Passes whether an ad was shown.
    /// </summary>
    public static event Action<bool> OnVideoFinished;

    /// <summary>
    /// Passes success, the zone and the currency amount the zone gives.
    /// </summary>
    public static event Action<bool, string, int> OnV4VCResult;

    /// <summary>
    /// The video is watched to the end. No zone of the stand-in has a currency reward set, so the amount is 0.
    /// </summary>
    internal static void ShowV4VC(string zoneId)
    {
        Action started = OnVideoStarted;
        if (started != null)
        {
            started();
        }
        Action<bool> finished = OnVideoFinished;
        if (finished != null)
        {
            finished(true);
        }
        Action<bool, string, int> result = OnV4VCResult;
        if (result != null)
        {
            result(true, zoneId, 0);
        }
    }
}

namespace Zenmetor.Plugins.AAds
{
    /// <summary>
    /// The plugin's offerwall, which is Fyber's.
    /// </summary>
    public static class Advertising
    {
        /// <summary>
        /// The user closes the offerwall at once, and the plugin sends its close to
        /// AppManager.OnOfferwallClosed as the Java side's messages go.
        /// </summary>
        public static void LaunchOfferWall()
        {
            if (!global::Zenmetor.Fyber.Started)
            {
                UnityEngine.Debug.LogError("AAds: the offerwall was asked for before Fyber's Init");
                return;
            }
            CustomAndroidUtils.Instance.SendMessageToAppManager("OnOfferwallClosed", string.Empty);
        }
    }
}
