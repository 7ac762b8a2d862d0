// Stand-in for android.app.Dialog, AlertDialog (+Builder), TimePickerDialog and androidx DialogFragment: a shown
// dialog is on the device's screen (the console prints it and answers it: pick an item, OK/Cancel, set a time).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Fragment.App;

namespace Android.App
{
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        Window window;
        bool created, cancelable = true;
        internal DialogFragment Owner;

        public Dialog(Context context) : this(context, 0) { }
        /// <summary>
        /// The theme resource is ignored in this stub; Android builds the dialog's window with that
        /// theme.
        /// </summary>
        public Dialog(Context context, int themeResId) { Context = context; }
        protected Dialog(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public Context Context { get; }
        public Window Window => window ??= new Window(Context);
        public bool IsShowing { get; private set; }
        public string Title { get; private set; }
        internal bool IsCancelable => cancelable;
        public LayoutInflater LayoutInflater => LayoutInflater.From(Context);

        public virtual void SetContentView(View view) => Window.SetContentView(view);
        public virtual void SetTitle(int titleId) => Title = Context.GetString(titleId);
        public void SetCancelable(bool flag) => cancelable = flag;

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnStop() { }
        public virtual void OnBackPressed() { if (cancelable) Cancel(); }

        public virtual void Create()
        {
            if (created) return;
            created = true;
            OnCreate(null);
        }

        public virtual void Show()
        {
            if (IsShowing) return;
            Create();
            IsShowing = true;
            // The device shows the dialog before OnStart runs. Android's Dialog.show calls onStart
            // first and adds the window afterwards.
            Android.Content.Context.Device.ShowDialog(this);
            OnStart();
        }

        public virtual void Hide()
        {
            if (!IsShowing) return;
            IsShowing = false;
            Android.Content.Context.Device.HideDialog(this);
        }

        public virtual void Dismiss()
        {
            if (!IsShowing && !created) return;
            bool wasShowing = IsShowing;
            IsShowing = false;
            created = false;
            Android.Content.Context.Device.HideDialog(this);
            if (wasShowing) OnStop();
            Owner?.OnDismiss(this);
        }

        /// <summary>
        /// Cancel here only dismisses. Android first sends the cancel message to the
        /// OnCancelListener, which calls a DialogFragment's OnCancel, and then dismisses.
        /// </summary>
        public virtual void Cancel() => Dismiss();

        /// <summary>What the console prints above the dialog's views, and the answers it offers.</summary>
        internal virtual IEnumerable<string> ScreenLines => Title == null ? Enumerable.Empty<string>() : new[] { "[dialog] " + Title };
        internal virtual string Pick(int index) => "this dialog has no list";
        internal virtual string Press(int which) => "this dialog has no buttons";
        internal virtual string SetTime(int hour, int minute) => "this dialog is not a time picker";
    }

    public class AlertDialog : Dialog
    {
        public const int ButtonPositive = -1, ButtonNegative = -2, ButtonNeutral = -3;
        internal string[] Items;
        internal int Checked;
        internal EventHandler<DialogClickEventArgs> ItemHandler;
        internal readonly SortedDictionary<int, (string Text, EventHandler<DialogClickEventArgs> Handler)> Buttons = new SortedDictionary<int, (string, EventHandler<DialogClickEventArgs>)>();

        protected AlertDialog(Context context) : base(context) { }
        protected AlertDialog(Context context, int themeResId) : base(context, themeResId) { }

        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler) => Buttons[whichButton] = (text, handler);

        internal override IEnumerable<string> ScreenLines
        {
            get
            {
                foreach (var l in base.ScreenLines) yield return l;
                for (int i = 0; i < (Items?.Length ?? 0); i++)
                    yield return $"  item {i}: {Items[i]}" + (Checked == i ? " (checked)" : "");
                foreach (var b in Buttons.Reverse())
                    yield return $"  [{(b.Key == ButtonPositive ? "ok" : b.Key == ButtonNegative ? "cancel" : "neutral")}] {b.Value.Text}";
            }
        }

        internal override string Pick(int index)
        {
            if (Items == null || index < 0 || index >= Items.Length) return "no item " + index;
            Checked = index;
            ItemHandler?.Invoke(this, new DialogClickEventArgs(index));
            return null;
        }

