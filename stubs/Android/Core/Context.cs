// Stand-in for android.content.Context / ContextWrapper, android.app.Application and android.view.ContextThemeWrapper:
// every context reads the one device (Android.Host.Phone): its resources, package, data folder and system services.
using System;
using System.IO;
using Android.Content.PM;
using Android.Content.Res;
using Android.Host;
using Android.Runtime;

namespace Android.Content
{
    public enum FileCreationMode { Private = 0, WorldReadable = 1, WorldWriteable = 2, Append = 32768 }

    public abstract partial class Context : Java.Lang.Object
    {
        public const string AlarmService = "alarm";
        public const string NotificationService = "notification";
        public const string InputMethodService = "input_method";
        public const string LayoutInflaterService = "layout_inflater";

        protected Context() { }
        protected Context(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        internal static Phone Device => Phone.Current ?? throw new InvalidOperationException("No device: create an Android.Host.Phone first.");

        public virtual Resources Resources => Device.Resources;
        public virtual string PackageName => Device.PackageName;
        public virtual PackageManager PackageManager => Device.PackageManager;
        public virtual Context ApplicationContext => Device.Application;
        public virtual Java.IO.File CacheDir => Dir("cache");
        public virtual Java.IO.File DataDir => new Java.IO.File(Device.DataDir);
        public virtual Java.IO.File GetDatabasePath(string name) { Dir("databases"); return new Java.IO.File(Path.Combine(Device.DataDir, "databases", name)); }

        static Java.IO.File Dir(string name)
        {
            var path = Path.Combine(Device.DataDir, name);
            Directory.CreateDirectory(path);
            return new Java.IO.File(path);
        }

        public virtual Java.Lang.Object GetSystemService(string name) => Device.GetSystemService(name, this);
        /// <summary>
        /// The mode argument is ignored in this stub; on Android, world-readable and
        /// world-writeable modes throw a SecurityException from API 24 on.
        /// </summary>
        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => Device.Preferences(name);

        public string GetString(int resId) => Resources.GetString(resId);
        public string GetString(int resId, params Java.Lang.Object[] formatArgs) => Resources.GetString(resId, formatArgs);
        public int GetColor(int id) => Resources.GetColor(id);

        // As on Android, every start through StartActivity(Intent) goes through StartActivity(Intent, Bundle).
        public virtual void StartActivity(Intent intent) => StartActivity(intent, null);
        /// <summary>
        /// The options bundle is ignored here, while Android applies it as ActivityOptions.
        /// </summary>
        public virtual void StartActivity(Intent intent, Android.OS.Bundle options) => Device.StartActivity(this, intent, -1, null);
        public virtual void StartActivity(Type type) => StartActivity(new Intent(this, type));
    }

    public partial class ContextWrapper : Context
    {
        public ContextWrapper() { }
        /// <summary>
        /// The base context is dropped; Android's ContextWrapper delegates to it, but here every
        /// call reads the device.
        /// </summary>
        public ContextWrapper(Context baseContext) { }
        protected ContextWrapper(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }
}

namespace Android.Views
{
    public partial class ContextThemeWrapper : Android.Content.ContextWrapper
    {
        public ContextThemeWrapper() { }
        /// <summary>
        /// The theme resource is ignored here; Android applies it to the wrapper's resources.
        /// </summary>
        public ContextThemeWrapper(Android.Content.Context baseContext, int themeResId) : base(baseContext) { }
        protected ContextThemeWrapper(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public string Name { get; set; }
    }

    public partial class Application : Android.Content.ContextWrapper
    {
        /// <summary>The application context; set while the device boots the app, before its constructor body runs.</summary>
        public static Android.Content.Context Context { get; internal set; }

        public Application() { Register(); }
        protected Application(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { Register(); }

        void Register()
        {
            if (Phone.Current is { } p && p.Application == null) { p.Application = this; Context = this; }
        }

        public override Android.Content.Context ApplicationContext => this;
        public virtual void OnCreate() { }
        public virtual void OnLowMemory() { }
    }
}
