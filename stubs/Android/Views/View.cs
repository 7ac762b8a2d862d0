// Stand-in for android.view.View and ViewGroup: a plain view tree (ids, visibility, focus, clicks, layout params)
// that the rest of the stand-in builds on; no drawing or measuring. Members are added in partial files.
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views.Animations;

namespace Android.Util
{
    public partial interface IAttributeSet
    {
        string GetAttributeValue(string namespaceUri, string name);
        bool GetAttributeBooleanValue(string namespaceUri, string attribute, bool defaultValue);
        string IdAttribute { get; }
    }
}

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }
    public enum MeasureSpecMode { Unspecified = 0, Exactly = 0x40000000, AtMost = unchecked((int)0x80000000) }
    public enum StatusBarVisibility { Visible = 0, Hidden = 1 }
    [Flags]
    public enum SystemUiFlags
    {
        Visible = 0, LowProfile = 1, HideNavigation = 2, Fullscreen = 4, LightNavigationBar = 0x10, LayoutStable = 0x100,
        LayoutHideNavigation = 0x200, LayoutFullscreen = 0x400, Immersive = 0x800, ImmersiveSticky = 0x1000, LightStatusBar = 0x2000
    }
    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0, Left = 3, Right = 5, Top = 48, Bottom = 80, CenterHorizontal = 1, CenterVertical = 16, Center = 17,
        Start = 8388611, End = 8388613, FillHorizontal = 7, FillVertical = 112, Fill = 119
    }

    public partial interface IViewParent { }

    public partial class View : Java.Lang.Object
    {
        public const int NoId = -1;
        static int nextGeneratedId = 1;
        readonly Context context;
        ViewStates visibility;
        bool selected, enabled = true;
        internal View focused;
        internal ViewGroup.LayoutParams layoutParams;

        public View(Context context) { this.context = context; }
        public View(Context context, IAttributeSet attrs) : this(context) => ApplyAttributes(attrs);
        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context) => ApplyAttributes(attrs);
        public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context) => ApplyAttributes(attrs);
        protected View(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public Context Context => context;
        public Resources Resources => context?.Resources;
        public virtual int Id { get; set; } = NoId;
        public IViewParent Parent { get; internal set; }
        public View RootView { get { var v = this; while (v.Parent is View p) v = p; return v; } }
        public Java.Lang.Object Tag { get; set; }
        public string ContentDescription { get; set; }
        public virtual ViewStates Visibility { get => visibility; set => visibility = value; }
        public virtual bool Enabled { get => enabled; set => enabled = value; }
        /// <summary>
        /// Children are notified on every set, even when the value is unchanged. Android dispatches
        /// to children only when the selected state changes.
        /// </summary>
        public virtual bool Selected { get => selected; set { selected = value; DispatchSetSelected(value); } }
        internal virtual void DispatchSetSelected(bool value) { }
        public bool Clickable { get; set; }
        public bool Focusable { get; set; }
        public bool FocusableInTouchMode { get; set; }
        public float Alpha { get; set; } = 1f;
        public float ScaleX { get; set; } = 1f;
        public float ScaleY { get; set; } = 1f;
        public float TranslationX { get; set; }
        public float TranslationY { get; set; }
        public Drawable Background { get; set; }
        public ViewOutlineProvider OutlineProvider { get; set; }
        public bool ClipToOutline { get; set; }
        public bool VerticalScrollBarEnabled { get; set; } = true;
        public StatusBarVisibility SystemUiVisibility { get; set; }

        public virtual ViewGroup.LayoutParams LayoutParameters { get => layoutParams; set => layoutParams = value; }

        // Geometry: nothing is laid out for real; Layout/Measure only store what they are given.
        public int Left { get; private set; }
        public int Top { get; private set; }
        public int Right { get; private set; }
        public int Bottom { get; private set; }
        public int Width => Right - Left;
        public int Height => Bottom - Top;
        public int MeasuredWidth { get; private set; }
        public int MeasuredHeight { get; private set; }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public void SetPadding(int left, int top, int right, int bottom) { PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom; }
        public void Measure(int widthMeasureSpec, int heightMeasureSpec) => OnMeasure(widthMeasureSpec, heightMeasureSpec);
        /// <summary>
        /// This takes the spec size in every mode. Android's default measure gives the suggested
        /// minimum size under Unspecified.
        /// </summary>
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) =>
            SetMeasuredDimension(MeasureSpec.GetSize(widthMeasureSpec), MeasureSpec.GetSize(heightMeasureSpec));
        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight) { MeasuredWidth = measuredWidth; MeasuredHeight = measuredHeight; }
        public void Layout(int l, int t, int r, int b) { Left = l; Top = t; Right = r; Bottom = b; }
        public virtual void Draw(Canvas canvas) => OnDraw(canvas);
        protected virtual void OnDraw(Canvas canvas) { }
        public void SetWillNotDraw(bool willNotDraw) { }

        public void SetBackgroundDrawable(Drawable d) => Background = d;

        // Drawable state: only what custom views merge in themselves.
        protected virtual int[] OnCreateDrawableState(int extraSpace) => new int[extraSpace];
        protected static int[] MergeDrawableStates(int[] baseState, int[] additionalState)
        {
            int i = baseState.Length - 1;
            while (i >= 0 && baseState[i] == 0) i--;
            Array.Copy(additionalState, 0, baseState, i + 1, additionalState.Length);
            return baseState;
        }
        /// <summary>
        /// This does nothing here, whereas Android recomputes the drawable state and applies it to
        /// the background.
        /// </summary>
        public void RefreshDrawableState() { }

        /// <summary>
        /// The first id given is 2 and ids never wrap. Android starts at 1 and wraps back to 1 at
        /// its id limit.
        /// </summary>
        public static int GenerateViewId() => Interlocked.Increment(ref nextGeneratedId);

        public static View Inflate(Context context, int resource, ViewGroup root) => LayoutInflater.From(context).Inflate(resource, root);

        public T FindViewById<T>(int id) where T : View => FindViewTraversal(id) as T;
        public View FindViewById(int id) => FindViewTraversal(id);
        internal virtual View FindViewTraversal(int id) => id != NoId && Id == id ? this : null;

        public bool IsAttachedToWindow => RootView is WindowDecorView;
        internal Window AttachedWindow => (RootView as WindowDecorView)?.Window;
        public IBinder WindowToken => AttachedWindow?.Token;

        /// <summary>What the device console prints for this view (its text), or null.</summary>
        internal virtual string ScreenText => null;
        /// <summary>What the device console adds at the end of this view's line, after its text and marks (a vendor view
        /// overrides it, e.g. an animation's progress), or null.</summary>
        protected internal virtual string ScreenState => null;

        // Clicks
        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) { Handled = handled; }
            public bool Handled { get; set; }
        }
        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }
            public bool HasFocus { get; }
        }

        EventHandler click;
        public event EventHandler Click { add { click += value; Clickable = true; } remove { click -= value; } }
        public event EventHandler<LongClickEventArgs> LongClick;
        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public virtual bool PerformClick()
        {
            if (click == null) return false;
            click?.Invoke(this, EventArgs.Empty);
            return true;
        }
        public virtual bool OnTouchEvent(MotionEvent e) => false;

        // Focus: one focused view per view tree, held by its root.
        public virtual bool HasFocus => RootView.focused is View f && (f == this || IsAncestorOf(f));
        bool IsAncestorOf(View v) { for (var p = v.Parent as View; p != null; p = p.Parent as View) if (p == this) return true; return false; }
        public View FindFocus() => RootView.focused is View f && (f == this || IsAncestorOf(f)) ? f : null;
        /// <summary>
        /// Focusable and FocusableInTouchMode are not checked, so any visible enabled view takes
        /// focus. Android refuses a view that is not focusable, or not focusable in touch mode
        /// while in touch mode.
        /// </summary>
        public bool RequestFocus()
        {
            if (Visibility != ViewStates.Visible || !Enabled) return false;
            var root = RootView;
            var old = root.focused;
            if (old == this) return true;
            root.focused = this;
            old?.OnFocusChanged(false);
            OnFocusChanged(true);
            return true;
        }
        void OnFocusChanged(bool gainFocus)
        {
            FocusChange?.Invoke(this, new FocusChangeEventArgs(gainFocus));
        }
        internal void DropFocusOnDetach(View oldRoot)
        {
            if (oldRoot.focused is View f && (f == this || IsAncestorOf(f))) { oldRoot.focused = null; f.OnFocusChanged(false); }
        }

        // Message queue: posted work runs on the UI thread's looper.
        public bool Post(Action action) => new Handler(Looper.MainLooper).Post(action);

        ViewPropertyAnimator animator;
        public ViewPropertyAnimator Animate() => animator ??= new ViewPropertyAnimator(this);

        public virtual void OnAttachedToWindow() { }
        public virtual void OnDetachedFromWindow() { }

        public static class MeasureSpec
        {
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & 0x3fffffff) | (int)mode;
            public static int GetSize(int measureSpec) => measureSpec & 0x3fffffff;
            public static MeasureSpecMode GetMode(int measureSpec) => (MeasureSpecMode)(measureSpec & unchecked((int)0xc0000000));
        }
    }

    public partial class ViewGroup : View, IViewParent
    {
        readonly List<View> children = new List<View>();
        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected ViewGroup(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public int ChildCount => children.Count;
        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;
        /// <summary>Whether the user can see this child (pagers show only their current page).</summary>
        internal virtual bool IsChildShown(View child) => true;

        public void AddView(View child) => AddView(child, -1);
        public void AddView(View child, int index) => AddView(child, index, child.LayoutParameters ?? GenerateDefaultLayoutParams());
        public void AddView(View child, LayoutParams @params) => AddView(child, -1, @params);
        public void AddView(View child, int width, int height) => AddView(child, -1, new LayoutParams(width, height));
        /// <summary>
        /// A child that already has a parent is moved here, and an index past the end appends.
        /// Android throws in both cases.
        /// </summary>
        public virtual void AddView(View child, int index, LayoutParams @params)
        {
            if (child == null) throw new ArgumentNullException(nameof(child));
            (child.Parent as ViewGroup)?.RemoveView(child);
            child.layoutParams = @params;
            if (index < 0 || index > children.Count) children.Add(child); else children.Insert(index, child);
            child.Parent = this;
            if (IsAttachedToWindow) DispatchAttached(child, true);
        }
        public virtual void RemoveView(View child)
        {
            int i = children.IndexOf(child);
            if (i >= 0) RemoveViewAt(i);
        }
        public virtual void RemoveViewAt(int index)
        {
            var child = children[index];
            var root = RootView;
            bool attached = IsAttachedToWindow;
            children.RemoveAt(index);
            child.Parent = null;
            child.DropFocusOnDetach(root);
            if (attached) DispatchAttached(child, false);
        }
        public virtual void RemoveAllViews()
        {
            for (int i = children.Count - 1; i >= 0; i--) RemoveViewAt(i);
        }
        static void DispatchAttached(View v, bool attached)
        {
            if (attached) v.OnAttachedToWindow(); else v.OnDetachedFromWindow();
            if (v is ViewGroup g) foreach (var c in g.children.ToArray()) DispatchAttached(c, attached);
        }
        public virtual void BringChildToFront(View child)
        {
            if (children.Remove(child)) children.Add(child);
        }
        public void SetClipChildren(bool clipChildren) { }
        public void SetClipToPadding(bool clipToPadding) { }
        protected virtual LayoutParams GenerateDefaultLayoutParams() => new MarginLayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
        public virtual LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new MarginLayoutParams(Context, attrs);

        internal override void DispatchSetSelected(bool value) { foreach (var c in children) c.Selected = value; }

        public static int GetChildMeasureSpec(int spec, int padding, int childDimension)
        {
            if (childDimension >= 0) return MeasureSpec.MakeMeasureSpec(childDimension, MeasureSpecMode.Exactly);
            var mode = MeasureSpec.GetMode(spec);
            var size = Math.Max(0, MeasureSpec.GetSize(spec) - padding);
            if (childDimension == LayoutParams.WrapContent && mode == MeasureSpecMode.Exactly) mode = MeasureSpecMode.AtMost;
            return MeasureSpec.MakeMeasureSpec(size, mode);
        }

        internal override View FindViewTraversal(int id)
        {
            if (id == NoId) return null;
            if (Id == id) return this;
            foreach (var c in children)
                if (c.FindViewTraversal(id) is View v) return v;
            return null;
        }

        public partial class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1, WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public LayoutParams(LayoutParams source) : this(source.Width, source.Height) { }
            public LayoutParams(Context c, IAttributeSet attrs) : this(Dimension(attrs, "layout_width"), Dimension(attrs, "layout_height")) { }
            protected LayoutParams(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
            public int Width { get; set; }
            public int Height { get; set; }

            /// <summary>
            /// A value such as 16dp or 12sp reads as 16 or 12 with no density scaling, and a
            /// missing or unreadable value gives WrapContent. Android converts units to pixels, and
            /// its inflater throws when layout_width or layout_height is missing.
            /// </summary>
            internal static int Dimension(IAttributeSet attrs, string name)
            {
                var v = attrs?.GetAttributeValue(LayoutInflater.AndroidNs, name);
                return v == "match_parent" || v == "fill_parent" ? MatchParent : int.TryParse(v?.TrimEnd('d', 'p', 'x', 's'), out var n) ? n : WrapContent;
            }
        }

        public partial class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public MarginLayoutParams(LayoutParams source) : base(source)
            {
                if (source is MarginLayoutParams m) { LeftMargin = m.LeftMargin; TopMargin = m.TopMargin; RightMargin = m.RightMargin; BottomMargin = m.BottomMargin; }
            }
            public MarginLayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            protected MarginLayoutParams(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
            /// <summary>
            /// This is an alias of LeftMargin here. Android keeps the start margin separate and
            /// resolves it by layout direction.
            /// </summary>
            public int MarginStart { get => LeftMargin; set => LeftMargin = value; }
        }
    }

    public class ViewOutlineProvider : Java.Lang.Object
    {
        public static ViewOutlineProvider Background { get; } = new ViewOutlineProvider();
        public static ViewOutlineProvider Bounds { get; } = new ViewOutlineProvider();
    }

    /// <summary>A touch; nothing delivers touches here, the console taps through PerformClick.</summary>
    public class MotionEvent : Java.Lang.Object
    {
        readonly float y;
        /// <summary>
        /// The x value is dropped, whereas Android's MotionEvent also reports it through GetX.
        /// </summary>
        internal MotionEvent(MotionEventActions action, float x, float y) { Action = action; this.y = y; }
        public MotionEventActions Action { get; }
        public float GetY() => y;
    }

    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }
}
