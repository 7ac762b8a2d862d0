/*
 * Converts DateTime to Java dates through Unix milliseconds, and maps between DateTime and the
 * calendar widget's CalendarDay, whose months are zero-based.
 */
using System;
using Java.Lang;
using Java.Util;

namespace WordOfTheDay.Droid.Utils
{
	public static class DateUtil
	{
		private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static long GetUnixTimestampMillis(DateTime dateUtc)
        {
            // Subtraction ignores DateTimeKind, so the ticks are read as UTC whatever the input
            // kind; e.g. 1970-01-02 00:00 gives 86400000.
            return (long)(dateUtc - UnixEpoch).TotalMilliseconds;
        }

        public static Java.Util.Date ToJavaDate(this DateTime date)
        {
            return new Java.Util.Date(GetUnixTimestampMillis(date));
        }

        public static DateTime ToDateTime(this Com.Prolificinteractive.Materialcalendarview.CalendarDay calendarDay)
        {
            // CalendarDay month 0 becomes DateTime month 1, and ToCalendarDay subtracts one back.
            return new DateTime(calendarDay.Year, calendarDay.Month + 1, calendarDay.Day);
        }

        public static Com.Prolificinteractive.Materialcalendarview.CalendarDay ToCalendarDay(this DateTime date)
        {
            return Com.Prolificinteractive.Materialcalendarview.CalendarDay.From(date.Year, date.Month - 1, date.Day);
        }
    }
}
