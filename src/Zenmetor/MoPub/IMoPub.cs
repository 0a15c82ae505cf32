/*
 * Declares a request for an interstitial ad by unit ID and keywords. It returns a prefetch object
 * and reports a prefetch to onFinish.
 */
using System;

namespace Zenmetor.MoPub
{
    public interface IMoPub
    {
        IMoPubInterstitialPrefetch RequestInterstitialAd(
            string adUnitId,
            string keywords,
            Action<IMoPubInterstitialPrefetch> onFinish);
    }
}
