// Stand-in for Java.Util (Locale, Calendar, Date), Java.Text.SimpleDateFormat and Java.IO.File over .NET's
// CultureInfo, DateTime (local time zone) and System.IO.
using System;
using System.Globalization;

namespace Java.Util
{
    public class Locale : Java.Lang.Object
    {
        public Locale(string language) : this(language, "") { }
        public Locale(string language, string country)
        {
            // Unlike Java, which keeps a tag such as "en-US" whole as the language, this splits it
            // on '-' or '_' into language and country.
            var parts = (language ?? "").Replace('-', '_').Split('_');
            Language = parts[0].ToLowerInvariant();
            Country = (country != "" ? country : parts.Length > 1 ? parts[1] : "").ToUpperInvariant();
        }
        public string Language { get; }
        public string Country { get; }
        public static Locale English { get; } = new Locale("en");
        static Locale @default;
        public static Locale Default
        {
            get => @default ??= new Locale(CultureInfo.CurrentCulture.Name);
            set => @default = value;
        }
        internal CultureInfo Culture
        {
            get { try { return CultureInfo.GetCultureInfo(Country == "" ? Language : Language + "-" + Country); } catch (CultureNotFoundException) { return CultureInfo.InvariantCulture; } }
        }
        public override string ToString() => Country == "" ? Language : Language + "_" + Country;
        public override bool Equals(object obj) => obj is Locale l && l.ToString() == ToString();
        public override int GetHashCode() => ToString().GetHashCode();
    }

    public class Date : Java.Lang.Object
    {
        public Date() : this(Java.Lang.JavaSystem.CurrentTimeMillis()) { }
        public Date(long millis) { Time = millis; }
        public long Time { get; set; }
        internal DateTime Local => DateTimeOffset.FromUnixTimeMilliseconds(Time).LocalDateTime;
        /// <summary>
        /// Java's Date.toString also prints the time zone before the year; this stub omits it.
        /// </summary>
        public override string ToString() => Local.ToString("ddd MMM dd HH:mm:ss yyyy", CultureInfo.InvariantCulture);
    }

    public enum CalendarField { Year = 1, Month = 2, DayOfMonth = 5, DayOfYear = 6, DayOfWeek = 7, HourOfDay = 11, Minute = 12, Second = 13, Millisecond = 14 }

    public class Calendar : Java.Lang.Object
    {
        public const int Sunday = 1, Monday = 2, Tuesday = 3, Wednesday = 4, Thursday = 5, Friday = 6, Saturday = 7;
        DateTime local = DateTime.Now;
        public static Calendar Instance => new Calendar();

        public long TimeInMillis
        {
            get => new DateTimeOffset(local).ToUnixTimeMilliseconds();
            set => local = DateTimeOffset.FromUnixTimeMilliseconds(value).LocalDateTime;
        }
        public Date Time
        {
            get => new Date(TimeInMillis);
            set => TimeInMillis = value.Time;
        }

        public int Get(CalendarField field) => field switch
        {
            CalendarField.Year => local.Year,
            CalendarField.Month => local.Month - 1,
            CalendarField.DayOfMonth => local.Day,
            CalendarField.DayOfYear => local.DayOfYear,
            CalendarField.DayOfWeek => (int)local.DayOfWeek + 1,
            CalendarField.HourOfDay => local.Hour,
            CalendarField.Minute => local.Minute,
            CalendarField.Second => local.Second,
            _ => local.Millisecond,
        };

        /// <summary>
        /// Set adds the difference, so AddMonths clamps the day: setting February on 31 January
        /// gives 28 or 29 February here, while lenient Java rolls into March.
        /// </summary>
        public void Set(CalendarField field, int value) => Add(field, value - Get(field));

        public void Add(CalendarField field, int amount) => local = field switch
        {
            CalendarField.Year => local.AddYears(amount),
            CalendarField.Month => local.AddMonths(amount),
            CalendarField.DayOfMonth or CalendarField.DayOfYear or CalendarField.DayOfWeek => local.AddDays(amount),
            CalendarField.HourOfDay => local.AddHours(amount),
            CalendarField.Minute => local.AddMinutes(amount),
            CalendarField.Second => local.AddSeconds(amount),
            _ => local.AddMilliseconds(amount),
        };

        public bool Before(Java.Lang.Object when) => when is Calendar c && TimeInMillis < c.TimeInMillis;
    }
}

namespace Java.Text
{
    public class SimpleDateFormat : Java.Lang.Object
    {
        readonly string pattern;
        readonly Java.Util.Locale locale;
        public SimpleDateFormat(string pattern, Java.Util.Locale locale) { this.pattern = pattern; this.locale = locale; }
        public SimpleDateFormat(string pattern) : this(pattern, Java.Util.Locale.Default) { }
        // Java's letters (dd MM yyyy HH mm ss) read the same in .NET for the patterns used here.
        public string Format(Java.Util.Date date) => date.Local.ToString(pattern, locale.Culture);
    }
}

namespace Java.IO
{
    public class IOException : Java.Lang.Exception
    {
        public IOException() { }
        public IOException(string message) : base(message) { }
    }

    public class File : Java.Lang.Object
    {
        public File(string path) { AbsolutePath = System.IO.Path.GetFullPath(path); }
        public File(File parent, string child) : this(System.IO.Path.Combine(parent.AbsolutePath, child)) { }
        public string AbsolutePath { get; }
        /// <summary>
        /// Java's getPath returns the path as given; here it is always the absolute path.
        /// </summary>
        public string Path => AbsolutePath;
        public string Name => System.IO.Path.GetFileName(AbsolutePath);
        public bool Exists() => System.IO.File.Exists(AbsolutePath) || System.IO.Directory.Exists(AbsolutePath);
        public override string ToString() => AbsolutePath;
    }
}
