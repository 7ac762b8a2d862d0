// Stand-in for the system services the app talks to: android.app AlarmManager / NotificationManager (+ androidx
// NotificationCompat), android.appwidget, android.widget.RemoteViews, android.media.MediaPlayer, android.speech,
// androidx.core (ContextCompat, ActivityCompat) and LocalBroadcastManager. Everything is recorded on the device.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public enum AlarmType { RtcWakeup = 0, Rtc = 1, ElapsedRealtimeWakeup = 2, ElapsedRealtime = 3 }

    public sealed class AlarmManager : Java.Lang.Object
    {
        public const long IntervalDay = 86400000L;
        internal AlarmManager() { }

        /// <summary>A set alarm: when it goes off (ms since the epoch, or since boot for ElapsedRealtime), how often, what it sends.</summary>
        public sealed class Alarm
        {
            public AlarmType Type { get; internal set; }
            public long TriggerAtMillis { get; internal set; }
            public long IntervalMillis { get; internal set; }
            public PendingIntent Operation { get; internal set; }
            public DateTime When => Type >= AlarmType.ElapsedRealtimeWakeup
                ? DateTime.Now.AddMilliseconds(TriggerAtMillis - Environment.TickCount64)
                : DateTimeOffset.FromUnixTimeMilliseconds(TriggerAtMillis).LocalDateTime;
            public override string ToString() => $"{When:yyyy-MM-dd HH:mm:ss}" + (IntervalMillis > 0 ? $" every {TimeSpan.FromMilliseconds(IntervalMillis)}" : "") + " -> " + Operation;
        }

        void Put(AlarmType type, long at, long interval, PendingIntent operation)
        {
            var alarms = Context.Device.Alarms;
            lock (alarms)
            {
                alarms.RemoveAll(a => a.Operation == operation);
                alarms.Add(new Alarm { Type = type, TriggerAtMillis = at, IntervalMillis = interval, Operation = operation });
            }
        }

        public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation) => Put(type, triggerAtMillis, 0, operation);
        public void SetInexactRepeating(AlarmType type, long triggerAtMillis, long intervalMillis, PendingIntent operation) => Put(type, triggerAtMillis, intervalMillis, operation);
        public void Cancel(PendingIntent operation)
        {
            var alarms = Context.Device.Alarms;
            lock (alarms) alarms.RemoveAll(a => a.Operation == operation);
        }
    }

    public enum NotificationImportance { Unspecified = -1000, None = 0, Min = 1, Low = 2, Default = 3, High = 4, Max = 5 }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance) { Id = id; Name = name; Importance = importance; }
        public string Id { get; }
        public string Name { get; }
        public NotificationImportance Importance { get; set; }
        public string Description { get; set; }
    }

    public class Notification : Java.Lang.Object
    {
        public int Id { get; internal set; }
        public string ChannelId { get; internal set; }
        public string Title { get; internal set; }
        public string Text { get; internal set; }
        public int SmallIcon { get; internal set; }
        public int Color { get; internal set; }
        public int Priority { get; internal set; }
        public bool AutoCancel { get; internal set; }
        public PendingIntent ContentIntent { get; internal set; }
        public override string ToString() => $"#{Id} [{ChannelId}] {Title}: {Text}";
    }

    public sealed class NotificationManager : Java.Lang.Object
    {
        internal NotificationManager() { }
        internal readonly Dictionary<string, NotificationChannel> Channels = new Dictionary<string, NotificationChannel>();

        public void CreateNotificationChannel(NotificationChannel channel) { lock (Channels) Channels[channel.Id] = channel; }
        public NotificationChannel GetNotificationChannel(string channelId) { lock (Channels) return Channels.TryGetValue(channelId, out var c) ? c : null; }

        /// <summary>Posts (or replaces) a notification. From Android 8 one posted to a missing channel is dropped.</summary>
        public void Notify(int id, Notification notification)
        {
            if (notification == null) throw new Java.Lang.IllegalArgumentException("notification");
            var phone = Context.Device;
            if (GetNotificationChannel(notification.ChannelId ?? "") == null)
            {
                Android.Util.Log.Error("NotificationService", $"No Channel found for pkg={phone.PackageName}, channelId={notification.ChannelId}, id={id}");
                return;
            }
            notification.Id = id;
            lock (phone.Notifications)
            {
                phone.Notifications.RemoveAll(n => n.Id == id);
                phone.Notifications.Add(notification);
            }
        }
        /// <summary>
        /// The tag is ignored, so a notification with the same id but a different tag replaces the
        /// earlier one; Android keys notifications by tag and id together.
        /// </summary>
        public void Notify(string tag, int id, Notification notification) => Notify(id, notification);
        public void Cancel(int id) { var n = Context.Device.Notifications; lock (n) n.RemoveAll(x => x.Id == id); }
    }
}

