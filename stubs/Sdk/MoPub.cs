// Stand-in for the MoPub interstitial SDK (IMoPub): a request is answered on the next frame with an ad whose Show closes at once.
using System;
using System.Collections;
using Zenmetor.AsyncOperations.Coroutines;

namespace Zenmetor.MoPub
{
    /// <summary>
    /// Runs its requests as coroutines of the given starter (AppManager is one).
    /// </summary>
    public class MoPubAndroid : IMoPub
    {
        readonly ICoroutineStarter coroutineStarter;

        public MoPubAndroid(ICoroutineStarter coroutineStarter)
        {
            this.coroutineStarter = coroutineStarter;
        }

        public IMoPubInterstitialPrefetch RequestInterstitialAd(string adUnitId, string keywords, Action<IMoPubInterstitialPrefetch> onFinish)
        {
            Prefetch prefetch = new Prefetch(adUnitId, onFinish);
            coroutineStarter.StartCoroutine(prefetch.GetEnumerator());
            return prefetch;
        }

        class Prefetch : IMoPubInterstitialPrefetch
        {
            readonly string adUnitId;
            readonly Action<IMoPubInterstitialPrefetch> onFinish;

            public Prefetch(string adUnitId, Action<IMoPubInterstitialPrefetch> onFinish)
            {
                this.adUnitId = adUnitId;
                this.onFinish = onFinish;
            }

            public bool isFinished { get; private set; }

            public Exception exception { get; private set; }

            public IMoPubInterstitial result { get; private set; }

            public void Cancel()
            {
                if (!isFinished)
                {
                    isFinished = true;
                    exception = new OperationCanceledException("The interstitial request for " + adUnitId + " was cancelled");
                }
            }

            public IEnumerator GetEnumerator()
            {
                yield return null;
                if (isFinished)
                {
                    yield break;
                }
                // Every request here gets an ad, and exception is set only by Cancel; a real MoPub
                // interstitial request can instead fail to load, with no fill or a network error.
                result = new Interstitial();
                isFinished = true;
                if (onFinish != null)
                {
                    onFinish(this);
                }
            }
        }

        class Interstitial : IMoPubInterstitial
        {
            public IMoPubInterstitialShow Show(Action<IMoPubInterstitialShow> onFinish)
            {
                Showing showing = new Showing(onFinish);
                showing.Close();
                return showing;
            }
        }

        /// <summary>
        /// An ad on the screen until the user closes it; the stand-in's user closes it at once.
        /// </summary>
        class Showing : IMoPubInterstitialShow
        {
            readonly Action<IMoPubInterstitialShow> onFinish;

            public Showing(Action<IMoPubInterstitialShow> onFinish)
            {
                this.onFinish = onFinish;
            }

            public bool isFinished { get; private set; }

            public Exception exception
            {
                get { return null; }
            }

            public void Close()
            {
                if (isFinished)
                {
                    return;
                }
                isFinished = true;
                if (onFinish != null)
                {
                    onFinish(this);
                }
            }

            /// <summary>
            /// Closes the ad.
            /// </summary>
            public void Cancel()
            {
                Close();
            }

            public IEnumerator GetEnumerator()
            {
                while (!isFinished)
                {
                    yield return null;
                }
            }
        }
    }
}
