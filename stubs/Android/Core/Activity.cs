// Stand-in for android.app.Activity (lifecycle driven by Android.Host.Phone), its manifest attributes,
// androidx FragmentActivity and AppCompatActivity.
using System;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.Host;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Fragment.App;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public bool Exported { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public string Theme { get; set; }
        public string Icon { get; set; }
        public string Label { get; set; }
        public string Name { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class MetaDataAttribute : Attribute
    {
        public MetaDataAttribute(string name) { Name = name; }
        public string Name { get; }
        public string Resource { get; set; }
        public string Value { get; set; }
    }

    public partial class Activity : ContextThemeWrapper
    {
        internal enum State { None, Created, Started, Resumed, Paused, Stopped, Destroyed }
        internal State LifeState;
        internal FragmentManager Fragments;
        internal Activity ResultTo;
        internal Fragment ResultFragment;
        internal int RequestCode = -1;
        Window window;

        public Activity() { }
        protected Activity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        /// <summary>An activity class's [Activity] attribute, or the defaults when it has none.</summary>
        internal static ActivityAttribute Info(Type type) => type.GetCustomAttribute<ActivityAttribute>() ?? new ActivityAttribute();

        public Intent Intent { get; set; }
        public Application Application => Device.Application;
        public string Title { get; set; }
        public bool IsFinishing { get; internal set; }
        public Activity Parent => null;
        public Window Window => window ??= new Window(this);
        public virtual View CurrentFocus => Window.CurrentFocus;
        public virtual LayoutInflater LayoutInflater => LayoutInflater.From(this);

        public virtual void SetContentView(int layoutResID) => SetContentView(LayoutInflater.From(this).Inflate(layoutResID, null, false));
        public virtual void SetContentView(View view) => Window.SetContentView(view);
        public virtual void SetContentView(View view, ViewGroup.LayoutParams @params) => Window.SetContentView(view, @params);
        public T FindViewById<T>(int id) where T : View => Window.FindViewById<T>(id);
        public View FindViewById(int id) => Window.FindViewById(id);

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnPostCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPostResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
        public virtual void OnBackPressed() => Finish();
        public virtual void OnLowMemory() { }

        public virtual void Finish() => Device.Finish(this);
        /// <summary>
        /// This does nothing in this stub. On Android it sets the enter and exit animations of the
        /// next activity transition.
        /// </summary>
        public void OverridePendingTransition(int enterAnim, int exitAnim) { }
        public void RunOnUiThread(Action action) => Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(action);
        /// <summary>
        /// Grants every requested permission, posting the result to the main looper. Android
        /// instead reports what the user or system decides for each permission.
        /// </summary>
        public void RequestPermissions(string[] permissions, int requestCode) =>
            Looper.MainLooper.Post(() => OnRequestPermissionsResult(requestCode, permissions, Array.ConvertAll(permissions, p => Permission.Granted)));

        // Lifecycle, as the activity manager drives it. Fragments follow their host's state.
        internal void PerformCreate()
        {
            LifeState = State.Created;
            // OnCreate and OnPostCreate always receive null here. Android passes the saved state
            // bundle when it re-creates an activity.
            OnCreate(null);
            Fragments?.DispatchState(FragmentManager.Created);
            OnPostCreate(null);
        }
        internal void PerformStart()
        {
            Fragments?.ExecutePendingTransactions();
            Fragments?.DispatchState(FragmentManager.ViewCreated);
            OnStart();
            LifeState = State.Started;
            Fragments?.DispatchState(FragmentManager.Started);
        }
        internal void PerformRestart() { OnRestart(); PerformStart(); }
        internal void PerformResume()
        {
            OnResume();
            LifeState = State.Resumed;
            Fragments?.DispatchState(FragmentManager.Resumed);
            OnPostResume();
        }
        internal void PerformPause() { Fragments?.DispatchState(FragmentManager.Started); OnPause(); LifeState = State.Paused; }
        internal void PerformStop() { Fragments?.DispatchState(FragmentManager.ViewCreated); OnStop(); LifeState = State.Stopped; }
        internal void PerformDestroy()
        {
            Fragments?.DispatchState(FragmentManager.None);
            OnDestroy();
            LifeState = State.Destroyed;
        }
        internal void PerformNewIntent(Intent intent) => OnNewIntent(intent);
        internal virtual void DispatchActivityResult(Fragment who, int requestCode, Result resultCode, Intent data)
        {
            if (who != null && who.IsAdded) who.OnActivityResult(requestCode, (int)resultCode, data);
            else if (who == null) OnActivityResult(requestCode, resultCode, data);
        }
    }
}

namespace AndroidX.Fragment.App
{
    public class FragmentActivity : Android.App.Activity
    {
        public FragmentActivity() { Fragments = new FragmentManager(this, null); }
        protected FragmentActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { Fragments = new FragmentManager(this, null); }

        public FragmentManager SupportFragmentManager => Fragments;

        /// <summary>Back pops the fragment back stack first (as OnBackPressedDispatcher does), then finishes.</summary>
        public override void OnBackPressed()
        {
            if (!Fragments.PopBackStackImmediate()) Finish();
        }
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity
    {
        public AppCompatActivity() { }
        protected AppCompatActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }
}
