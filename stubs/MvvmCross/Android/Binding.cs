// Stand-in for MvvmCross.Platforms.Android.Binding(.BindingContext/.Views): Android binding contexts, the built-in view targets (Click, Visible, Hidden, DisplayedValues, two-way Text/Value) and MvxTimePicker.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Base;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Binding.Combiners;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.Views;

namespace MvvmCross.Platforms.Android.Binding.BindingContext
{
    public interface IMvxLayoutInflaterHolder { }

    public interface IMvxAndroidBindingContext : IMvxBindingContext
    {
        IMvxLayoutInflaterHolder LayoutInflaterHolder { get; set; }
    }

    public class MvxAndroidBindingContext : MvxBindingContext, IMvxAndroidBindingContext
    {
        public MvxAndroidBindingContext(Context droidContext) : this(droidContext, null) { }

        public MvxAndroidBindingContext(Context droidContext, IMvxLayoutInflaterHolder layoutInflaterHolder, object source = null) : base(source)
        {
            // In this stub the Android targets are registered from this constructor on first use.
            // In MvvmCross the context only stores its arguments, and the setup's binding builder
            // does the registration.
            MvxAndroidBindingBuilder.Register();
            LayoutInflaterHolder = layoutInflaterHolder;
        }

        public IMvxLayoutInflaterHolder LayoutInflaterHolder { get; set; }
    }
}

namespace MvvmCross.Platforms.Android.Binding
{
    public static class MvxAndroidPropertyBindingExtensions
    {
        public static string BindClick(this View view) => "Click";
        public static string BindVisible(this View view) => "Visible";
        public static string BindHidden(this View view) => "Hidden";
        public static string BindDisplayedValues(this NumberPicker picker) => "DisplayedValues";
    }

    /// <summary>Registers the Android targets and default target names with the binding engine (once).</summary>
    public static class MvxAndroidBindingBuilder
    {
        static bool registered;

        public static void Register()
        {
            if (registered) return;
            registered = true;
            MvxTargetBindingFactoryRegistry.RegisterDefaultName(t => t switch
            {
                CompoundButton => "Checked",
                Button => "Click",
                TextView => "Text",
                NumberPicker or MvxTimePicker => "Value",
                MvxRecyclerAdapter => "ItemsSource",
                View => "Click",
                _ => null
            });
            MvxTargetBindingFactoryRegistry.RegisterFactory((target, name) => (target, name) switch
            {
                (View v, "Click") => new MvxViewClickBinding(v),
                (View v, "Visible") => new MvxViewVisibleBinding(v, true),
                (View v, "Hidden") => new MvxViewVisibleBinding(v, false),
                (NumberPicker p, "DisplayedValues") => new MvxNumberPickerDisplayedValuesBinding(p),
                (EditText, "Text") or (NumberPicker, "Value") or (MvxTimePicker, "Value") or (CompoundButton, "Checked") =>
                    new MvxPropertyInfoTargetBinding(target, MvxPath.FindProperty(target.GetType(), name), MvxBindingMode.TwoWay),
                _ => null
            });
        }
    }

    /// <summary>Click runs the bound command; the view is enabled while the command can execute.</summary>
    public class MvxViewClickBinding : MvxTargetBinding
    {
        ICommand command;

        public MvxViewClickBinding(View view) : base(view) { view.Click += OnClick; }

        View View => (View)Target;
        public override Type TargetValueType => typeof(ICommand);

        void OnClick(object sender, EventArgs e)
        {
            if (command != null && command.CanExecute(null)) command.Execute(null);
        }

        public override void SetValue(object value)
        {
            if (command != null) command.CanExecuteChanged -= OnCanExecuteChanged;
            command = value as ICommand;
            if (command != null) command.CanExecuteChanged += OnCanExecuteChanged;
            Refresh();
        }

        void OnCanExecuteChanged(object sender, EventArgs e) => MvxMainThreadDispatcher.Run(Refresh);

        void Refresh() => View.Enabled = command != null && command.CanExecute(null);

        public override void Dispose()
        {
            View.Click -= OnClick;
            if (command != null) command.CanExecuteChanged -= OnCanExecuteChanged;
            command = null;
        }
    }

    public class MvxViewVisibleBinding : MvxTargetBinding
    {
        readonly bool visibleWhenTrue;

        public MvxViewVisibleBinding(View view, bool visibleWhenTrue) : base(view) { this.visibleWhenTrue = visibleWhenTrue; }

        public override Type TargetValueType => typeof(bool);

        public override void SetValue(object value) =>
            ((View)Target).Visibility = MvxValueCombiner.IsTrue(value) == visibleWhenTrue ? ViewStates.Visible : ViewStates.Gone;
    }

    public class MvxNumberPickerDisplayedValuesBinding : MvxTargetBinding
    {
        public MvxNumberPickerDisplayedValuesBinding(NumberPicker picker) : base(picker) { }

        public override Type TargetValueType => typeof(string[]);

        public override void SetValue(object value)
        {
            ((NumberPicker)Target).DisplayedValues = (value as IEnumerable)?.Cast<object>().Select(o => o?.ToString()).ToArray();
        }
    }
}

namespace MvvmCross.Platforms.Android.Binding.Views
{
    /// <summary>A TimePicker whose Value is the picked time of day; ValueChanged fires when the user changes it.</summary>
    public class MvxTimePicker : TimePicker
    {
        public MvxTimePicker(Context context) : this(context, null) { }

        public MvxTimePicker(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            TimeChanged += (s, e) => ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        protected MvxTimePicker(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            TimeChanged += (s, e) => ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        public TimeSpan Value
        {
            get => new TimeSpan(Hour, Minute, 0);
            set
            {
                Hour = value.Hours;
                Minute = value.Minutes;
            }
        }

        public event EventHandler ValueChanged;
    }
}
