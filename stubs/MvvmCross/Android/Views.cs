// Stand-in for MvvmCross.Platforms.Android.Views(.Fragments): MvxActivity, MvxSplashScreenActivity, MvxFragment - view models, binding contexts, view-model lifecycle calls.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.OS;
using Android.Runtime;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Android.Views
{
    public interface IMvxAndroidView : IMvxView, IMvxBindingContextOwner
    {
    }

    /// <summary>View models handed by the presenter to the activity it starts, taken in the activity's OnCreate.</summary>
    public static class MvxPendingViewModels
    {
        static readonly Dictionary<Type, IMvxViewModel> pending = new Dictionary<Type, IMvxViewModel>();

        public static void Put(Type viewType, IMvxViewModel viewModel) => pending[viewType] = viewModel;

        internal static void Clear() => pending.Clear();

        public static IMvxViewModel Take(Type viewType) => pending.Remove(viewType, out var vm) ? vm : null;
    }

    public abstract class MvxActivity : AppCompatActivity, IMvxAndroidView
    {
        protected MvxActivity() { BindingContext = new MvxAndroidBindingContext(this); }
        protected MvxActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            BindingContext = new MvxAndroidBindingContext(this);
        }

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        public IMvxViewModel ViewModel
        {
            get => DataContext as IMvxViewModel;
            set
            {
                DataContext = value;
            }
        }

        /// <summary>The view model type this activity shows (from MvxActivity&lt;TViewModel&gt;), if any.</summary>
        protected virtual Type ViewModelType => null;

        /// <summary>Runs the setup if needed and takes the view model the presenter handed over (or loads one).</summary>
        protected override void OnCreate(Bundle bundle)
        {
            MvxAndroidSetupSingleton.EnsureInitialized(this);
            Changed(MvxActivityState.OnCreate);
            // The view model is taken from MvxPendingViewModels by the activity's type, or loaded
            // fresh from ViewModelType, whereas MvvmCross reads the view model request that its
            // presenter stores in the activity's Intent.
            if (ViewModel == null)
                ViewModel = MvxPendingViewModels.Take(GetType()) ??
                    (ViewModelType == null ? null : Mvx.IoCProvider.Resolve<IMvxViewModelLoader>().LoadViewModel(new MvxViewModelRequest(ViewModelType)));
            base.OnCreate(bundle);
            ViewModel?.ViewCreated();
        }

        void Changed(MvxActivityState state) => MvxAndroidLifetimeMonitor.Instance.OnChanged(this, state);
        protected override void OnStart() { base.OnStart(); Changed(MvxActivityState.OnStart); ViewModel?.ViewAppearing(); }
        protected override void OnResume() { base.OnResume(); Changed(MvxActivityState.OnResume); ViewModel?.ViewAppeared(); }
        protected override void OnPause() { ViewModel?.ViewDisappearing(); base.OnPause(); Changed(MvxActivityState.OnPause); }
        protected override void OnStop() { ViewModel?.ViewDisappeared(); base.OnStop(); Changed(MvxActivityState.OnStop); }

        protected override void OnDestroy()
        {
            ViewModel?.ViewDestroy(IsFinishing);
            base.OnDestroy();
            Changed(MvxActivityState.OnDestroy);
            BindingContext.ClearAllBindings();
        }
    }

    public abstract class MvxActivity<TViewModel> : MvxActivity where TViewModel : class, IMvxViewModel
    {
        protected MvxActivity() { }
        protected MvxActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel;
            set => base.ViewModel = value;
        }

        protected override Type ViewModelType => typeof(TViewModel);
    }

    /// <summary>Runs the setup when created and the registered IMvxAppStart once it first resumes.</summary>
    public abstract class MvxSplashScreenActivity : AppCompatActivity
    {
        protected const int NoContent = 0;
        readonly int resourceId;
        Bundle bundle;
        bool started;

        protected MvxSplashScreenActivity(int resourceId = NoContent) { this.resourceId = resourceId; }

        void Changed(MvxActivityState state) => MvxAndroidLifetimeMonitor.Instance.OnChanged(this, state);

        protected override void OnCreate(Bundle bundle)
        {
            this.bundle = bundle;
            MvxAndroidSetupSingleton.EnsureInitialized(this);
            Changed(MvxActivityState.OnCreate);
            base.OnCreate(bundle);
            if (resourceId != NoContent) SetContentView(resourceId);
        }

        protected override async void OnResume()
        {
            base.OnResume();
            Changed(MvxActivityState.OnResume);
            if (started) return;
            started = true;
            await RunAppStartAsync(bundle);
        }

        protected override void OnPause() { base.OnPause(); Changed(MvxActivityState.OnPause); }
        protected override void OnDestroy() { base.OnDestroy(); Changed(MvxActivityState.OnDestroy); }

        protected virtual async Task RunAppStartAsync(Bundle bundle)
        {
            if (!Mvx.IoCProvider.TryResolve(out IMvxAppStart startup)) return;
            if (!startup.IsStarted) await startup.StartAsync();
            else Finish();
        }
    }
}

namespace MvvmCross.Platforms.Android.Views.Fragments
{
    public interface IMvxFragmentView : IMvxView, IMvxBindingContextOwner
    {
    }

    public static class MvxFragmentExtensions
    {
        /// <summary>Creates the fragment's binding context (inflater of its activity, its DataContext) if it has none.</summary>
        public static void EnsureBindingContextIsSet(this IMvxFragmentView fragment)
        {
            if (fragment.BindingContext != null) return;
            var f = (Fragment)fragment;
            fragment.BindingContext = new MvxAndroidBindingContext(f.Activity ?? f.Context, null, fragment.DataContext);
        }
    }

    public class MvxFragment : Fragment, IMvxFragmentView
    {
        object dataContext;

        public MvxFragment() { }
        /// <summary>
        /// Both arguments are ignored and the parameterless Fragment constructor runs, unlike
        /// MvvmCross, whose MvxFragment passes javaReference and transfer on to the base
        /// constructor.
        /// </summary>
        protected MvxFragment(IntPtr javaReference, JniHandleOwnership transfer) { }

        public IMvxAndroidBindingContext BindingContext { get; set; }

        IMvxBindingContext IMvxBindingContextOwner.BindingContext
        {
            get => BindingContext;
            set => BindingContext = (IMvxAndroidBindingContext)value;
        }

        public object DataContext
        {
            get => dataContext;
            set
            {
                dataContext = value;
                if (BindingContext != null) BindingContext.DataContext = value;
            }
        }

        public IMvxViewModel ViewModel
        {
            get => DataContext as IMvxViewModel;
            set
            {
                DataContext = value;
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.EnsureBindingContextIsSet();
            ViewModel?.ViewCreated();
        }

        public override void OnStart() { base.OnStart(); ViewModel?.ViewAppearing(); }
        public override void OnResume() { base.OnResume(); ViewModel?.ViewAppeared(); }
        public override void OnPause() { ViewModel?.ViewDisappearing(); base.OnPause(); }
        public override void OnStop() { ViewModel?.ViewDisappeared(); base.OnStop(); }
        public override void OnDestroyView() { base.OnDestroyView(); BindingContext?.ClearAllBindings(); }
        public override void OnDestroy() { ViewModel?.ViewDestroy(Activity?.IsFinishing ?? true); base.OnDestroy(); }
    }

    public class MvxFragment<TViewModel> : MvxFragment where TViewModel : class, IMvxViewModel
    {
        public MvxFragment() { }
        protected MvxFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel;
            set => base.ViewModel = value;
        }
    }
}
