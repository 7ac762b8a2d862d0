// Stand-in for the Android device and its system server: launches the app as Android does (process, [Application],
// MainLauncher activity), keeps the activity task, dialogs, broadcasts, alarms, notifications and widgets, and
// records what the app sends to other apps. Phone.Console.cs adds the device console.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Appwidget;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;

namespace Android.Host
{
    public sealed partial class Phone
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
        readonly List<Activity> task = new List<Activity>();
        readonly List<Dialog> dialogs = new List<Dialog>();
        readonly List<(Intent Intent, Activity Caller, Fragment Who, int RequestCode)> awaitingResult = new List<(Intent, Activity, Fragment, int)>();
        readonly Dictionary<string, ISharedPreferences> preferences = new Dictionary<string, ISharedPreferences>();
        readonly AlarmManager alarmManager = new AlarmManager();
        readonly NotificationManager notificationManager = new NotificationManager();
        Android.Views.InputMethods.InputMethodManager inputMethodManager;
        int nextWidgetId = 1;

        /// <summary>Installs the app (its assembly, resources and manifest) on a fresh device whose app data lives in dataDir.</summary>
        public Phone(Assembly app, string dataDir)
        {
            try { AppTypes = app.GetTypes(); }
            catch (ReflectionTypeLoadException e) { AppTypes = e.Types.Where(t => t != null).ToArray(); }
            Current = this;
            Java.Util.Locale.Default = new Java.Util.Locale("en", "US");
            DataDir = Path.GetFullPath(dataDir);
            Directory.CreateDirectory(DataDir);
            // As on Xamarin.Android, the process's special folders lie in the app's files folder: Personal is files,
            // LocalApplicationData files/.local/share, ApplicationData files/.config (.NET reads them from HOME and XDG).
            var files = Path.Combine(DataDir, "files");
            Directory.CreateDirectory(Path.Combine(files, ".local", "share"));
            Directory.CreateDirectory(Path.Combine(files, ".config"));
            File.WriteAllText(Path.Combine(files, ".config", "user-dirs.dirs"), $"XDG_DOCUMENTS_DIR=\"{files}\"\n");
            Environment.SetEnvironmentVariable("HOME", files);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(files, ".config"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(files, ".local", "share"));
            AppPackage.Load(app);
            var info = new PackageInfo { PackageName = app.GetName().Name.ToLowerInvariant(), VersionName = "1.0", VersionCode = 1 };
            var manifest = Path.Combine(AppPackage.Root, "Properties", "AndroidManifest.xml");
            if (File.Exists(manifest))
            {
                var root = XDocument.Load(manifest).Root;
                info.PackageName = (string)root.Attribute("package") ?? info.PackageName;
                info.VersionName = (string)root.Attribute(android + "versionName") ?? info.VersionName;
                info.VersionCode = int.TryParse((string)root.Attribute(android + "versionCode"), out var code) ? code : info.VersionCode;
            }
            PackageManager = new PackageManager { Own = info };
            Resources = new Resources();
            WidgetManager = new AppWidgetManager();
            Application.Context = null;
            Looper.PrepareMainLooper().Crashed += Crash;
        }

        /// <summary>The device the stand-in runs on (the last one created).</summary>
        public static Phone Current { get; private set; }

        public Application Application { get; internal set; }
        public string DataDir { get; }
        public string PackageName => PackageManager.Own.PackageName;
        public PackageManager PackageManager { get; }
        public Resources Resources { get; }
        internal AppWidgetManager WidgetManager { get; }

        // What the device records.
        /// <summary>Intents the app sent to other apps (share, browser, e-mail, store, chooser, speech recognizer).</summary>
        public List<Intent> StartedIntents { get; } = new List<Intent>();
        public List<AlarmManager.Alarm> Alarms { get; } = new List<AlarmManager.Alarm>();
        public List<Notification> Notifications { get; } = new List<Notification>();
        /// <summary>Android.Util.Log lines, as logcat shows them ("I/TAG: message").</summary>
        public List<string> Log { get; } = new List<string>();
        /// <summary>Media URLs handed to MediaPlayer.</summary>
        public List<string> Media { get; } = new List<string>();
        /// <summary>Exceptions that reached the UI thread's loop unhandled (on Android: a crash).</summary>
        public List<Exception> Crashes { get; } = new List<Exception>();
        /// <summary>Packages of other apps the device has (GetLaunchIntentForPackage answers for these).</summary>
        public HashSet<string> InstalledPackages { get; } = new HashSet<string>();
        internal List<PendingIntent> PendingIntents { get; } = new List<PendingIntent>();

