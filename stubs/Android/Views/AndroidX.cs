// Stand-in for the AndroidX view libraries the app names: ConstraintLayout/ConstraintSet, CardView,
// CoordinatorLayout (with layout-declared behaviors), DrawerLayout, AppCompat widgets,
// MarginLayoutParamsCompat, EmojiCompat (no-op) and Custom Tabs (a started ACTION_VIEW intent).
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace AndroidX.ConstraintLayout.Widget
{
    public partial class ConstraintLayout : ViewGroup
    {
        public ConstraintLayout(Context context) : base(context) { }
        public ConstraintLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ConstraintLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public ConstraintLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected ConstraintLayout(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);
        public new class LayoutParams : MarginLayoutParams
        {
            public const int ParentId = 0, Unset = -1;
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
        }
    }

    /// <summary>Constraints are only positions, which nothing measures: Connect drops them, ApplyTo checks the ids.</summary>
    public partial class ConstraintSet : Java.Lang.Object
    {
        public const int ParentId = 0, Left = 1, Right = 2, Top = 3, Bottom = 4, Baseline = 5, Start = 6, End = 7;
        public const int WrapContent = -2;
        /// <summary>
        /// No constraints are read from the layout; ConstraintSet.clone copies each child's
        /// constraints.
        /// </summary>
        public void Clone(ConstraintLayout constraintLayout) { }
        public void Connect(int startID, int startSide, int endID, int endSide) { }
        public void ApplyTo(ConstraintLayout constraintLayout)
        {
            for (int i = 0; i < constraintLayout.ChildCount; i++)
                if (constraintLayout.GetChildAt(i).Id == View.NoId)
                    throw new Java.Lang.RuntimeException("All children of ConstraintLayout must have ids to use ConstraintSet");
        }
    }
}

namespace AndroidX.CardView.Widget
{
    public partial class CardView : FrameLayout
    {
        public CardView(Context context) : base(context) { }
        public CardView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CardView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected CardView(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        /// <summary>
        /// The content padding becomes the view's own padding; AndroidX CardView keeps it apart
        /// from the padding the card reserves for its shadow and corners.
        /// </summary>
        public void SetContentPadding(int left, int top, int right, int bottom) => SetPadding(left, top, right, bottom);
    }
}

namespace AndroidX.CoordinatorLayout.Widget
{
    public partial class CoordinatorLayout : ViewGroup
    {
        public CoordinatorLayout(Context context) : base(context) { }
        public CoordinatorLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CoordinatorLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected CoordinatorLayout(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        public partial class Behavior : Java.Lang.Object
        {
            public Behavior() { }
            public Behavior(Context context, IAttributeSet attrs) { }
            protected Behavior(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
            public virtual bool OnInterceptTouchEvent(CoordinatorLayout parent, Java.Lang.Object child, MotionEvent ev) => false;
        }

        /// <summary>Builds the child's app:layout_behavior class through its (Context, IAttributeSet) constructor.</summary>
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                var name = attrs?.GetAttributeValue(LayoutInflater.AppNs, "layout_behavior");
                // A behavior given as a @string reference is skipped, so the child gets no
                // Behavior; Android resolves the reference to the class name and builds that
                // class.
                if (string.IsNullOrEmpty(name) || name.StartsWith("@")) return;
                if (name.StartsWith(".")) name = c.PackageName + name;
                var type = FindType(name) ?? throw new InflateException("Could not find layout_behavior class " + name);
                Behavior = (Behavior)Activator.CreateInstance(type, c, attrs);
            }
            public Behavior Behavior { get; set; }

            static Type FindType(string name)
            {
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                    foreach (var n in new[] { name, name.StartsWith("com.") ? name.Substring(4) : name })
                        if (asm.GetType(n, false, true) is Type t && typeof(Behavior).IsAssignableFrom(t)) return t;
                return null;
            }
        }
    }
}

namespace AndroidX.DrawerLayout.Widget
{
    public partial class DrawerLayout : ViewGroup
    {
        public DrawerLayout(Context context) : base(context) { }
        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected DrawerLayout(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }
}

namespace AndroidX.Core.View
{
    public static class MarginLayoutParamsCompat { }
}

namespace AndroidX.AppCompat.Widget
{
    public partial class AppCompatTextView : TextView
    {
        public AppCompatTextView(Context context) : base(context) { }
        public AppCompatTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AppCompatTextView(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        /// <summary>Auto-sizing needs layout, which never happens: the presets are dropped.</summary>
        public void SetAutoSizeTextTypeUniformWithPresetSizes(int[] presetSizes, int unit) { }
    }
    public partial class AppCompatButton : Button
    {
        public AppCompatButton(Context context) : base(context) { }
        public AppCompatButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AppCompatButton(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }
    public partial class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context) { }
        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected Toolbar(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }
}

namespace AndroidX.Emoji.Text
{
    /// <summary>Emoji need no font download here: Init only makes the instance.</summary>
    public partial class EmojiCompat : Java.Lang.Object
    {
        static EmojiCompat instance;
        EmojiCompat() { }
        public static EmojiCompat Init(Config config) => instance ??= new EmojiCompat();
        public abstract partial class Config : Java.Lang.Object
        {
            protected Config() { }
        }
    }
}

namespace AndroidX.Emoji.Bundled
{
    public partial class BundledEmojiCompatConfig : AndroidX.Emoji.Text.EmojiCompat.Config
    {
        public BundledEmojiCompatConfig(Context context) { }
    }
}

namespace AndroidX.Emoji.Widget
{
    public partial class EmojiAppCompatTextView : AndroidX.AppCompat.Widget.AppCompatTextView
    {
        public EmojiAppCompatTextView(Context context) : base(context) { }
        public EmojiAppCompatTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public EmojiAppCompatTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected EmojiAppCompatTextView(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }
    public partial class EmojiAppCompatButton : AndroidX.AppCompat.Widget.AppCompatButton
    {
        public EmojiAppCompatButton(Context context) : base(context) { }
        public EmojiAppCompatButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public EmojiAppCompatButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected EmojiAppCompatButton(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }
}

namespace AndroidX.Browser.CustomTabs
{
    /// <summary>Launching opens the URL the way a browser intent does: context.StartActivity(ACTION_VIEW, uri).</summary>
    public partial class CustomTabsIntent : Java.Lang.Object
    {
        CustomTabsIntent(Intent intent) { Intent = intent; }
        public Intent Intent { get; }
        public void LaunchUrl(Context context, Android.Net.Uri url)
        {
            Intent.SetData(url);
            context.StartActivity(Intent);
        }
        public sealed partial class Builder : Java.Lang.Object
        {
            public Builder() { }
            /// <summary>
            /// The built intent carries no Custom Tabs extras; AndroidX's builder adds the session
            /// extra that marks the launch as a Custom Tab.
            /// </summary>
            public CustomTabsIntent Build() => new CustomTabsIntent(new Intent(Intent.ActionView));
        }
    }
}

namespace AndroidX.AppCompat.Extensions
{
    /// <summary>The app imports this namespace but uses nothing from it; a namespace needs a type to exist.</summary>
    public static class NamespaceMarker { }
}
