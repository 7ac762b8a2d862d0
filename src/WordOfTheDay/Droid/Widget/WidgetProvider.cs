/*
 * Home-screen widget provider that shows today's word with its localized part of speech and
 * buttons that open the app. OnUpdate loads the word from WordRepository, builds a fresh
 * RemoteViews with click PendingIntents, pushes it to every given widget id and schedules the next
 * update for just after midnight. OnReceive turns boot, time, time-zone and scheduled-alarm
 * broadcasts into an OnUpdate over all instances, and handles the refresh tap by showing a
 * progress bar, fetching the word and redrawing. Both handlers are async void, so they return to
 * the system before the awaited work completes.
 */
using System;
using Android.App;
using Android.Appwidget;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Java.Util;
using WordOfTheDay.Droid.Core;
using Wotd.Shared;

namespace WordOfTheDay.Droid.Widget
{
    [BroadcastReceiver(Label = "@string/word_of_the_day", Exported=true)]
    [IntentFilter(new[] { "android.appwidget.action.APPWIDGET_UPDATE", "android.intent.action.TIMEZONE_CHANGED", "android.intent.action.TIME_SET", "android.intent.action.BOOT_COMPLETED" })]
    [MetaData("android.appwidget.provider", Resource = "@xml/widget_info")]
    public class WidgetProvider : AppWidgetProvider
    {
        // The alarm intent names this class explicitly, so this action needs no entry in the
        // intent filter.
        private const string ACTION_SCHEDULED_UPDATE = "wotd.SCHEDULED_UPDATE";
        private const string ActionLikeClick = "wotd.ACTION_ONCLICK_LIKE";
        private const string ActionRefreshClick = "wotd.ACTION_ONCLICK_REFRESH";

        // Extra key put on app launch intents; its value tells which widget button was tapped: 10
        // movie, 20 share, 30 left.
        public static string WIDGET_KEY = "word_widget";
        private const string _wordIdKey = "current_word_id";

        public override async void OnUpdate(Context context, AppWidgetManager appWidgetManager, int[] appWidgetIds)
        {
            base.OnUpdate(context, appWidgetManager, appWidgetIds);

            // UpdateAppWidget with a new RemoteViews replaces the whole widget state, so every
            // click handler is set again on each update.
            var remoteViews = new RemoteViews(context.PackageName, Resource.Layout.widget_view);

            var wordRepository = await WordRepository.Create(ApplicationOptions.Current);
            var word = await wordRepository.GetByDateAsync(DateTime.Now.Date, false);

            // On a miss from GetByDateAsync with false, GetAsync is called with true for the same
            // date.
            if (word == null)
            {
                word = await wordRepository.GetAsync(DateTime.Now.Date, true);
            }

            // The refresh button works with or without a word, so a missing word can be fetched
            // again at once.
            var refreshIntent = new Intent(context, GetType());
            refreshIntent.SetAction(ActionRefreshClick);

            // The custom action keeps this request-code-0 broadcast distinct from the
            // scheduled-update PendingIntent, which also uses code 0.
            PendingIntent refreshPendingIntent = PendingIntent.GetBroadcast(context, 0, refreshIntent, PendingIntentFlags.UpdateCurrent);
            remoteViews.SetOnClickPendingIntent(Resource.Id.btnRefresh, refreshPendingIntent);

            if (word != null)
            {
                remoteViews.SetTextViewText(Resource.Id.txtWord, word.Name);
                // The WordClass value is cast to the shared enum, its name is lowercased as a
                // localization key, and the localized text is lowercased again.
                remoteViews.SetTextViewText(Resource.Id.txtPartOfSpeech, Localization.Get(((WOTD.Shared.Mvvm.Models.Enums.WordClass)word.WordClass).ToString().ToLower()).ToLower());

                var favoriteIds = Settings.FavoriteWordIds;

                var packageManager = context.PackageManager;
                var wordIntent = packageManager.GetLaunchIntentForPackage(context.PackageName);
                wordIntent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);

                // Opens the app in a new, cleared task; this one PendingIntent serves both the
                // word and part-of-speech taps.
                PendingIntent wordPendingIntent = PendingIntent.GetActivity(context, 0, wordIntent, PendingIntentFlags.UpdateCurrent);
                remoteViews.SetOnClickPendingIntent(Resource.Id.txtWord, wordPendingIntent);
                remoteViews.SetOnClickPendingIntent(Resource.Id.txtPartOfSpeech, wordPendingIntent);

                var relatedWordMovieIntent = packageManager.GetLaunchIntentForPackage(context.PackageName);
                relatedWordMovieIntent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
                relatedWordMovieIntent.PutExtra(WIDGET_KEY, 10);

                // The request codes 0, 10, 20 and 30 must differ: PendingIntent equality ignores
                // extras, so with a shared code UpdateCurrent would overwrite the extra and every
                // button would launch with the last value.
                var movieWordPendingIntent = PendingIntent.GetActivity(context, 10, relatedWordMovieIntent, PendingIntentFlags.UpdateCurrent);
                remoteViews.SetOnClickPendingIntent(Resource.Id.btnMovie, movieWordPendingIntent);

                var shareIntent = packageManager.GetLaunchIntentForPackage(context.PackageName);
                shareIntent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
                shareIntent.PutExtra(WIDGET_KEY, 20);

                var sharePendingIntent = PendingIntent.GetActivity(context, 20, shareIntent, PendingIntentFlags.UpdateCurrent);
                remoteViews.SetOnClickPendingIntent(Resource.Id.btnShare, sharePendingIntent);

                var leftIntent = packageManager.GetLaunchIntentForPackage(context.PackageName);
                leftIntent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);
                leftIntent.PutExtra(WIDGET_KEY, 30);
                PendingIntent leftPendingIntent = PendingIntent.GetActivity(context, 30, leftIntent, PendingIntentFlags.UpdateCurrent);
                remoteViews.SetOnClickPendingIntent(Resource.Id.btnLeft, leftPendingIntent);

