/*
 * Shows a month calendar tab that mirrors and drives the current word date held by the parent
 * MainScreenView. The selectable range runs from the parent's FirstWordDate to tomorrow. Picking a
 * day, or tapping the today or random buttons, sends the choice back to the parent; these calls
 * are not awaited. The fragment listens to the parent's data and date events only between OnResume
 * and OnPause, so a paused tab does not refresh. If the parent is not a MainScreenView, the
 * calendar neither reads nor sends dates.
 */
using System;
using Android;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.Content;
using AndroidX.DrawerLayout.Widget;
using MvvmCross.Base;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Com.Prolificinteractive.Materialcalendarview;
using WordOfTheDay.Droid.Core.Mvvm.Resources.Controls;
using WordOfTheDay.Droid.Core.Mvvm.Views.Base;
using WordOfTheDay.Droid.Fragments;
using WordOfTheDay.Droid.Utils;
using WordOfTheDay.Droid.Utils.Styles;
using Wotd.Shared;
using WOTD.Shared.Mvvm.Models;
using WOTD.Shared.Mvvm.ViewModels;
using Word = WOTD.Shared.Mvvm.Models.Word;

namespace WordOfTheDay.Droid.Core.Mvvm.Views
{
    [Register("CalendarView")]
    public class CalendarView : BaseMvxTabFragment<CalendarViewModel>
    {
        public const string TAG = "CalendarFragment";

        private MaterialCalendarView _calendarView;
        private DateTime _minDate = DateTime.MinValue;

        protected override ExtendedMvxTabLayoutPresentationAttribute GetTabPresentationAttribute(
            MvxViewModelRequest request)
        {
            // Keeps the base tab settings and adds only the calendar icon.
            var attribute = base.GetTabPresentationAttribute(request);

            attribute.Icon = Resource.Drawable.ic_calendar;

            return attribute;
        }

        public static CalendarFragment NewInstance() => new CalendarFragment();

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// attachToRoot is false because the fragment manager adds the returned view to the
        /// container itself.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) =>
            inflater.Inflate(Resource.Layout.fragment_calendar, container, false);

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            AnalyticsHelper.ReportEvent("calendar");

            var btnToday = view.FindViewById<TextView>(Resource.Id.calendar_today_screen_today);
            var btnRandom = view.FindViewById<TextView>(Resource.Id.calendar_random_button);
            // Sends today's date at midnight to the parent; Forget starts the task without
            // awaiting it.
            btnToday.Click += (sender, e) =>
            {
                AnalyticsHelper.ReportEvent("calendar_today_click");

                (ParentFragment as MainScreenView)?.SetCurrentDate(DateTime.Now.Date).Forget();
            };
            btnRandom.Click += (sender, e) =>
            {
                AnalyticsHelper.ReportEvent("calendar_random_click");

                (ParentFragment as MainScreenView)?.ShowRandomWord().Forget();
            };

            _calendarView = view.FindViewById<MaterialCalendarView>(Resource.Id.calendarCalendarView);
            _calendarView.TopbarVisible = true;
            _calendarView.DateChanged += (sender, e) =>
            {
                // P1 is the selected calendar day; it is converted to a DateTime before it is
                // passed to the parent.
                var date = e.P1.Date.ToDateTime();

                (ParentFragment as MainScreenView)?.SetCurrentDate(date).Forget();
            };
            _calendarView.MonthChanged += (sender, e) =>
            {
                var date = e.P1.Date.ToDateTime();
            };

            // The range must be committed first, because SetCurrentDate selects a day only when it
            // lies inside the calendar's minimum and maximum dates.
            UpdateCalendarDates();
            SetCurrentDate();
        }

        public override void OnPause()
        {
            // Removes the handlers added in OnResume, so repeated pause and resume cycles never
            // attach them twice.
            if (ParentFragment is MainScreenView mainScreenView)
            {
                mainScreenView.WordDataUpdated -= MainScreenOnWordDataUpdated;
                mainScreenView.CurrentDateChanged -= MainScreenOnCurrentDateChanged;
            }

            base.OnPause();
        }

        public override void OnResume()
        {
            base.OnResume();
            if (ParentFragment is MainScreenView mainScreenView)
            {
                mainScreenView.WordDataUpdated += MainScreenOnWordDataUpdated;
                mainScreenView.CurrentDateChanged += MainScreenOnCurrentDateChanged;
            }
        }

        private void MainScreenOnWordDataUpdated(object sender, EventArgs e)
        {
            UpdateCalendarDates();
        }

        private void MainScreenOnCurrentDateChanged(object sender, EventArgs e)
        {
            // FirstWordDate is only known after this view was created; WordDataUpdated may never come.
            UpdateCalendarDates();
            SetCurrentDate();
        }

        public void UpdateCalendarDates()
        {
            if (ParentFragment is MainScreenView mainScreenView)
            {
                var minDate = mainScreenView.FirstWordDate;
                // The upper bound is tomorrow at midnight: if today is the 10th, the last
                // selectable day is the 11th.
                var maxDate = DateTime.Now.AddDays(1).Date;

                if (_calendarView != null)
                {
                    // NewState starts a fresh configuration and Commit applies the week start and
                    // both bounds together.
                    _calendarView.NewState()
                        .SetFirstDayOfWeek(Java.Util.Calendar.Monday)
                        .SetMinimumDate(minDate.ToCalendarDay())
                        .SetMaximumDate(maxDate.ToCalendarDay())
                        .Commit();
                }
            }
        }

        public void SetCurrentDate()
        {
            // The calendar is null until OnViewCreated, so parent events that arrive earlier are
            // ignored.
            if (_calendarView != null)
            {
                if (ParentFragment is MainScreenView mainScreenView)
                {
                    var calendarDate = mainScreenView.CurrentWordDate.ToCalendarDay();
                    // A date outside the committed range leaves the current selection and the
                    // displayed month unchanged.
                    if (calendarDate.IsInRange(_calendarView.MinimumDate, _calendarView.MaximumDate))
                    {
                        _calendarView.SelectedDate = calendarDate;
                        _calendarView.CurrentDate = calendarDate;
                    }
                }
            }
        }

        public CalendarView()
        {
        }
    }
}
