/*
 * Forwards events, revenue and identity lookups to a static analytics SDK; only the game-supplied
 * user ID is stored locally.
 */
using Zenmetor.ZenmetorAnalytic;
using Zenmetor.Plugins.AStats;
using System.Collections.Generic;

public class ZenmetorAnalyticAndroid : IZenmetorAnalytic
{
    public void LogEvent(string name, string st1, string st2, string st3, int level, int val, Dictionary<string, object> data = null)
    {
        // Chains value, level and three string fields onto one event, attaches the optional data,
        // then sends it under the given name.
        Kontagent.LogEvent(name,
            new KontagentEvent().V(val).L(level).St1(st1).St2(st2).St3(st3)
                .AddData(data));
    }

    public string gameProvidedUserID
    {
        get;
        set;
    }

    /// <summary>
    /// Each read asks the SDK again; no value is cached in this class.
    /// </summary>
    public string serviceProvidedUserID
    {
        get {
            return Kontagent.GetUserId();
        }
    }

    public string deviceID {
        get {
            return Kontagent.GetDeviceId();
        }
    }

    public string environmentName {
        get {
            return Kontagent.GetEnvironment();
        }
    }

    public string gameName {
        get {
            return Kontagent.GetGameName();
        }
    }

    public void SetHeartbeatEventPeriod(uint seconds)
    {
    }

    public void TrackRevenue(decimal val, string currencyCode = null)
    {
        Kontagent.TrackRevenueInUsd(val);
    }

    public void Dispose()
    {
    }
}
