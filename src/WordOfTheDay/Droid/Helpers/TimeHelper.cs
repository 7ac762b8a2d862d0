using System;

namespace WordOfTheDay.Droid.Helpers
{
    public static class TimeHelper
    {
        /// <summary>
        /// Unix time in seconds.
        /// </summary>
        public static long GetCurrentTimestamp() => DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }
}
