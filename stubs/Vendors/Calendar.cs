// Stand-in for Com.Prolificinteractive.Materialcalendarview (1.x-style API): a selected date and a selectable range.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Com.Prolificinteractive.Materialcalendarview
{
    /// <summary>A day; Month is 0-based as in java.util.Calendar.</summary>
    public sealed class CalendarDay : Java.Lang.Object, IComparable<CalendarDay>
    {
        CalendarDay(int year, int month, int day) { Year = year; Month = month; Day = day; }

        public static CalendarDay From(int year, int month, int day) => new CalendarDay(year, month, day);
        public static CalendarDay Today => From(DateTime.Today.Year, DateTime.Today.Month - 1, DateTime.Today.Day);

        public int Year { get; }
        public int Month { get; }
        public int Day { get; }
        public CalendarDay Date => this;

        public int CompareTo(CalendarDay other) => (Year, Month, Day).CompareTo((other.Year, other.Month, other.Day));
        public bool IsBefore(CalendarDay other) => CompareTo(other) < 0;
        public bool IsAfter(CalendarDay other) => CompareTo(other) > 0;

        /// <summary>True when minDate &lt;= this &lt;= maxDate; a null bound is open.</summary>
        public bool IsInRange(CalendarDay minDate, CalendarDay maxDate) =>
            (minDate == null || !IsBefore(minDate)) && (maxDate == null || !IsAfter(maxDate));

        public override bool Equals(object obj) => obj is CalendarDay d && CompareTo(d) == 0;
        public override int GetHashCode() => (Year, Month, Day).GetHashCode();
        public override string ToString() => $"CalendarDay{{{Year}-{Month}-{Day}}}";
    }

    public class MaterialCalendarView : ViewGroup
    {
        CalendarDay selectedDate, currentDate = CalendarDay.Today;

        public MaterialCalendarView(Context context) : base(context) { }
        public MaterialCalendarView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected MaterialCalendarView(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public event EventHandler<DateSelectedEventArgs> DateChanged;
        public event EventHandler<MonthChangedEventArgs> MonthChanged;

        public bool TopbarVisible { get; set; } = true;
        /// <summary>
        /// Starts as Sunday whatever the locale. The library takes the locale's first day of the
        /// week by default.
        /// </summary>
        public int FirstDayOfWeek { get; private set; } = Java.Util.Calendar.Sunday;
        public CalendarDay MinimumDate { get; private set; }
        public CalendarDay MaximumDate { get; private set; }

        /// <summary>Setting a date outside the range leaves the selection as it was; null clears it.</summary>
        public CalendarDay SelectedDate
        {
            get => selectedDate;
            set
            {
                if (value == null || value.IsInRange(MinimumDate, MaximumDate)) selectedDate = value;
            }
        }

        /// <summary>The day whose month is shown; moving to another month raises MonthChanged.</summary>
        public CalendarDay CurrentDate
        {
            get => currentDate;
            set
            {
                if (value == null) return;
                var monthChanged = value.Year != currentDate.Year || value.Month != currentDate.Month;
                currentDate = value;
                if (monthChanged) MonthChanged?.Invoke(this, new MonthChangedEventArgs(this, value));
            }
        }

        public StateBuilder NewState() => new StateBuilder(this);

        /// <summary>The user taps a day: selected and reported through DateChanged unless it lies outside the range.</summary>
        public bool OnDateClicked(CalendarDay date)
        {
            if (date == null || !date.IsInRange(MinimumDate, MaximumDate)) return false;
            selectedDate = date;
            DateChanged?.Invoke(this, new DateSelectedEventArgs(this, date, true));
            return true;
        }

        public class StateBuilder
        {
            readonly MaterialCalendarView view;
            int firstDayOfWeek;
            CalendarDay minimumDate, maximumDate;

            internal StateBuilder(MaterialCalendarView view)
            {
                this.view = view;
                firstDayOfWeek = view.FirstDayOfWeek;
                minimumDate = view.MinimumDate;
                maximumDate = view.MaximumDate;
            }

            public StateBuilder SetFirstDayOfWeek(int day) { firstDayOfWeek = day; return this; }
            public StateBuilder SetMinimumDate(CalendarDay date) { minimumDate = date; return this; }
            public StateBuilder SetMaximumDate(CalendarDay date) { maximumDate = date; return this; }

            /// <summary>Applies the state; a selection that falls outside the new range is dropped.</summary>
            public void Commit()
            {
                view.FirstDayOfWeek = firstDayOfWeek;
                view.MinimumDate = minimumDate;
                view.MaximumDate = maximumDate;
                if (view.selectedDate != null && !view.selectedDate.IsInRange(minimumDate, maximumDate)) view.selectedDate = null;
            }
        }

        public class DateSelectedEventArgs : EventArgs
        {
            public DateSelectedEventArgs(MaterialCalendarView p0, CalendarDay p1, bool p2) { P0 = p0; P1 = p1; P2 = p2; }
            public MaterialCalendarView P0 { get; }
            public CalendarDay P1 { get; }
            public bool P2 { get; }
        }

        public class MonthChangedEventArgs : EventArgs
        {
            public MonthChangedEventArgs(MaterialCalendarView p0, CalendarDay p1) { P0 = p0; P1 = p1; }
            public MaterialCalendarView P0 { get; }
            public CalendarDay P1 { get; }
        }
    }
}
