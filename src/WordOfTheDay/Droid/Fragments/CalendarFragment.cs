/*
 * Shows a month calendar inside a parent MainScreenView fragment and passes user choices to it:
 * tapping a day, the today button or the random button calls into the parent, which makes the
 * actual change. While the fragment is resumed, a nested local broadcast receiver listens for two
 * parent events. It calls UpdateCalendarDates to refresh the selectable range or SetCurrentDate to
 * refresh the highlighted day. Both refresh methods read FirstWordDate or CurrentWordDate from the
 * parent. They do nothing when the fragment is not hosted by a MainScreenView or the calendar view
 * has not been found yet.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.LocalBroadcastManager.Content;
using WordOfTheDay.Droid.Core;
using BroadcastReceiver = Android.Content.BroadcastReceiver;
using Context = Android.Content.Context;
using Intent = Android.Content.Intent;
using IntentFilter = Android.Content.IntentFilter;
using Com.Prolificinteractive.Materialcalendarview;
using WordOfTheDay.Droid.Core.Mvvm.Views;
using Wotd.Shared;

namespace WordOfTheDay.Droid.Fragments
{
    public class CalendarFragment : BaseFragment
    {
        public const string TAG = "CalendarFragment";

        MaterialCalendarView _calendarView;

        CalendarFragmentBroadcastReceiver _broadcastReceiver;
        DateTime _minDate = DateTime.MinValue;

        public CalendarFragment()
        {
        }

        public static CalendarFragment NewInstance()
        {
            var fragment = new CalendarFragment();

            return fragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_calendar, container, false);

            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            Utils.AnalyticsHelper.ReportEvent("calendar", "");

            var todayButton = view.FindViewById<TextView>(Resource.Id.calendar_today_button);
            var randomButton = view.FindViewById<TextView>(Resource.Id.calendar_random_button);

            todayButton.Click += (sender, e) =>
            {
                Utils.AnalyticsHelper.ReportEvent("calendar_today_click", "");
                // The parent is looked up at click time, so a fragment that is detached or hosted
                // elsewhere ignores the tap.
                if (ParentFragment is MainScreenView mainView)
                    mainView.SetCurrentDate(DateTime.Now.Date).Forget();
            };

            randomButton.Click += (sender, e) =>
            {
                Utils.AnalyticsHelper.ReportEvent("calendar_random_click", "");
                if (ParentFragment is MainScreenView mainView)
                    mainView.ShowRandomWord().Forget();
            };

            _calendarView = view.FindViewById<MaterialCalendarView>(Resource.Id.calendar_view);
            _calendarView.TopbarVisible = true;

            _calendarView.DateChanged += (sender, e) =>
            {
                // e.P1 holds the tapped CalendarDay; it is converted to a DateTime before the
                // parent is asked to switch to that date.
                var date = Utils.DateUtil.ToDateTime(e.P1.Date);
                if (ParentFragment is MainScreenView mainView)
                    mainView.SetCurrentDate(date).Forget();
            };
            _calendarView.MonthChanged += (sender, e) =>
            {
                var date = Utils.DateUtil.ToDateTime(e.P1.Date);
            };

            // The range must be set before SetCurrentDate runs, because SetCurrentDate only
            // selects a day that lies between the calendar's minimum and maximum.
            UpdateCalendarDates();
            SetCurrentDate();
        }

        public override void OnPause()
        {
            // Pairs with the registration in OnResume, so events sent while the fragment is paused
            // are not delivered to it.
            LocalBroadcastManager.GetInstance(Context).UnregisterReceiver(_broadcastReceiver);

            base.OnPause();
        }

        public override void OnResume()
        {
            base.OnResume();

            // A new receiver is built on each resume, replacing the one that OnPause unregistered.
            _broadcastReceiver = new CalendarFragmentBroadcastReceiver(this);
            var intentFilter = new IntentFilter();
            intentFilter.AddAction(MainScreenView.WORD_DATA_UPDATED_BROADCAST_EVENT);
            intentFilter.AddAction(MainScreenView.CURRENT_DATE_CHANGED_BROADCAST_EVENT);

            LocalBroadcastManager.GetInstance(Context).RegisterReceiver(_broadcastReceiver, intentFilter);
        }

        public void UpdateCalendarDates()
        {
            if (!(ParentFragment is MainScreenView mainView)) return;

            // The last selectable day is tomorrow's date with the time dropped; for example, at
            // 23:00 on 10 March the range ends on 11 March.
            var maxDate = DateTime.Now.AddDays(1).Date;

            // If the calendar view has not been found yet, the range is left as it is;
            // OnViewCreated sets it again once the view exists.
            if (_calendarView != null)
                _calendarView.NewState()
                    .SetFirstDayOfWeek(Java.Util.Calendar.Monday)
                    .SetMinimumDate(Utils.DateUtil.ToCalendarDay(mainView.FirstWordDate))
                    .SetMaximumDate(Utils.DateUtil.ToCalendarDay(maxDate))
                    .Commit();
        }

        public void SetCurrentDate()
        {
            if (_calendarView == null) return;
            if (!(ParentFragment is MainScreenView mainView)) return;

            var currentDate = Utils.DateUtil.ToCalendarDay(mainView.CurrentWordDate);
            // A current word date outside the allowed range leaves the previous selection and
            // visible month unchanged; for example, a date earlier than FirstWordDate is ignored.
            if (currentDate.IsInRange(_calendarView.MinimumDate, _calendarView.MaximumDate))
            {
                _calendarView.SelectedDate = currentDate;
                // Setting CurrentDate as well as SelectedDate moves the visible month to the
                // selected day.
                _calendarView.CurrentDate = currentDate;
            }
        }

        class CalendarFragmentBroadcastReceiver : BroadcastReceiver
        {
            CalendarFragment _controller;
            public CalendarFragmentBroadcastReceiver(CalendarFragment controller)
            {
                _controller = controller;
            }

            public override void OnReceive(Context context, Intent intent)
            {
                if (_controller == null) return;
                // Only the two actions added to the filter in OnResume arrive here; any other
                // action falls through the switch with no effect.
                switch (intent.Action)
                {
                    case MainScreenView.WORD_DATA_UPDATED_BROADCAST_EVENT:
                        _controller.UpdateCalendarDates();
                        break;
                    case MainScreenView.CURRENT_DATE_CHANGED_BROADCAST_EVENT:
                        _controller.SetCurrentDate();
                        break;
                }
            }
        }
    }
}
