// Stand-in for android.widget's other views: ImageView, ProgressBar family, the layouts, pickers (NumberPicker,
// TimePicker with its spinner-mode children) and the Spinner, which really calls its adapter.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public partial class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected FrameLayout(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, GravityFlags gravity) : base(width, height) { Gravity = gravity; }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
            public GravityFlags Gravity { get; set; }
        }
    }

    public partial class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected LinearLayout(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
        }
    }

    public partial class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected RelativeLayout(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    public partial class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ScrollView(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }
    public partial class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context) { }
        public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public HorizontalScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected HorizontalScrollView(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    public partial class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            var src = attrs?.GetAttributeValue(LayoutInflater.AndroidNs, "src") ?? attrs?.GetAttributeValue(LayoutInflater.AppNs, "srcCompat");
            var id = LayoutInflater.ResolveReference(src);
            if (id != 0) Drawable = Drawable.ForResource(id);
        }
        protected ImageView(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        /// <summary>A Java enum in the binding: static instances.</summary>
        public sealed class ScaleType : Java.Lang.Object
        {
            readonly string name;
            ScaleType(string name) { this.name = name; }
            public override string ToString() => name;
            public static ScaleType Center { get; } = new ScaleType("CENTER");
            public static ScaleType CenterCrop { get; } = new ScaleType("CENTER_CROP");
            public static ScaleType CenterInside { get; } = new ScaleType("CENTER_INSIDE");
        }

        public Drawable Drawable { get; private set; }
        /// <summary>
        /// The scale type is dropped in this stub and the image never changes, unlike Android,
        /// which stores it and uses it to scale the drawable when the view is drawn.
        /// </summary>
        public void SetScaleType(ScaleType scaleType) { }
        public virtual void SetImageResource(int resId) => Drawable = resId == 0 ? null : Drawable.ForResource(resId);
        public virtual void SetImageDrawable(Drawable drawable) => Drawable = drawable;
        /// <summary>
        /// The color filter is dropped in this stub, unlike Android, which tints the drawn image
        /// with the given color and Porter-Duff mode.
        /// </summary>
        public void SetColorFilter(Color color, PorterDuff.Mode mode) { }
        /// <summary>An image from the app's resources shows as [name], one loaded from the web as [last part of its URL].</summary>
        internal override string ScreenText => Drawable?.ResourceId is int id && id != 0 && Android.Runtime.AppPackage.NameOf(id) is { } n ? "[" + n.Name + "]"
            : Drawable?.ToString() is string s && s.StartsWith("http") ? "[" + s.Substring(s.LastIndexOf('/') + 1) + "]" : null;
    }

    public partial class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { Clickable = true; }
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { Clickable = true; }
        public ImageButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Clickable = true; }
        protected ImageButton(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    public partial class ProgressBar : View
    {
        int progress, max = 100;
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected ProgressBar(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public bool Indeterminate { get; set; } = true;
        /// <summary>
        /// Lowering Max here leaves a higher progress untouched until the next set, unlike Android,
        /// whose setMax also pulls the current progress down to the new maximum.
        /// </summary>
        public int Max { get => max; set => max = value; }
        public virtual int Progress { get => progress; set => SetProgress(value, false); }
        /// <summary>
        /// The animate flag is ignored in this stub and the value is stored at once, unlike
        /// Android, which can animate the bar toward the new progress.
        /// </summary>
        public void SetProgress(int value, bool animate) => SetProgressInternal(value, false);
        internal virtual void SetProgressInternal(int value, bool fromUser) => progress = Math.Max(0, Math.Min(max, value));
    }

    public abstract partial class AbsSeekBar : ProgressBar
    {
        protected AbsSeekBar(Context context) : base(context) { Indeterminate = false; }
        protected AbsSeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { Indeterminate = false; }
        protected AbsSeekBar(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    public partial class SeekBar : AbsSeekBar
    {
        public class ProgressChangedEventArgs : EventArgs
        {
            public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser) { SeekBar = seekBar; Progress = progress; FromUser = fromUser; }
            public SeekBar SeekBar { get; }
            public int Progress { get; }
            public bool FromUser { get; }
        }
        public SeekBar(Context context) : base(context) { }
        public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected SeekBar(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;
        internal override void SetProgressInternal(int value, bool fromUser)
        {
            var old = Progress;
            base.SetProgressInternal(value, fromUser);
            if (old != Progress) ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, Progress, fromUser));
        }
    }

    public partial class RatingBar : AbsSeekBar
    {
        public class RatingBarChangeEventArgs : EventArgs
        {
            public RatingBarChangeEventArgs(RatingBar ratingBar, float rating, bool fromUser) { RatingBar = ratingBar; Rating = rating; FromUser = fromUser; }
            public RatingBar RatingBar { get; }
            public float Rating { get; }
            public bool FromUser { get; }
        }
        float rating;
        public RatingBar(Context context) : base(context) { }
        public RatingBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected RatingBar(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public event EventHandler<RatingBarChangeEventArgs> RatingBarChange;
        /// <summary>
        /// Rating is a separate float here with no upper limit, unlike Android, where it is kept as
        /// the bar's progress and bounded by the number of stars and the step size.
        /// </summary>
        public float Rating
        {
            get => rating;
            set { if (rating == value) return; rating = value; RatingBarChange?.Invoke(this, new RatingBarChangeEventArgs(this, value, false)); }
        }
    }

    public partial class RadioGroup : LinearLayout
    {
        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId) { CheckedId = checkedId; }
            public int CheckedId { get; }
        }
        public RadioGroup(Context context) : base(context) { }
        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected RadioGroup(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        public int CheckedRadioButtonId { get; private set; } = NoId;
        public void Check(int id)
        {
            if (id == CheckedRadioButtonId) return;
            CheckedRadioButtonId = id;
            for (int i = 0; i < ChildCount; i++)
                if (GetChildAt(i) is RadioButton r) r.Checked = r.Id == id;
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(id));
        }
    }

    public partial class NumberPicker : LinearLayout
    {
        public class ValueChangeEventArgs : EventArgs
        {
            public ValueChangeEventArgs(NumberPicker picker, int oldVal, int newVal) { Picker = picker; OldVal = oldVal; NewVal = newVal; }
            public NumberPicker Picker { get; }
            public int OldVal { get; }
            public int NewVal { get; }
        }
        public class ScrollEventArgs : EventArgs
        {
            public ScrollEventArgs(NumberPicker view, NumberPickerScrollState scrollState) { View = view; ScrollState = scrollState; }
            public NumberPicker View { get; }
            public NumberPickerScrollState ScrollState { get; }
        }
        int min, max, value;
        public NumberPicker(Context context) : base(context) { }
        public NumberPicker(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public NumberPicker(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected NumberPicker(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public event EventHandler<ValueChangeEventArgs> ValueChanged;
        public event EventHandler<ScrollEventArgs> Scroll;
        /// <summary>
        /// A negative minimum is accepted in this stub and can pull MaxValue down with it, unlike
        /// Android, where setMinValue throws IllegalArgumentException for values below zero.
        /// </summary>
        public int MinValue { get => min; set { min = value; if (max < min) max = min; Value = this.value; } }
        /// <summary>
        /// A negative maximum is accepted here and can pull MinValue down with it, unlike Android,
        /// where setMaxValue throws IllegalArgumentException for values below zero.
        /// </summary>
        public int MaxValue { get => max; set { max = value; if (min > max) min = max; Value = this.value; } }
        /// <summary>Set by code: no event, as on Android.</summary>
        public int Value { get => value; set => this.value = Math.Max(min, Math.Min(max, value)); }
        public string[] DisplayedValues { get; set; }
        public int SelectionDividerHeight { get; set; }

        /// <summary>What a user's flick does: moves the value and raises ValueChanged.</summary>
        internal void SetValueByUser(int newValue)
        {
            var old = value;
            Value = newValue;
            Scroll?.Invoke(this, new ScrollEventArgs(this, NumberPickerScrollState.Idle));
            if (old == value) return;
            ValueChanged?.Invoke(this, new ValueChangeEventArgs(this, old, value));
        }
        internal override string ScreenText =>
            DisplayedValues != null && value - min >= 0 && value - min < DisplayedValues.Length ? DisplayedValues[value - min] : value.ToString();
    }
    public enum NumberPickerScrollState { Idle = 0, TouchScroll = 1, Fling = 2 }

    /// <summary>Spinner mode: children with the framework ids timePickerLayout, hour, divider, minute and amPm.</summary>
    public partial class TimePicker : FrameLayout
    {
        public class TimeChangedEventArgs : EventArgs
        {
            public TimeChangedEventArgs(int hourOfDay, int minute) { HourOfDay = hourOfDay; Minute = minute; }
            public int HourOfDay { get; }
            public int Minute { get; }
        }
        NumberPicker hour, minute, amPm;
        public TimePicker(Context context) : base(context) => Build();
        public TimePicker(Context context, IAttributeSet attrs) : base(context, attrs) => Build();
        public TimePicker(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) => Build();
        protected TimePicker(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) => Build();

        void Build()
        {
            var ctx = Context;
            var layout = new LinearLayout(ctx) { Id = Resources.FrameworkId("id", "timePickerLayout") };
            var row = new LinearLayout(ctx);
            hour = new NumberPicker(ctx) { Id = Resources.FrameworkId("id", "hour"), MaxValue = 23 };
            minute = new NumberPicker(ctx) { Id = Resources.FrameworkId("id", "minute"), MaxValue = 59 };
            amPm = new NumberPicker(ctx) { Id = Resources.FrameworkId("id", "amPm"), MaxValue = 1, DisplayedValues = new[] { "AM", "PM" }, Visibility = ViewStates.Gone };
            row.AddView(hour);
            row.AddView(new TextView(ctx) { Id = Resources.FrameworkId("id", "divider"), Text = ":" });
            row.AddView(minute);
            layout.AddView(row);
            layout.AddView(amPm);
            AddView(layout);
            var now = DateTime.Now;
            hour.Value = now.Hour;
            minute.Value = now.Minute;
            hour.ValueChanged += (s, e) => Changed();
            minute.ValueChanged += (s, e) => Changed();
        }

        public event EventHandler<TimeChangedEventArgs> TimeChanged;
        public int Hour { get => hour.Value; set { if (hour.Value == value) return; hour.Value = value; Changed(); } }
        public int Minute { get => minute.Value; set { if (minute.Value == value) return; minute.Value = value; Changed(); } }
        void Changed()
        {
            amPm.Value = hour.Value < 12 ? 0 : 1;
            TimeChanged?.Invoke(this, new TimeChangedEventArgs(Hour, Minute));
        }
        internal override string ScreenText => $"{Hour:00}:{Minute:00}";
    }

    // Adapter views
    public interface IAdapter
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }
    public interface IListAdapter : IAdapter { }
    public interface ISpinnerAdapter : IAdapter { View GetDropDownView(int position, View convertView, ViewGroup parent); }

    public abstract partial class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        internal event Action Changed;
        protected BaseAdapter() { }
        protected BaseAdapter(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);
        public virtual void NotifyDataSetChanged() => Changed?.Invoke();
    }

    public abstract partial class AdapterView : ViewGroup
    {
        public const int InvalidPosition = -1;
        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
        public class NothingSelectedEventArgs : EventArgs
        {
            public NothingSelectedEventArgs(AdapterView parent) { Parent = parent; }
            public AdapterView Parent { get; }
        }
        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AdapterView(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public event EventHandler<NothingSelectedEventArgs> NothingSelected;
        internal abstract IAdapter RawAdapter { get; }
        public int SelectedItemPosition { get; internal set; } = InvalidPosition;
        public int Count => RawAdapter?.Count ?? 0;
        internal void RaiseItemSelected(int position)
        {
            if (position < 0) NothingSelected?.Invoke(this, new NothingSelectedEventArgs(this));
            else ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, GetChildAt(0), position, RawAdapter.GetItemId(position)));
        }
    }

    public abstract partial class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AdapterView(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        T adapter;
        internal override IAdapter RawAdapter => adapter;
        public virtual T Adapter
        {
            get => adapter;
            set
            {
                if (adapter is BaseAdapter old) old.Changed -= Refresh;
                adapter = value;
                if (adapter is BaseAdapter a) a.Changed += Refresh;
                OnAdapterSet();
            }
        }
        internal virtual void OnAdapterSet() => Refresh();
        internal abstract void Refresh();
    }

    public abstract partial class AbsSpinner : AdapterView<ISpinnerAdapter>
    {
        protected AbsSpinner(Context context) : base(context) { }
        protected AbsSpinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AbsSpinner(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    /// <summary>Shows the selected item's view; selecting raises ItemSelected on the next loop, as the first layout does on Android.</summary>
    public partial class Spinner : AbsSpinner
    {
        public Spinner(Context context) : base(context) { }
        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>
        /// defStyleAttr is ignored in this stub and never reaches the base constructor, unlike
        /// Android, which applies the given style attribute to the spinner.
        /// </summary>
        public Spinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }
        protected Spinner(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        internal override void OnAdapterSet()
        {
            SelectedItemPosition = InvalidPosition;
            SetSelection(Count > 0 ? 0 : InvalidPosition);
        }
        public void SetSelection(int position) => SetSelection(position, false);
        public void SetSelection(int position, bool animate)
        {
            if (position >= Count) return;
            bool changed = position != SelectedItemPosition;
            SelectedItemPosition = position;
            Refresh();
            if (changed) Post(() => RaiseItemSelected(SelectedItemPosition));
        }
        internal override void Refresh()
        {
            RemoveAllViews();
            if (SelectedItemPosition >= 0 && SelectedItemPosition < Count) AddView(Adapter.GetView(SelectedItemPosition, null, this));
        }
    }
}