                // Restores the open button and hides the progress bar shown by a refresh tap.
                remoteViews.SetViewVisibility(Resource.Id.btnOpen, ViewStates.Visible);
                remoteViews.SetViewVisibility(Resource.Id.progressBar, ViewStates.Gone);

                appWidgetManager.UpdateAppWidget(appWidgetIds, remoteViews);
            }
            else
            {
                // Without a word the widget still gets the refresh handler and leaves the loading
                // state.
                remoteViews.SetViewVisibility(Resource.Id.btnOpen, ViewStates.Visible);
                remoteViews.SetViewVisibility(Resource.Id.progressBar, ViewStates.Gone);

                appWidgetManager.UpdateAppWidget(appWidgetIds, remoteViews);
            }

            // Reached on both branches, so the midnight alarm is set again after every update.
            ScheduleNextUpdate(context);
        }

        public override async void OnReceive(Context context, Intent intent)
        {
            // The base class dispatches APPWIDGET_UPDATE to OnUpdate itself, so that action is
            // absent from the switch.
            base.OnReceive(context, intent);

            switch (intent.Action)
            {
                // Intent.ActionTimeChanged is the TIME_SET action from the filter.
                case Intent.ActionBootCompleted:
                case Intent.ActionTimezoneChanged:
                case Intent.ActionTimeChanged:
                case ACTION_SCHEDULED_UPDATE:
                    // The moment of updating
                    var manager = AppWidgetManager.GetInstance(context);
                    var ids = manager.GetAppWidgetIds(GetComponentName(context));
                    // OnUpdate is async void, so this call is not awaited.
                    OnUpdate(context, manager, ids);
                    break;

                case ActionRefreshClick:
                    // Pushes a loading state first, so the tap gives feedback while the fetch
                    // runs.
                    var remoteViews = new RemoteViews(context.PackageName, Resource.Layout.widget_view);
                    remoteViews.SetViewVisibility(Resource.Id.btnOpen, ViewStates.Gone);
                    remoteViews.SetViewVisibility(Resource.Id.progressBar, ViewStates.Visible);
                    manager = AppWidgetManager.GetInstance(context);
                    ids = manager.GetAppWidgetIds(GetComponentName(context));
                    manager.UpdateAppWidget(ids, remoteViews);

                    // Awaits GetAsync with true for today's date; OnUpdate then queries the
                    // repository again to draw the result.
                    var wordRepository = await WordRepository.Create(ApplicationOptions.Current);
                    var word = await wordRepository.GetAsync(DateTime.Now.Date, true);

                    OnUpdate(context, manager, ids);
                    break;
            }
        }

        private ComponentName GetComponentName(Context context)
        {
            // Java.Lang.Class.FromType gives the Java class name of this managed type, which
            // AppWidgetManager uses to list every placed instance.
            return new ComponentName(context, Java.Lang.Class.FromType(GetType()).Name);
        }

        private void ScheduleNextUpdate(Context context)
        {
            // The same action and request code each time yield an equal PendingIntent, so
            // AlarmManager.Set replaces the previous alarm rather than adding another.
            var am = (AlarmManager)context.GetSystemService(Context.AlarmService);
            var intent = new Intent(context, GetType());
            intent.SetAction(ACTION_SCHEDULED_UPDATE);
            var pendingIntent = PendingIntent.GetBroadcast(context, 0, intent, 0);
            var now = Java.Util.Calendar.Instance;
            var millis = GetDateMillis(now, 0);
            // AlarmType.Rtc does not wake the device; a sleeping device gets the alarm when it
            // next wakes.
            am.Set(AlarmType.Rtc, millis, pendingIntent);
        }

        // Returns the next moment the clock reads hourOfDay:00:01. With hourOfDay 0 at 15:30,
        // today's 00:00:01 is before now, so one day is added and the result is tomorrow at
        // 00:00:01.
        private long GetDateMillis(Calendar now, int hourOfDay)
        {
            var futureDate = Java.Util.Calendar.Instance;
            futureDate.Set(CalendarField.HourOfDay, hourOfDay);
            futureDate.Set(CalendarField.Minute, 0);
            futureDate.Set(CalendarField.Second, 1);
            futureDate.Set(CalendarField.Millisecond, 0);

            // Adding to DayOfYear carries over months and years, so 31 December moves to 1
            // January.
            if (futureDate.Before(now))
                futureDate.Add(CalendarField.DayOfYear, 1);

            return futureDate.TimeInMillis;
        }
    }
}
