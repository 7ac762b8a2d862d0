/*
 * Keeps Android widget members, MvvmCross types, calendar types and console members from being
 * stripped by the Xamarin linker. The Preserve attribute keeps every member of the class, and each
 * method body then references the events, properties, constructors and methods that bindings or
 * runtime code reach only by reflection or by name, so the linker keeps those too. The handlers
 * and values exist only to create these references. Nothing ties the methods together, and they
 * need no call order.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Input;
using Android.App;
using Android.Runtime;
using Android.Text;
using Android.Widget;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.ViewModels;

namespace WordOfTheDay.Droid.Core.Mvvm
{
    /// <summary>
    /// Linker directives for external packages
    /// </summary>
    [Preserve(AllMembers = true)]
    public class LinkerPleaseInclude
    {
        public void Include()
        {
            // Constructing each calendar references its type and constructor, and GetType uses the
            // instance, so the linker keeps all three calendar classes.
            var thaiBuddhist = new ThaiBuddhistCalendar();
            var persian = new PersianCalendar();
            var hijri = new HijriCalendar();
            thaiBuddhist.GetType();
            persian.GetType();
            hijri.GetType();
        }

        public void Include(NumberPicker picker)
        {
            // Empty handlers are enough to make the linker keep the event accessors that MvvmCross
            // binds to.
            picker.Scroll += (s, e) => { };
            picker.ValueChanged += (sender, args) => { };
        }

        public void Include(Button button)
        {
            // Reading and writing Text in the handler keeps the property getter and setter as well
            // as the Click event.
            button.Click += (s, e) => button.Text = button.Text ?? "";
        }

        public void Include(CheckBox checkBox)
        {
            checkBox.CheckedChange += delegate
            {
                checkBox.Checked = !checkBox.Checked;
            };
        }

        public void Include(Switch @switch)
        {
            @switch.CheckedChange += (sender, args) => { @switch.Checked = !@switch.Checked; };
        }

        public void Include(Android.Views.View view)
        {
            view.Click += (s, e) => view.ContentDescription = view.ContentDescription ?? "";
            view.LongClick += (s, e) => view.ContentDescription = view.ContentDescription ?? "";
        }

        public void Include(TextView text)
        {
            text.AfterTextChanged += (sender, args) => text.Text = text.Text ?? "";
            text.Hint = text.Hint ?? "";
        }

        public void Include(CheckedTextView text)
        {
            text.AfterTextChanged += (sender, args) => text.Text = text.Text ?? "";
            text.Hint = text.Hint ?? "";
        }

        public void Include(CompoundButton cb)
        {
            cb.CheckedChange += (sender, args) => cb.Checked = !cb.Checked;
        }

        public void Include(SeekBar sb)
        {
            sb.ProgressChanged += (sender, args) => sb.Progress++;
        }

        public void Include(RadioGroup radioGroup)
        {
            radioGroup.CheckedChange += (sender, args) => radioGroup.Check(args.CheckedId);
        }

        public void Include(RadioButton radioButton)
        {
            radioButton.CheckedChange += (sender, args) => radioButton.Checked = args.IsChecked;
        }

        public void Include(RatingBar ratingBar)
        {
            ratingBar.RatingBarChange += (sender, args) => ratingBar.Rating = 0 + ratingBar.Rating;
        }

        public void Include(Activity act)
        {
            act.Title = act.Title ?? "";
        }

        public void Include(INotifyCollectionChanged changed)
        {
            changed.CollectionChanged += (s, e) =>
            {
                // The interpolated string reads all five event-argument properties so their
                // getters are kept; the string itself is discarded.
                var text = $"{e.Action}{e.NewItems}{e.NewStartingIndex}{e.OldItems}{e.OldStartingIndex}";
            };
        }

        public void Include(ICommand command)
        {
            // Referencing CanExecute and Execute keeps them for command bindings; null is passed
            // because no parameter is needed to create the reference.
            command.CanExecuteChanged += (s, e) =>
            {
                if (command.CanExecute(null))
                    command.Execute(null);
            };
        }

        public void Include(MvxPropertyInjector injector)
        {
            // Assigning to the parameter has no effect outside the method; the line exists to
            // reference the parameterless constructor.
            injector = new MvxPropertyInjector();
        }

        public void Include(INotifyPropertyChanged changed)
        {
            changed.PropertyChanged += (sender, e) =>
            {
                _ = e.PropertyName;
            };
        }

        public void Include(MvxTaskBasedBindingContext context)
        {
            // Keeps both Dispose and the parameterless constructor of the binding context.
            context.Dispose();
            new MvxTaskBasedBindingContext().Dispose();
        }

        public void Include(MvxNavigationService service, IMvxViewModelLoader loader)
        {
            // Referencing these constructors keeps the navigation service, loader, dispatcher and
            // IoC container types; the null arguments only satisfy the signatures.
            service = new MvxNavigationService(new MvxViewModelLoader(null),
                new MvxAndroidViewDispatcher(null),
                new MvxIoCContainer((IMvxIocOptions)null, null));
        }

        public void Include(ConsoleColor color)
        {
            // Keeps the Console write methods and the ForegroundColor getter and setter by
            // touching each of them once.
            Console.Write("");
            Console.WriteLine("");
            color = Console.ForegroundColor;
            Console.ForegroundColor = ConsoleColor.Red;
            Console.ForegroundColor = ConsoleColor.Yellow;
            Console.ForegroundColor = ConsoleColor.Magenta;
            Console.ForegroundColor = ConsoleColor.White;
            Console.ForegroundColor = ConsoleColor.Gray;
            Console.ForegroundColor = ConsoleColor.DarkGray;
        }
    }
}
