// Stand-in for android.view.Window (decor view with a content frame; flags and looks are taken, not kept) and the
// soft keyboard (android.view.inputmethod.InputMethodManager, which only records shows and hides).
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Widget;

namespace Android.Views
{
    [Flags]
    public enum WindowManagerFlags
    {
        DimBehind = 2, NotFocusable = 8, NotTouchable = 0x10, KeepScreenOn = 0x80, LayoutInScreen = 0x100, LayoutNoLimits = 0x200,
        Fullscreen = 0x400, ForceNotFullscreen = 0x800, Secure = 0x2000, TranslucentStatus = 0x4000000,
        TranslucentNavigation = 0x8000000, DrawsSystemBarBackgrounds = unchecked((int)0x80000000)
    }
    public enum WindowFeatures { OptionsPanel = 0, NoTitle = 1, Progress = 2, ActionBar = 8, ActionBarOverlay = 9, ContentTransitions = 12 }

    /// <summary>The root of a window's view tree; views under it are attached and can be shown.</summary>
    internal sealed class WindowDecorView : FrameLayout
    {
        internal WindowDecorView(Window window) : base(window.Context) { Window = window; }
        internal Window Window { get; }
    }

    public partial class Window : Java.Lang.Object
    {
        public const int IdAndroidContent = 16908290;
        readonly WindowDecorView decor;
        readonly FrameLayout content;

        /// <summary>Made by the activity or dialog that owns the window.</summary>
        internal Window(Context context)
        {
            Context = context;
            decor = new WindowDecorView(this);
            content = new FrameLayout(context) { Id = IdAndroidContent };
            decor.AddView(content, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
            Token = new Binder();
        }

        public Context Context { get; }
        internal IBinder Token { get; }
        public View DecorView => decor;
        public View CurrentFocus => decor.FindFocus();
        public T FindViewById<T>(int id) where T : View => decor.FindViewById<T>(id);
        public View FindViewById(int id) => decor.FindViewById(id);

        public void SetContentView(View view) => SetContentView(view, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
        public void SetContentView(View view, ViewGroup.LayoutParams @params)
        {
            content.RemoveAllViews();
            content.AddView(view, @params);
        }

        // Nothing draws the window: these are taken and dropped.
        public void AddFlags(WindowManagerFlags flags) { }
        public void ClearFlags(WindowManagerFlags flags) { }
        public void SetStatusBarColor(Color color) { }
        public bool RequestFeature(WindowFeatures featureId) => true;
        public void SetLayout(int width, int height) { }
        public void SetBackgroundDrawable(Drawable drawable) { }
        public void SetDimAmount(float amount) { }
    }
}

namespace Android.Views.InputMethods
{
    [Flags] public enum ShowFlags { None = 0, Implicit = 1, Forced = 2 }
    [Flags] public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }

    /// <summary>The soft keyboard: one per device, got through Context.GetSystemService(Context.InputMethodService).</summary>
    public partial class InputMethodManager : Java.Lang.Object
    {
        internal InputMethodManager() { }
        /// <summary>Whether the keyboard is up.</summary>
        internal bool Shown { get; private set; }
        public bool IsAcceptingText => Shown;

        public bool ShowSoftInput(View view, ShowFlags flags)
        {
            Shown = true;
            return true;
        }
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            if (!Shown || windowToken == null) return false;
            Shown = false;
            return true;
        }
        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) => Shown = !Shown;
    }
}
