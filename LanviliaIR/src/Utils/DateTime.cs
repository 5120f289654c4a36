/*
 * Current UTC time as whole milliseconds since the Unix epoch.
 */
using System;

namespace Lanvilia.IR.Utils {
    internal static class DateTime {
        internal static ulong GetTimestamp() {
            var startTime = new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // Convert.ToInt64 rounds away the fractional milliseconds instead of truncating them.
            return (ulong)Convert.ToInt64((System.DateTime.Now.ToUniversalTime() - startTime).TotalMilliseconds);
        }
    }
}