        /// <summary>The home-screen widgets: id, provider (Java class name) and the RemoteViews last applied (null before the first update).</summary>
        public IReadOnlyList<(int Id, string Provider, RemoteViews Views)> Widgets
        {
            get { lock (WidgetManager.Widgets) return WidgetManager.Widgets.Select(w => (w.Id, w.Provider, w.Views.Views)).ToList(); }
        }

        public IReadOnlyList<Activity> Activities => task.ToList();
        public Activity TopActivity => task.LastOrDefault();
        public IReadOnlyList<Dialog> Dialogs => dialogs.ToList();

        internal Type MainLauncher => AppTypes.FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && Activity.Info(t).MainLauncher);
        IReadOnlyList<Type> AppTypes { get; }

        /// <summary>A type of the app by its Java class name, full .NET name or simple name.</summary>
        internal Type ResolveClass(string name) => name == null ? null
            : AppTypes.FirstOrDefault(t => Java.Lang.Class.FromType(t).Name == name || t.FullName == name)
              ?? AppTypes.FirstOrDefault(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase));

        /// <summary>The app class an intent names: its type when made from one, else its component's class.</summary>
        Type TargetOf(Intent intent) => intent.ComponentType ?? ResolveClass(intent.Component?.ClassName);

        static object Construct(Type type)
        {
            var jni = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(IntPtr), typeof(JniHandleOwnership) }, null);
            var plain = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try
            {
                return plain != null ? plain.Invoke(null) : jni != null ? jni.Invoke(new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer })
                    : throw new MissingMethodException(type.FullName + " has no constructor Android can call");
            }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        /// <summary>Starts the app's process: constructs the [Application] class and calls OnCreate.</summary>
        public void Boot()
        {
            if (Application != null) return;
            using (Looper.MainLooper.Enter())
            {
                var type = AppTypes.FirstOrDefault(t => typeof(Application).IsAssignableFrom(t) && t.GetCustomAttribute<ApplicationAttribute>() != null) ?? typeof(Application);
                var instance = (Application)Construct(type);
                Application = instance;
                Application.Context = instance;
                instance.OnCreate();
            }
        }

        /// <summary>Taps the app's launcher icon (or delivers the given intent): boots if needed, starts the activity, settles.</summary>
        public Activity Launch(Intent intent = null)
        {
            Boot();
            Activity launched;
            using (Looper.MainLooper.Enter())
            {
                intent ??= PackageManager.GetLaunchIntentForPackage(PackageName) ?? throw new InvalidOperationException("The app has no MainLauncher activity.");
                var type = TargetOf(intent) ?? throw new ActivityNotFoundException(intent.ToString());
                launched = LaunchActivity(type, intent, null, -1, null);
            }
            Settle();
            return launched;
        }

        /// <summary>Runs code on the UI thread (with its SynchronizationContext), as a tap's handler would run.</summary>
        public void Run(Action action)
        {
            using (Looper.MainLooper.Enter()) action();
        }

        public bool RunUntil(Func<bool> condition, int timeoutMs = 10000) => Looper.MainLooper.RunUntil(condition, timeoutMs);
        public void Settle(int quietMs = 300, int timeoutMs = 20000) => Looper.MainLooper.Settle(quietMs, timeoutMs);

        /// <summary>An exception reached the UI thread unhandled: the app crashed (recorded, and logged as logcat shows it).</summary>
        void Crash(Exception e)
        {
            lock (Crashes) Crashes.Add(e);
            Android.Util.Log.Error("AndroidRuntime", "FATAL EXCEPTION: main\n" + e);
        }

        internal Java.Lang.Object GetSystemService(string name, Context context) => name switch
        {
            Context.AlarmService => alarmManager,
            Context.NotificationService => notificationManager,
            Context.InputMethodService => inputMethodManager ??= new Android.Views.InputMethods.InputMethodManager(),
            Context.LayoutInflaterService => LayoutInflater.From(context),
            _ => null,
        };

        internal ISharedPreferences Preferences(string name)
        {
            lock (preferences)
            {
                if (!preferences.TryGetValue(name, out var p))
                    preferences[name] = p = new SharedPreferences(Path.Combine(DataDir, "shared_prefs", name + ".xml"));
                return p;
            }
        }

        // Activities.
        internal void StartActivity(Context from, Intent intent, int requestCode, Fragment who)
        {
            var caller = from as Activity;
            var type = TargetOf(intent);
            if (type != null && !typeof(Activity).IsAssignableFrom(type))
                throw new ActivityNotFoundException($"Unable to find explicit activity class {intent.Component?.ClassName}; have you declared this activity in your AndroidManifest.xml?");
            if (type == null)
            {
                if (intent.Component != null || (intent.Package != null && intent.Package != PackageName && !InstalledPackages.Contains(intent.Package)))
                    throw new ActivityNotFoundException("No Activity found to handle " + intent);
                lock (StartedIntents) StartedIntents.Add(intent);
                if (requestCode >= 0 && caller != null) awaitingResult.Add((intent, caller, who, requestCode));
                return;
            }
            Looper.MainLooper.Post(() => LaunchActivity(type, intent, caller, requestCode, who));
        }

        internal Activity LaunchActivity(Type type, Intent intent, Activity caller, int requestCode, Fragment who)
        {
            var flags = intent.Flags;
            var info = Activity.Info(type);
            bool singleTop = info.LaunchMode == LaunchMode.SingleTop || flags.HasFlag(ActivityFlags.SingleTop);
            var cleared = new List<Activity>();
            if (flags.HasFlag(ActivityFlags.NewTask) && flags.HasFlag(ActivityFlags.ClearTask)) cleared.AddRange(task);
            else if (flags.HasFlag(ActivityFlags.ClearTop) && task.LastOrDefault(a => a.GetType() == type) is { } existing)
            {
                int i = task.IndexOf(existing);
                cleared.AddRange(task.Skip(i + 1));
                if (!singleTop) cleared.Add(existing);
            }
            // Android clears the task (or the activities above the cleared one) before it starts the new activity.
            foreach (var a in cleared) Teardown(a, false);
            var top = TopActivity;
            // The launcher's intent brings a running task to the front rather than starting anew.
            if (top != null && intent.HasCategory(Intent.CategoryLauncher) && flags.HasFlag(ActivityFlags.NewTask) && cleared.Count == 0
                && !flags.HasFlag(ActivityFlags.ClearTop))
            {
                BringBack(top);
                return top;
            }
            // A single-top activity on top (also the one CLEAR_TOP kept) gets the intent instead of a new instance.
            if (singleTop && top != null && top.GetType() == type && !top.IsFinishing) return Renew(top, intent);

            if (top?.LifeState == Activity.State.Resumed) top.PerformPause();
            var activity = (Activity)Construct(type);
            activity.Intent = intent;
            if (requestCode >= 0 && caller != null) { activity.ResultTo = caller; activity.RequestCode = requestCode; activity.ResultFragment = who; }
            task.Add(activity);
            activity.PerformCreate();
            if (!activity.IsFinishing)
            {
                activity.PerformStart();
                if (!activity.IsFinishing) activity.PerformResume();
            }
            if (top != null && task.Contains(top))
            {
                if (top.LifeState == Activity.State.Paused) top.PerformStop();
                if (Activity.Info(top.GetType()).NoHistory) Teardown(top, false);
            }
            return activity;
        }

        /// <summary>Makes a paused or stopped activity the resumed one again.</summary>
        static void BringBack(Activity a)
        {
            if (a.LifeState == Activity.State.Stopped) a.PerformRestart();
            if (a.LifeState != Activity.State.Resumed) a.PerformResume();
        }

        Activity Renew(Activity a, Intent intent)
        {
            bool resumed = a.LifeState == Activity.State.Resumed;
            if (resumed) a.PerformPause();
            a.PerformNewIntent(intent);
            if (a.LifeState == Activity.State.Stopped) a.PerformRestart();
            a.PerformResume();
            return a;
        }

        internal void Finish(Activity a)
        {
            if (a.IsFinishing) return;
            a.IsFinishing = true;
            Looper.MainLooper.Post(() => Teardown(a, true));
        }

        /// <summary>Removes a finished activity: pause, result to its caller, resume the one below, stop, destroy.</summary>
        void Teardown(Activity a, bool resumeNext)
        {
            if (!task.Contains(a)) return;
            a.IsFinishing = true;
            bool wasTop = a == TopActivity;
            if (a.LifeState == Activity.State.Resumed) a.PerformPause();
            task.Remove(a);
            if (a.ResultTo != null && task.Contains(a.ResultTo))
                a.ResultTo.DispatchActivityResult(a.ResultFragment, a.RequestCode, Result.Canceled, null);
            if (resumeNext && wasTop && TopActivity is { } next && !next.IsFinishing) BringBack(next);
            if (a.LifeState == Activity.State.Started || a.LifeState == Activity.State.Paused) a.PerformStop();
            a.PerformDestroy();
            foreach (var d in dialogs.Where(d => d.Context == a).ToList()) d.Dismiss();
        }

        /// <summary>Answers the latest StartActivityForResult sent to another app (e.g. the speech recognizer).</summary>
        public bool AnswerActivityResult(Result resultCode, Intent data)
        {
            using (Looper.MainLooper.Enter())
            {
                if (awaitingResult.Count == 0) return false;
                var r = awaitingResult[awaitingResult.Count - 1];
                awaitingResult.RemoveAt(awaitingResult.Count - 1);
                if (!task.Contains(r.Caller)) return false;
                bool resumed = r.Caller.LifeState == Activity.State.Resumed;
                if (resumed) r.Caller.PerformPause();
                r.Caller.DispatchActivityResult(r.Who, r.RequestCode, resultCode, data);
                if (resumed) r.Caller.PerformResume();
                return true;
            }
        }

        /// <summary>The user says text to the speech recognizer the app started (RecognizerIntent.ExtraResults = [text]).</summary>
        public bool Speak(string text) => string.IsNullOrEmpty(text)
            ? AnswerActivityResult(Result.Canceled, null)
            : AnswerActivityResult(Result.Ok, new Intent().PutStringArrayListExtra(Android.Speech.RecognizerIntent.ExtraResults, new List<string> { text }));

        /// <summary>The Back key: cancels a shown dialog, else goes to the top activity.</summary>
        public void Back()
        {
            using (Looper.MainLooper.Enter())
            {
                if (dialogs.LastOrDefault() is { } d) d.OnBackPressed();
                else TopActivity?.OnBackPressed();
            }
        }

        // Dialogs.
        internal void ShowDialog(Dialog d) { dialogs.Remove(d); dialogs.Add(d); }
        internal void HideDialog(Dialog d) => dialogs.Remove(d);

        // Broadcasts.
        /// <summary>Delivers a broadcast: to the receiver class it names, or to the app's manifest receivers whose
        /// [IntentFilter] has its action. Each gets a new instance and OnReceive on the UI thread.</summary>
        public void SendBroadcast(Intent intent)
        {
            Boot();
            var targets = new List<BroadcastReceiver>();
            var type = TargetOf(intent);
            if (type != null) { if (typeof(BroadcastReceiver).IsAssignableFrom(type)) targets.Add((BroadcastReceiver)Construct(type)); }
            else
            {
                if (intent.Action != null)
                    foreach (var t in AppTypes.Where(t => typeof(BroadcastReceiver).IsAssignableFrom(t) && !t.IsAbstract && t.GetCustomAttribute<BroadcastReceiverAttribute>() != null))
                        if (t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions?.Contains(intent.Action) == true))
                            targets.Add((BroadcastReceiver)Construct(t));
            }
            foreach (var r in targets) Looper.MainLooper.Post(() => r.OnReceive(Application, intent));
        }

        public void SendBroadcast(string action) => SendBroadcast(new Intent(action));

        // Alarms, notifications, widgets.
        /// <summary>Lets an alarm go off now: its PendingIntent is sent; a repeating alarm moves to its next time.</summary>
        public void FireAlarm(AlarmManager.Alarm alarm)
        {
            lock (Alarms)
            {
                if (alarm.IntervalMillis > 0) alarm.TriggerAtMillis += alarm.IntervalMillis;
                else Alarms.Remove(alarm);
            }
            Boot();
            using (Looper.MainLooper.Enter()) alarm.Operation.Send();
        }

        /// <summary>Taps a posted notification: sends its content intent; auto-cancel removes it.</summary>
        public void TapNotification(Notification n)
        {
            Boot();
            lock (Notifications) if (n.AutoCancel) Notifications.Remove(n);
            using (Looper.MainLooper.Enter()) n.ContentIntent?.Send();
        }

        /// <summary>Places a widget of the app's AppWidgetProvider on the home screen (APPWIDGET_UPDATE follows); returns its id.</summary>
        public int AddWidget(Type provider = null)
        {
            provider ??= AppTypes.FirstOrDefault(t => typeof(AppWidgetProvider).IsAssignableFrom(t) && !t.IsAbstract)
                ?? throw new InvalidOperationException("The app has no AppWidgetProvider.");
            var name = Java.Lang.Class.FromType(provider).Name;
            int id = nextWidgetId++;
            lock (WidgetManager.Widgets) WidgetManager.Widgets.Add((id, name, new AppWidgetManager.RemoteViewsState()));
            var intent = new Intent();
            intent.ComponentType = provider;
            intent.Component = new ComponentName(PackageName, name);
            SendBroadcast(new Intent(intent).SetAction(AppWidgetManager.ActionAppwidgetUpdate).PutExtra(AppWidgetManager.ExtraAppwidgetIds, new[] { id }));
            return id;
        }

        /// <summary>Taps a view of a widget: sends the PendingIntent the app set on it.</summary>
        public bool TapWidget(int widgetId, int viewId)
        {
            var views = Widgets.FirstOrDefault(w => w.Id == widgetId).Views;
            if (views == null || !views.Clicks.TryGetValue(viewId, out var pi)) return false;
            Boot();
            using (Looper.MainLooper.Enter()) pi.Send();
            return true;
        }
    }
}
