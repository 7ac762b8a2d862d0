// Stand-in for android.widget.TextView, EditText, Button and the compound buttons: text held as plain text,
// text watchers (TextChanged...) raised on every set, no layout or drawing.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Java.Lang;

namespace Android.Widget
{
    public partial class TextView : View
    {
        string text = "";
        ICharSequence formatted;
        readonly Drawable[] compound = new Drawable[4];

        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            if (attrs == null) return;
            var t = LayoutInflater.ResolveText(context, attrs.GetAttributeValue(LayoutInflater.AndroidNs, "text"));
            if (t != null) text = t;
            Hint = LayoutInflater.ResolveText(context, attrs.GetAttributeValue(LayoutInflater.AndroidNs, "hint"));
        }
        protected TextView(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public enum BufferType { Normal = 0, Spannable = 1, Editable = 2 }

        public event EventHandler<TextChangedEventArgs> BeforeTextChanged;
        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        public string Text { get => text; set => SetText(value, null); }
        public ICharSequence TextFormatted { get => formatted ?? new Java.Lang.String(text); set => SetText(value?.ToString(), value); }
        public void SetText(string text) => SetText(text, null);
        public void SetText(int resid) => SetText(Resources.GetString(resid), null);
        public void SetText(ICharSequence text, BufferType type) => SetText(text?.ToString(), text);
        /// <summary>
        /// The type is ignored and TextFormatted stays unset, so a later read of TextFormatted
        /// gives a plain Java string. Android wraps the text as spannable or editable for those
        /// types.
        /// </summary>
        public void SetText(string text, BufferType type) => SetText(text, null);
        public int Length() => text.Length;

        void SetText(string value, ICharSequence seq)
        {
            value ??= "";
            var old = text;
            BeforeTextChanged?.Invoke(this, new TextChangedEventArgs(new CharSequenceText(old), 0, old.Length, value.Length));
            text = value;
            formatted = seq;
            TextChanged?.Invoke(this, new TextChangedEventArgs(new CharSequenceText(value), 0, old.Length, value.Length));
            // Editable is null unless the caller passed an IEditable, whereas Android hands
            // watchers the view's own editable text.
            AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(seq as IEditable));
        }

        public string Hint { get; set; }

        // Looks: stored only.
        float textSize = -1;
        public virtual float TextSize
        {
            get => textSize >= 0 ? textSize : TypedValue.ApplyDimension(ComplexUnitType.Sp, 14, Resources.DisplayMetrics);
            set => textSize = TypedValue.ApplyDimension(ComplexUnitType.Sp, value, Resources.DisplayMetrics);
        }
        public virtual void SetTextSize(ComplexUnitType unit, float size) => textSize = TypedValue.ApplyDimension(unit, size, Resources.DisplayMetrics);
        public Paint Paint { get; } = new Paint();
        public float LetterSpacing { get; set; }
        public IMovementMethod MovementMethod { get; set; }
        public virtual bool OnPreDraw() => true;

        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom) =>
            SetCompoundDrawables(Res(left), Res(top), Res(right), Res(bottom));
        static Drawable Res(int id) => id == 0 ? null : Drawable.ForResource(id);
        /// <summary>
        /// Here this does the same as SetCompoundDrawables: unlike Android, it does not set each
        /// drawable's bounds to its intrinsic size.
        /// </summary>
        public void SetCompoundDrawablesWithIntrinsicBounds(Drawable left, Drawable top, Drawable right, Drawable bottom) =>
            SetCompoundDrawables(left, top, right, bottom);
        public void SetCompoundDrawables(Drawable left, Drawable top, Drawable right, Drawable bottom)
        {
            compound[0] = left; compound[1] = top; compound[2] = right; compound[3] = bottom;
        }
        public Drawable[] GetCompoundDrawables() => (Drawable[])compound.Clone();

        /// <summary>The text, then the start icon from the app's resources as [name].</summary>
        internal override string ScreenText => compound[0]?.ResourceId is int id && id != 0 && Android.Runtime.AppPackage.NameOf(id) is { } n ? (text + " [" + n.Name + "]").Trim() : text;
    }

    public partial class EditText : TextView
    {
        public EditText(Context context) : base(context) { Focusable = FocusableInTouchMode = true; }
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { Focusable = FocusableInTouchMode = true; }
        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Focusable = FocusableInTouchMode = true; }
        public EditText(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { Focusable = FocusableInTouchMode = true; }
        protected EditText(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        /// <summary>A tap focuses the field and brings up the keyboard.</summary>
        public override bool PerformClick()
        {
            if (RequestFocus())
                (Context.GetSystemService(Context.InputMethodService) as Android.Views.InputMethods.InputMethodManager)?.ShowSoftInput(this, Android.Views.InputMethods.ShowFlags.Implicit);
            base.PerformClick();
            return true;
        }
        /// <summary>An empty field shows its hint in brackets.</summary>
        internal override string ScreenText => string.IsNullOrEmpty(Text) && !string.IsNullOrEmpty(Hint) ? "(" + Hint + ")" : Text;
    }

    public partial class Button : TextView
    {
        public Button(Context context) : base(context) { }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected Button(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    public abstract partial class CompoundButton : Button
    {
        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
        bool isChecked;
        protected CompoundButton(Context context) : base(context) { }
        protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            isChecked = attrs?.GetAttributeBooleanValue(LayoutInflater.AndroidNs, "checked", false) ?? false;
        }
        protected CompoundButton(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        public virtual bool Checked
        {
            get => isChecked;
            set { if (isChecked == value) return; isChecked = value; CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value)); }
        }
        public virtual void Toggle() => Checked = !Checked;
        /// <summary>
        /// This always returns true, whereas Android's CompoundButton returns whether a click
        /// listener handled the click.
        /// </summary>
        public override bool PerformClick() { Toggle(); base.PerformClick(); return true; }
        internal override string ScreenText => (Checked ? "[x] " : "[ ] ") + Text;
    }

    public partial class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected CheckBox(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    public partial class Switch : CompoundButton
    {
        public Switch(Context context) : base(context) { }
        public Switch(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected Switch(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
    }

    public partial class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected RadioButton(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public override void Toggle() { if (!Checked) Checked = true; }
        public override bool Checked
        {
            get => base.Checked;
            set
            {
                var was = base.Checked;
                base.Checked = value;
                if (value && !was && Parent is RadioGroup g) g.Check(Id);
            }
        }
    }

    public partial class CheckedTextView : TextView
    {
        public CheckedTextView(Context context) : base(context) { }
        public CheckedTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected CheckedTextView(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public bool Checked { get; set; }
        public void Toggle() => Checked = !Checked;
    }
}
