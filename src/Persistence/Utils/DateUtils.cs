using System;

namespace Persistence.Utils
{
    /// <summary>
    /// Converts times to the Unix timestamps the server uses: milliseconds since 1970-01-01 UTC,
    /// the unit AppManager compares them in (MiscAppConfig.GetCVAIntervalTimeMilliSeconds).
    /// </summary>
    public static class DateUtils
    {
        static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// A local time is converted to UTC first; an unspecified one is taken as UTC.
        /// </summary>
        public static long ToUnixTimestamp(DateTime dateTime)
        {
            if (dateTime.Kind == DateTimeKind.Local)
            {
                dateTime = dateTime.ToUniversalTime();
            }
            return (long)(dateTime - UnixEpoch).TotalMilliseconds;
        }

        /// <summary>
        /// The UTC time of a Unix timestamp.
        /// </summary>
        public static DateTime FromUnixTimestamp(long timestamp)
        {
            return UnixEpoch.AddMilliseconds(timestamp);
        }
    }
}
