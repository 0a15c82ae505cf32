using System;

namespace Zenmetor.MoPub
{
    /// <summary>
    ///     Single instance of an interstitial
    /// </summary>
    public interface IMoPubInterstitial
    {
        /// <summary>
        /// Show returns a handle, and onFinish also receives an IMoPubInterstitialShow.
        /// </summary>
        IMoPubInterstitialShow Show(Action<IMoPubInterstitialShow> onFinish);
    }
}
