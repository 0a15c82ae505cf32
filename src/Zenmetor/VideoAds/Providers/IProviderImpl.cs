/*
 * Declares activate, deactivate and show calls, an availability flag and a debug string. It raises
 * start, finish and reward events, and onReward passes an unsigned amount of the same type
 * GetExpectedReward returns.
 */
using System;

namespace Zenmetor.VideoAds.Providers
{
    public interface IProviderImpl
    {
        event Action onStarted;
        event Action onFinished;
        event Action<uint> onReward;

        void Activate();
        void Deactivate();

        void Show();
        bool isAvailable { get; }
        uint GetExpectedReward();

        string debugInfo { get; }
    }
}
