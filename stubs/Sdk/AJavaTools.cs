// Stand-in for the AJavaTools Android plugin's device information, answered from the host system.
using System;

/// <summary>
/// Java-side tools of the Android plugin.
/// </summary>
public static class AJavaTools
{
    public static class DeviceInfo
    {
        /// <summary>
        /// The major version of the operating system the program runs on (Android's API level on a device).
        /// </summary>
        public static int GetDeviceSDKVersion()
        {
            return Environment.OSVersion.Version.Major;
        }
    }
}