namespace AndroidX.Core.App
{
    public static class NotificationCompat
    {
        public const int PriorityDefault = 0;

        public class Builder : Java.Lang.Object
        {
            readonly Notification n = new Notification();
            public Builder(Context context, string channelId) { n.ChannelId = channelId; }
            public Builder SetContentTitle(string title) { n.Title = title; return this; }
            public Builder SetContentText(string text) { n.Text = text; return this; }
            public Builder SetSmallIcon(int icon) { n.SmallIcon = icon; return this; }
            public Builder SetColor(int argb) { n.Color = argb; return this; }
            public Builder SetPriority(int pri) { n.Priority = pri; return this; }
            public Builder SetAutoCancel(bool autoCancel) { n.AutoCancel = autoCancel; return this; }
            public Builder SetContentIntent(PendingIntent intent) { n.ContentIntent = intent; return this; }
            public Notification Build() => new Notification
            {
                ChannelId = n.ChannelId, Title = n.Title, Text = n.Text, SmallIcon = n.SmallIcon, Color = n.Color,
                Priority = n.Priority, AutoCancel = n.AutoCancel, ContentIntent = n.ContentIntent,
            };
        }
    }

    public static class ActivityCompat
    {
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode) => activity.RequestPermissions(permissions, requestCode);
    }
}

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        public static int GetColor(Context context, int id) => context.Resources.GetColor(id);
        public static Android.Graphics.Drawables.Drawable GetDrawable(Context context, int id) => Android.Graphics.Drawables.Drawable.ForResource(id);
        /// <summary>
        /// Every permission is reported as granted, and RequestPermissions is never needed for a
        /// check to pass; Android returns the permission's real state.
        /// </summary>
        public static Permission CheckSelfPermission(Context context, string permission) => Permission.Granted;
        public static void StartActivity(Context context, Intent intent, Bundle options) => context.StartActivity(intent, options);
    }
}

namespace AndroidX.LocalBroadcastManager.Content
{
    /// <summary>In-process broadcasts: the app registers receivers, but nothing sends one, so none is kept.</summary>
    public class LocalBroadcastManager : Java.Lang.Object
    {
        static LocalBroadcastManager instance;

        public static LocalBroadcastManager GetInstance(Context context) => instance ??= new LocalBroadcastManager();

        public void RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) { }
        public void UnregisterReceiver(BroadcastReceiver receiver) { }
    }
}

namespace Android.Appwidget
{
    public class AppWidgetManager : Java.Lang.Object
    {
        public const string ActionAppwidgetUpdate = "android.appwidget.action.APPWIDGET_UPDATE";
        public const string ExtraAppwidgetIds = "appWidgetIds";

        internal AppWidgetManager() { }
        public static AppWidgetManager GetInstance(Context context) => Context.Device.WidgetManager;

        /// <summary>The widgets placed on the home screen: id, provider class name, the RemoteViews last applied.</summary>
        internal readonly List<(int Id, string Provider, RemoteViewsState Views)> Widgets = new List<(int, string, RemoteViewsState)>();

        internal sealed class RemoteViewsState { public Android.Widget.RemoteViews Views; }

        public int[] GetAppWidgetIds(ComponentName provider)
        {
            lock (Widgets) return Widgets.Where(w => w.Provider == provider.ClassName).Select(w => w.Id).ToArray();
        }

        public void UpdateAppWidget(int[] appWidgetIds, Android.Widget.RemoteViews views)
        {
            foreach (var id in appWidgetIds ?? Array.Empty<int>()) UpdateAppWidget(id, views);
        }

        public void UpdateAppWidget(int appWidgetId, Android.Widget.RemoteViews views)
        {
            lock (Widgets) foreach (var w in Widgets.Where(w => w.Id == appWidgetId)) w.Views.Views = views;
        }

        public void UpdateAppWidget(ComponentName provider, Android.Widget.RemoteViews views) => UpdateAppWidget(GetAppWidgetIds(provider), views);
    }

    public class AppWidgetProvider : BroadcastReceiver
    {
        public AppWidgetProvider() { }
        protected AppWidgetProvider(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        /// <summary>Dispatches the widget update broadcast to OnUpdate.</summary>
        public override void OnReceive(Context context, Intent intent)
        {
            // Only the update action reaches a callback; Android's AppWidgetProvider also routes
            // the deleted, enabled, disabled and options-changed broadcasts to their own methods.
            if (intent.Action != AppWidgetManager.ActionAppwidgetUpdate) return;
            var ids = intent.Extras?.GetIntArray(AppWidgetManager.ExtraAppwidgetIds);
            if (ids != null && ids.Length > 0) OnUpdate(context, AppWidgetManager.GetInstance(context), ids);
        }

        public virtual void OnUpdate(Context context, AppWidgetManager appWidgetManager, int[] appWidgetIds) { }
    }
}

namespace Android.Widget
{
    /// <summary>A widget's views as the app describes them; the home screen applies them (text, visibility, clicks per view id).</summary>
    public class RemoteViews : Java.Lang.Object
    {
        public RemoteViews(string packageName, int layoutId) { Package = packageName; LayoutId = layoutId; }
        public string Package { get; }
        public int LayoutId { get; }
        internal readonly Dictionary<int, string> Texts = new Dictionary<int, string>();
        internal readonly Dictionary<int, ViewStates> Visibility = new Dictionary<int, ViewStates>();
        internal readonly Dictionary<int, PendingIntent> Clicks = new Dictionary<int, PendingIntent>();

