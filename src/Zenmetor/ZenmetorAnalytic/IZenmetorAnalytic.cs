using System;
using System.Collections.Generic;

namespace Zenmetor.ZenmetorAnalytic
{
    /// <summary>
    /// The game's analytics service, whichever SDK carries it.
    /// </summary>
    public interface IZenmetorAnalytic : IDisposable
    {
        void LogEvent(string name, string st1, string st2, string st3, int level, int val, Dictionary<string, object> data = null);

        string gameProvidedUserID { get; set; }

        string serviceProvidedUserID { get; }

        string deviceID { get; }

        string environmentName { get; }

        string gameName { get; }

        void SetHeartbeatEventPeriod(uint seconds);

        void TrackRevenue(decimal val, string currencyCode = null);
    }
}