        internal override string Press(int which)
        {
            if (!Buttons.TryGetValue(which, out var b))
            {
                if (which != ButtonNegative || !IsCancelable) return "no such button";
                Cancel();
                return null;
            }
            b.Handler?.Invoke(this, new DialogClickEventArgs(which));
            Dismiss();
            return null;
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            readonly int theme;
            readonly List<Action<AlertDialog>> steps = new List<Action<AlertDialog>>();
            public Builder(Context context) : this(context, 0) { }
            public Builder(Context context, int themeResId) { this.context = context; theme = themeResId; }

            Builder Step(Action<AlertDialog> step) { steps.Add(step); return this; }
            public Builder SetTitle(int titleId) => Step(d => d.SetTitle(titleId));
            public Builder SetSingleChoiceItems(string[] items, int checkedItem, EventHandler<DialogClickEventArgs> handler) =>
                Step(d => { d.Items = items; d.Checked = checkedItem; d.ItemHandler = handler; });
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Step(d => d.SetButton(ButtonPositive, text, handler));
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Step(d => d.SetButton(ButtonNegative, text, handler));

            public AlertDialog Create()
            {
                var d = new AlertDialog(context, theme);
                foreach (var s in steps) s(d);
                return d;
            }
        }
    }

    public class TimePickerDialog : AlertDialog
    {
        readonly EventHandler<TimeSetEventArgs> callback;
        int hour, minute;
        readonly bool is24Hour;

        public TimePickerDialog(Context context, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView)
            : this(context, 0, callBack, hourOfDay, minute, is24HourView) { }

        public TimePickerDialog(Context context, int themeResId, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView)
            : base(context, themeResId)
        {
            callback = callBack;
            hour = hourOfDay;
            this.minute = minute;
            is24Hour = is24HourView;
            SetButton(ButtonPositive, "OK", (s, e) => callback?.Invoke(this, new TimeSetEventArgs(hour, this.minute)));
            SetButton(ButtonNegative, "Cancel", null);
        }

        public void UpdateTime(int hourOfDay, int minuteOfHour) { hour = hourOfDay; minute = minuteOfHour; }

        internal override IEnumerable<string> ScreenLines =>
            new[] { $"[time picker] {hour:00}:{minute:00}" + (is24Hour ? "" : " (12h)") }.Concat(base.ScreenLines.Skip(Title == null ? 0 : 1));

        internal override string SetTime(int h, int m)
        {
            UpdateTime(h, m);
            return Press(ButtonPositive);
        }

        public class TimeSetEventArgs : EventArgs
        {
            public TimeSetEventArgs(int hourOfDay, int minute) { HourOfDay = hourOfDay; Minute = minute; }
            public int HourOfDay { get; }
            public int Minute { get; }
        }
    }
}

namespace AndroidX.Fragment.App
{
    public class DialogFragment : Fragment
    {
        bool cancelable = true, dismissed;

        public DialogFragment() { }
        protected DialogFragment(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public Android.App.Dialog Dialog { get; private set; }
        public bool Cancelable
        {
            get => cancelable;
            set { cancelable = value; Dialog?.SetCancelable(value); }
        }

        public virtual Android.App.Dialog OnCreateDialog(Bundle savedInstanceState) => new Android.App.Dialog(RequireContext());

        public void Show(FragmentManager manager, string tag)
        {
            dismissed = false;
            manager.BeginTransaction().Add(this, tag).Commit();
        }

        /// <summary>
        /// Dismiss removes the fragment with CommitAllowingStateLoss. Android's Dialog
        /// Fragment.dismiss uses a plain commit, which throws after state is saved; only
        /// dismissAllowingStateLoss allows state loss. Android also pops the back stack when the
        /// fragment was shown through one.
        /// </summary>
        public virtual void Dismiss() => DismissInternal();

        void DismissInternal()
        {
            if (dismissed) return;
            dismissed = true;
            if (Dialog != null) { Dialog.Owner = null; Dialog.Dismiss(); }
            if (Manager != null) Manager.BeginTransaction().Remove(this).CommitAllowingStateLoss();
        }

        public virtual void OnDismiss(IDialogInterface dialog) => DismissInternal();

        internal override void PerformCreateView(Android.Views.ViewGroup container)
        {
            Dialog = OnCreateDialog(null);
            Dialog.Owner = this;
            Dialog.SetCancelable(cancelable);
            base.PerformCreateView(container);
            if (Dialog != null && View != null && View.Parent == null) Dialog.SetContentView(View);
        }

        public override void OnStart()
        {
            base.OnStart();
            Dialog?.Show();
        }

        public override void OnStop()
        {
            base.OnStop();
            Dialog?.Hide();
        }

        internal override void PerformDestroyView()
        {
            base.PerformDestroyView();
            if (Dialog != null)
            {
                Dialog.Owner = null;
                Dialog.Dismiss();
                Dialog = null;
            }
        }
    }
}