        public void SetTextViewText(int viewId, string text) => Texts[viewId] = text;
        public void SetTextViewText(int viewId, Java.Lang.ICharSequence text) => Texts[viewId] = text?.ToString();
        public void SetViewVisibility(int viewId, ViewStates visibility) => Visibility[viewId] = visibility;
        public void SetOnClickPendingIntent(int viewId, PendingIntent pendingIntent) => Clicks[viewId] = pendingIntent;
    }
}

namespace Android.Media
{
    /// <summary>Plays nothing: SetDataSource records the URL, Prepare fetches it to check it answers, Start completes at once.</summary>
    public class MediaPlayer : Java.Lang.Object
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
        string source;
        bool prepared;

        public MediaPlayer() { }
        public bool IsPlaying { get; private set; }
        public int Duration => 0;

        public event EventHandler Completion;

        public void SetDataSource(string path)
        {
            if (source != null) throw new Java.Lang.IllegalStateException("setDataSource called in state " + (prepared ? "Prepared" : "Initialized"));
            source = path;
            lock (Context.Device.Media) Context.Device.Media.Add(path);
        }
        public void SetDataSource(Context context, Android.Net.Uri uri) => SetDataSource(uri.ToString());

        public void Prepare()
        {
            if (source == null) throw new Java.Lang.IllegalStateException("prepare called in state Idle");
            try
            {
                using var response = http.GetAsync(source, HttpCompletionOption.ResponseHeadersRead).GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode) throw new Java.IO.IOException($"Prepare failed.: status=0x1 (HTTP {(int)response.StatusCode})");
            }
            catch (Exception e) when (!(e is Java.IO.IOException))
            {
                throw new Java.IO.IOException("Prepare failed.: status=0x1 (" + e.Message + ")");
            }
            prepared = true;
        }

        public void Start()
        {
            if (!prepared) throw new Java.Lang.IllegalStateException("start called in state " + (source == null ? "Idle" : "Initialized"));
            IsPlaying = true;
            Android.Util.Log.Info("MediaPlayer", "playing " + source);
            Looper.MainLooper.Post(() => { IsPlaying = false; Completion?.Invoke(this, EventArgs.Empty); });
        }

        /// <summary>
        /// Stop leaves prepared set, so Start works again without Prepare; a stopped Android player
        /// has to be prepared again before it can start.
        /// </summary>
        public void Stop() => IsPlaying = false;
        public void Reset() { IsPlaying = false; prepared = false; source = null; }
        /// <summary>
        /// Release only resets, so the player can be used again; a released Android player cannot
        /// be used again.
        /// </summary>
        public void Release() => Reset();
    }
}

namespace Android.Speech
{
    public static class RecognizerIntent
    {
        public const string ActionRecognizeSpeech = "android.speech.action.RECOGNIZE_SPEECH";
        public const string ExtraLanguageModel = "android.speech.extra.LANGUAGE_MODEL";
        public const string LanguageModelFreeForm = "free_form";
        public const string ExtraPrompt = "android.speech.extra.PROMPT";
        public const string ExtraSpeechInputCompleteSilenceLengthMillis = "android.speech.extras.SPEECH_INPUT_COMPLETE_SILENCE_LENGTH_MILLIS";
        public const string ExtraSpeechInputPossiblyCompleteSilenceLengthMillis = "android.speech.extras.SPEECH_INPUT_POSSIBLY_COMPLETE_SILENCE_LENGTH_MILLIS";
        public const string ExtraSpeechInputMinimumLengthMillis = "android.speech.extras.SPEECH_INPUT_MINIMUM_LENGTH_MILLIS";
        public const string ExtraMaxResults = "android.speech.extra.MAX_RESULTS";
        public const string ExtraLanguage = "android.speech.extra.LANGUAGE";
        public const string ExtraLanguagePreference = "android.speech.extra.LANGUAGE_PREFERENCE";
        public const string ExtraOnlyReturnLanguagePreference = "android.speech.extra.ONLY_RETURN_LANGUAGE_PREFERENCE";
        public const string ExtraResults = "android.speech.extra.RESULTS";
    }
}
