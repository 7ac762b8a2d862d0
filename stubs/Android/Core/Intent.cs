// Stand-in for android.content.Intent, IntentFilter, ComponentName, BroadcastReceiver (+ manifest attributes),
// android.net.Uri and android.app.PendingIntent (identity by kind + request code + Intent.filterEquals, as Android does).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Host;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 0x1, GrantWriteUriPermission = 0x2, ClearTask = 0x8000, ReorderToFront = 0x20000,
        ClearTop = 0x4000000, NewTask = 0x10000000, SingleTop = 0x20000000, NoHistory = 0x40000000,
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ActionBootCompleted = "android.intent.action.BOOT_COMPLETED";
        public const string ActionTimezoneChanged = "android.intent.action.TIMEZONE_CHANGED";
        public const string ActionTimeChanged = "android.intent.action.TIME_SET";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraTitle = "android.intent.extra.TITLE";
        public const string ExtraIntent = "android.intent.extra.INTENT";

        readonly List<string> categories = new List<string>();

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type) { SetClass(packageContext, type); }
        public Intent(Intent o)
        {
            Action = o.Action; Data = o.Data; Type = o.Type; Package = o.Package; Component = o.Component; ComponentType = o.ComponentType;
            Flags = o.Flags; categories.AddRange(o.categories);
            if (o.Extras != null) Extras = new Bundle(o.Extras);
        }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string DataString => Data?.ToString();
        public string Type { get; set; }
        public string Package { get; set; }
        public ComponentName Component { get; set; }
        internal Type ComponentType;
        public ActivityFlags Flags { get; set; }
        public ICollection<string> Categories => categories.Count == 0 ? null : categories.ToList();
        public Bundle Extras { get; private set; }

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetPackage(string packageName) { Package = packageName; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent AddCategory(string category) { if (!categories.Contains(category)) categories.Add(category); return this; }
        public bool HasCategory(string category) => categories.Contains(category);
        public Intent SetClass(Context packageContext, Type type)
        {
            ComponentType = type;
            Component = new ComponentName(packageContext, type);
            return this;
        }

        Intent Put(string key, object value) { (Extras ??= new Bundle()).Set(key, value); return this; }
        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, string[] value) => Put(name, value);
        public Intent PutExtra(string name, int value) => Put(name, value);
        public Intent PutExtra(string name, long value) => Put(name, value);
        public Intent PutExtra(string name, bool value) => Put(name, value);
        public Intent PutExtra(string name, int[] value) => Put(name, value);
        public Intent PutExtra(string name, Bundle value) => Put(name, value);
        public Intent PutExtra(string name, Java.Lang.Object value) => Put(name, value);
        public Intent PutStringArrayListExtra(string name, IList<string> value) => Put(name, value);
        public Intent PutExtras(Bundle extras) { (Extras ??= new Bundle()).PutAll(extras); return this; }
        public Intent PutExtras(Intent src) => src?.Extras == null ? this : PutExtras(src.Extras);
        public Intent ReplaceExtras(Bundle extras) { Extras = extras == null ? null : new Bundle(extras); return this; }

        public string GetStringExtra(string name) => Extras?.GetString(name);
        public int GetIntExtra(string name, int defaultValue) => Extras == null ? defaultValue : Extras.GetInt(name, defaultValue);
        public string[] GetStringArrayExtra(string name) => Extras?.GetStringArray(name);
        public IList<string> GetStringArrayListExtra(string name) => Extras?.GetStringArrayList(name);

        public static Intent CreateChooser(Intent target, string title) =>
            new Intent(ActionChooser).PutExtra(ExtraIntent, target).PutExtra(ExtraTitle, title);

        /// <summary>Intent.filterEquals: action, data, type, package, component and categories (not extras).</summary>
        public bool FilterEquals(Intent o) => o != null && Action == o.Action && DataString == o.DataString && Type == o.Type
            && Package == o.Package && Component?.ClassName == o.Component?.ClassName && categories.OrderBy(c => c).SequenceEqual(o.categories.OrderBy(c => c));

        public override string ToString()
        {
            var parts = new List<string>();
            if (Action != null) parts.Add("act=" + Action);
            if (categories.Count > 0) parts.Add("cat=[" + string.Join(",", categories) + "]");
            if (Data != null) parts.Add("dat=" + Data);
            if (Type != null) parts.Add("typ=" + Type);
            if (Package != null) parts.Add("pkg=" + Package);
            if (Component != null) parts.Add("cmp=" + Component.ClassName);
            // The extras' contents are written out here, unlike Android's Intent.toString, which
            // only marks that extras are present with "(has extras)".
            if (Extras != null && !Extras.IsEmpty) parts.Add("extras=" + Extras);
            return "Intent { " + string.Join(" ", parts) + " }";
        }
    }

    public class IntentFilter : Java.Lang.Object
    {
        public IntentFilter() { }
        /// <summary>
        /// The action is dropped in this stub, unlike Android, where the filter keeps its actions
        /// and a receiver registered with it is matched against them.
        /// </summary>
        public void AddAction(string action) { }
    }

    public sealed class ComponentName : Java.Lang.Object
    {
        public ComponentName(string pkg, string cls) { PackageName = pkg; ClassName = cls; }
        public ComponentName(Context pkg, string cls) : this(pkg?.PackageName, cls) { }
        public ComponentName(Context pkg, Type cls) : this(pkg?.PackageName, Java.Lang.Class.FromType(cls).Name) { }
        public string PackageName { get; }
        public string ClassName { get; }
        public override bool Equals(object obj) => obj is ComponentName c && c.PackageName == PackageName && c.ClassName == ClassName;
        public override int GetHashCode() => (ClassName ?? "").GetHashCode();
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        protected BroadcastReceiver() { }
        protected BroadcastReceiver(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public abstract void OnReceive(Context context, Intent intent);
    }

    public class ActivityNotFoundException : Android.Util.AndroidRuntimeException
    {
        public ActivityNotFoundException() { }
        public ActivityNotFoundException(string message) : base(message) { }
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public interface IDialogInterface
    {
        void Cancel();
        void Dismiss();
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; }
        public bool Exported { get; set; }
        public string Label { get; set; }
        public string Name { get; set; }
        public string Permission { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public int Priority { get; set; }
    }
}

namespace Android.Util
{
    public class AndroidException : Java.Lang.Exception
    {
        public AndroidException() { }
        public AndroidException(string message) : base(message) { }
    }

    public class AndroidRuntimeException : Java.Lang.RuntimeException
    {
        public AndroidRuntimeException() { }
        public AndroidRuntimeException(string message) : base(message) { }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string text;
        Uri(string text) { this.text = text; }
        /// <summary>
        /// A null string throws IllegalArgumentException in this stub, unlike Android, where
        /// Uri.parse throws NullPointerException.
        /// </summary>
        public static Uri Parse(string uriString) => new Uri(uriString ?? throw new Java.Lang.IllegalArgumentException("uri"));
        System.Uri Parsed => System.Uri.TryCreate(text, UriKind.Absolute, out var u) ? u : null;
        public string Scheme => text.Contains(':') ? text.Substring(0, text.IndexOf(':')) : null;
        public string Host => Parsed?.Host;
        /// <summary>
        /// A string that System.Uri cannot read as an absolute URI, such as a relative path, gives
        /// null here, while Android still returns its path part.
        /// </summary>
        public string Path => Parsed?.AbsolutePath;
        public override string ToString() => text;
        public override bool Equals(object obj) => obj is Uri u && u.text == text;
        public override int GetHashCode() => text.GetHashCode();
    }
}

namespace Android.App
{
    [Flags]
    public enum PendingIntentFlags { Mutable = 0x2000000, Immutable = 0x4000000, UpdateCurrent = 0x8000000, CancelCurrent = 0x10000000, NoCreate = 0x20000000, OneShot = 0x40000000 }

    public sealed class PendingIntent : Java.Lang.Object
    {
        internal enum Kind { Activity, Broadcast }
        internal Kind Target;
        internal int RequestCode;
        internal Android.Content.Intent Intent;
        internal bool Cancelled;

        PendingIntent() { }

        public static PendingIntent GetActivity(Android.Content.Context context, int requestCode, Android.Content.Intent intent, PendingIntentFlags flags) => Get(Kind.Activity, requestCode, intent, flags);
        public static PendingIntent GetBroadcast(Android.Content.Context context, int requestCode, Android.Content.Intent intent, PendingIntentFlags flags) => Get(Kind.Broadcast, requestCode, intent, flags);

        static PendingIntent Get(Kind kind, int requestCode, Android.Content.Intent intent, PendingIntentFlags flags)
        {
            var all = Android.Content.Context.Device.PendingIntents;
            // Matching goes through FilterEquals, which in this stub compares only the component's
            // class name, while Android compares the whole component, package included.
            var found = all.FirstOrDefault(p => p.Target == kind && p.RequestCode == requestCode && p.Intent.FilterEquals(intent));
            if (found != null && flags.HasFlag(PendingIntentFlags.CancelCurrent)) { found.Cancel(); found = null; }
            if (found == null)
            {
                if (flags.HasFlag(PendingIntentFlags.NoCreate)) return null;
                found = new PendingIntent { Target = kind, RequestCode = requestCode, Intent = new Android.Content.Intent(intent) };
                all.Add(found);
            }
            else if (flags.HasFlag(PendingIntentFlags.UpdateCurrent))
                found.Intent.ReplaceExtras(intent.Extras);
            return found;
        }

        public void Cancel()
        {
            Cancelled = true;
            Android.Content.Context.Device.PendingIntents.Remove(this);
        }

        /// <summary>Performs the operation as the app: starts the activity or delivers the broadcast.</summary>
        public void Send()
        {
            // OneShot is not honoured: the PendingIntent stays usable after Send, unlike Android,
            // where a one-shot PendingIntent can be sent only once.
            if (Cancelled) throw new CanceledException();
            var phone = Android.Content.Context.Device;
            var intent = new Android.Content.Intent(Intent);
            if (Target == Kind.Activity) phone.StartActivity(phone.Application, intent, -1, null);
            else phone.SendBroadcast(intent);
        }

        public override string ToString() => $"PendingIntent{{{Target.ToString().ToLowerInvariant()} #{RequestCode} {Intent}}}";

        public class CanceledException : Android.Util.AndroidException { }
    }
}
