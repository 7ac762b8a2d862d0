using System;

namespace Wotd.Shared
{
    public class DateUtility
    {
        private const string DateFormat = @"yyyy-MM-dd";

        /// <summary>
        /// Drops the time of day; digits use the current culture's calendar.
        /// </summary>
        public static string PrepareApiRequestDateString(DateTime date)
        {
            return date.ToString(DateFormat);
        }
    }
}
