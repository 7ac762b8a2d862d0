using System;
using System.Globalization;

namespace Wotd.Shared
{
    public class DateUtility
    {
        private const string DateFormat = @"yyyy-MM-dd";

        /// <summary>
        /// Drops the time of day; the date is written in the Gregorian calendar, whatever the device's culture.
        /// </summary>
        public static string PrepareApiRequestDateString(DateTime date)
        {
            return date.ToString(DateFormat, CultureInfo.InvariantCulture);
        }
    }
}
