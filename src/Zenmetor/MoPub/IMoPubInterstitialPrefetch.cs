using Zenmetor.AsyncOperations;

namespace Zenmetor.MoPub
{
    /// <summary>
    /// A request for an interstitial; its result is the ad to show once it is finished.
    /// </summary>
    public interface IMoPubInterstitialPrefetch : IAsyncFunc<IMoPubInterstitial>
    {
    }

    /// <summary>
    /// An interstitial being shown; finished when it is closed.
    /// </summary>
    public interface IMoPubInterstitialShow : IAsyncOperation
    {
    }
}
