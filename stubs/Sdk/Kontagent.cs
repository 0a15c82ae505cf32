// Stand-in for the Kontagent analytics SDK and the Adjust attribution SDK (the AStats plugin): they keep what they are sent.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zenmetor.Plugins.AStats
{
    /// <summary>
    /// What Kontagent is started with: the device's tier and the user.
    /// </summary>
    public class KontagentProperties
    {
        public int DeviceTier { get; set; }

        public bool DeviceTierFallback { get; set; }

        public string UserId { get; set; }
    }

    /// <summary>
    /// One event's values, set in a chain: value, level, three subtypes and extra data.
    /// </summary>
    public class KontagentEvent
    {
        public int Value { get; private set; }

        public int Level { get; private set; }

        public string Subtype1 { get; private set; }

        public string Subtype2 { get; private set; }

        public string Subtype3 { get; private set; }

        public Dictionary<string, object> Data { get; private set; }

        public KontagentEvent V(int value)
        {
            Value = value;
            return this;
        }

        public KontagentEvent L(int level)
        {
            Level = level;
            return this;
        }

        public KontagentEvent St1(string subtype)
        {
            Subtype1 = subtype;
            return this;
        }

        public KontagentEvent St2(string subtype)
        {
            Subtype2 = subtype;
            return this;
        }

        public KontagentEvent St3(string subtype)
        {
            Subtype3 = subtype;
            return this;
        }

        public KontagentEvent AddData(Dictionary<string, object> data)
        {
            Data = data;
            return this;
        }
    }

    /// <summary>
    /// Keeps every event and the revenue it is sent, in order, instead of posting them.
    /// </summary>
    public static class Kontagent
    {
        const string DeviceIdKey = "kontagent_device_id";

        public static readonly List<KeyValuePair<string, KontagentEvent>> SentEvents = new List<KeyValuePair<string, KontagentEvent>>();

        public static KontagentProperties Properties { get; private set; }

        public static decimal RevenueInUsd { get; private set; }

        public static void Init(KontagentProperties properties)
        {
            Properties = properties;
        }

        public static void LogEvent(string name, KontagentEvent kontagentEvent)
        {
            SentEvents.Add(new KeyValuePair<string, KontagentEvent>(name, kontagentEvent));
        }

        public static void TrackRevenueInUsd(decimal value)
        {
            RevenueInUsd += value;
        }

        /// <summary>
        /// Made once per install and kept in PlayerPrefs.
        /// </summary>
        public static string GetDeviceId()
        {
            string id = PlayerPrefs.GetString(DeviceIdKey);
            if (string.IsNullOrEmpty(id))
            {
                id = Guid.NewGuid().ToString("N");
                PlayerPrefs.SetString(DeviceIdKey, id);
            }
            return id;
        }

        public static string GetEnvironment()
        {
            return Debug.isDebugBuild ? "test" : "production";
        }

        public static string GetGameName()
        {
            return typeof(Kontagent).Assembly.GetName().Name;
        }
    }

    /// <summary>
    /// Adjust tracks installs and sessions once started.
    /// </summary>
    public static class Adjust
    {
        public static bool IsStarted { get; private set; }

        public static void Init()
        {
            IsStarted = true;
        }
    }
}
