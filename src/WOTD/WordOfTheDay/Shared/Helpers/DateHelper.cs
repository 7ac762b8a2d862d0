using System.Globalization;

namespace WordOfTheDay.Shared.Helpers
{
    public static class DateHelper
    {
        /// <summary>
        /// The month's full name in the current culture; month is 1 to 12.
        /// </summary>
        public static string GetFullMonthName(int month) => CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(month);
    }
}
