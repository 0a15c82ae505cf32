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
        int value;
        int level;
        string subtype1;
        string subtype2;
        string subtype3;
        Dictionary<string, object> data;

        public KontagentEvent V(int value)
        {
            this.value = value;
            return this;
        }

        public KontagentEvent L(int level)
        {
            this.level = level;
            return this;
        }

        public KontagentEvent St1(string subtype)
        {
            subtype1 = subtype;
            return this;
        }

        public KontagentEvent St2(string subtype)
        {
            subtype2 = subtype;
            return this;
        }

        public KontagentEvent St3(string subtype)
        {
            subtype3 = subtype;
            return this;
        }

        public KontagentEvent AddData(Dictionary<string, object> data)
        {
            this.data = data;
            return this;
        }
    }

    /// <summary>
    /// Keeps every event and the revenue it is sent, in order, instead of posting them.
    /// </summary>
    public static class Kontagent
    {
        const string DeviceIdKey = "kontagent_device_id";

        static readonly List<KeyValuePair<string, KontagentEvent>> sentEvents = new List<KeyValuePair<string, KontagentEvent>>();
        static KontagentProperties properties;
        static decimal revenueInUsd;

        public static void Init(KontagentProperties properties)
        {
            Kontagent.properties = properties;
        }

        public static void LogEvent(string name, KontagentEvent kontagentEvent)
        {
            sentEvents.Add(new KeyValuePair<string, KontagentEvent>(name, kontagentEvent));
        }

        public static void TrackRevenueInUsd(decimal value)
        {
            revenueInUsd += value;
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

        /// <summary>
        /// The user the events are sent for: the one Kontagent was started with.
        /// </summary>
        public static string GetUserId()
        {
            return properties == null ? null : properties.UserId;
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
        static bool started;

        public static void Init()
        {
            started = true;
        }
    }
}
