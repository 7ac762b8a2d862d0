// Stand-in for MvvmCross.Platforms.Android.Core (MvxAndroidSetup) and .Views (MvxAndroidApplication, lifetime monitor, view dispatcher): one setup per process.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using MvvmCross.Base;
using MvvmCross.Core;
using MvvmCross.IoC;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Presenters;
using MvvmCross.Presenters.Hints;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Android.Core
{
    public abstract class MvxAndroidSetup : MvxSetup
    {
        protected Context ApplicationContext { get; private set; }

        public virtual void PlatformInitialize(Context applicationContext) => ApplicationContext = applicationContext;

        protected virtual IEnumerable<Assembly> AndroidViewAssemblies =>
            new List<Assembly> { typeof(global::Android.Views.View).Assembly, typeof(MvxAndroidSetup).Assembly, GetType().Assembly };

        public override IEnumerable<Assembly> GetViewAssemblies() => base.GetViewAssemblies().Union(AndroidViewAssemblies);

        protected virtual IMvxAndroidViewPresenter CreateViewPresenter() => new MvxAndroidViewPresenter(AndroidViewAssemblies);

        protected override IMvxViewPresenter CreatePresenter(IMvxIoCProvider iocProvider)
        {
            return CreateViewPresenter();
        }

        protected override IMvxViewDispatcher CreateViewDispatcher(IMvxViewPresenter presenter) =>
            new MvxAndroidViewDispatcher((IMvxAndroidViewPresenter)presenter);

        protected override MvxMainThreadDispatcher CreateMainThreadDispatcher() => new MvxAndroidMainThreadDispatcher();

        internal static void Reset()
        {
            ResetProcessState();
            MvxAndroidLifetimeMonitor.Instance.Reset();
            MvxPendingViewModels.Clear();
        }
    }

    /// <summary>The UI thread is the main looper's thread.</summary>
    public class MvxAndroidMainThreadDispatcher : MvxMainThreadDispatcher
    {
        public override bool IsOnMainThread => Looper.MainLooper?.IsCurrentThread ?? true;
        protected override void Post(Action action) => new Handler(Looper.MainLooper).Post(action);
    }

    public abstract class MvxAndroidSetup<TApplication> : MvxAndroidSetup where TApplication : class, IMvxApplication, new()
    {
        protected override IMvxApplication CreateApp(IMvxIoCProvider iocProvider) => iocProvider.IoCConstruct<TApplication>();
    }

    /// <summary>Creates the setup type named by the Application's generic base and runs it once per process.</summary>
    public sealed class MvxAndroidSetupSingleton
    {
        static Type setupType;
        static MvxAndroidSetup setup;
        readonly Context context;

        MvxAndroidSetupSingleton(Context context) { this.context = context; }

        // For code that runs before any MvvmCross activity, e.g. a receiver in a process started by a broadcast.
        public static MvxAndroidSetupSingleton EnsureSingletonAvailable(Context applicationContext) => new MvxAndroidSetupSingleton(applicationContext);
        /// <summary>
        /// In this stub each EnsureSingletonAvailable call makes a new wrapper, while MvvmCross
        /// keeps a single instance. The setup itself is held in static fields here, so every
        /// wrapper shares it.
        /// </summary>
        public void EnsureInitialized() => EnsureInitialized(context);

        /// <summary>Called when the Application is constructed, i.e. when a new app process starts.</summary>
        public static void RegisterSetupType<TSetup>() where TSetup : MvxAndroidSetup, new()
        {
            setupType = typeof(TSetup);
            setup = null;
            // Clearing the created setup and the process-wide state here is this stub's own step.
            // In MvvmCross, registering only records the setup type.
            MvxAndroidSetup.Reset();
        }

        public static MvxAndroidSetup EnsureInitialized(Context context)
        {
            if (setup != null) return setup;
            setup = (MvxAndroidSetup)Activator.CreateInstance(setupType ?? throw new InvalidOperationException(
                "No setup registered: the [Application] class must derive from MvxAndroidApplication<TSetup, TApplication>"));
            setup.PlatformInitialize(MvxAndroidApplication.Instance ?? context.ApplicationContext ?? context);
            setup.Initialize();
            return setup;
        }
    }
}

namespace MvvmCross.Platforms.Android.Views
{
    public abstract class MvxAndroidApplication : Application
    {
        public static MvxAndroidApplication Instance { get; private set; }

        protected MvxAndroidApplication() { Instance = this; RegisterSetup(); }
        protected MvxAndroidApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Instance = this;
            RegisterSetup();
        }

        protected abstract void RegisterSetup();
    }

    public abstract class MvxAndroidApplication<TMvxAndroidSetup, TApplication> : MvxAndroidApplication
        where TMvxAndroidSetup : Core.MvxAndroidSetup<TApplication>, new()
        where TApplication : class, IMvxApplication, new()
    {
        protected MvxAndroidApplication() { }
        protected MvxAndroidApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected override void RegisterSetup() => Core.MvxAndroidSetupSingleton.RegisterSetupType<TMvxAndroidSetup>();
    }

    public enum MvxActivityState { OnCreate, OnStart, OnResume, OnPause, OnStop, OnDestroy, OnNewIntent }

    public class MvxActivityEventArgs : EventArgs
    {
        public MvxActivityEventArgs(Activity activity, MvxActivityState state) { Activity = activity; ActivityState = state; }
        public Activity Activity { get; }
        public MvxActivityState ActivityState { get; }
    }

    /// <summary>Tracks the top activity from the lifecycle calls of the MvvmCross activities; resets the app start when the last one finishes.</summary>
    public class MvxAndroidLifetimeMonitor
    {
        public static MvxAndroidLifetimeMonitor Instance { get; } = new MvxAndroidLifetimeMonitor();

        readonly List<Activity> created = new List<Activity>();
        Activity resumed;

        public Activity Activity => resumed ?? created.LastOrDefault();

        public event EventHandler<MvxActivityEventArgs> ActivityChanged;

        internal void Reset()
        {
            created.Clear();
            resumed = null;
            ActivityChanged = null;
        }

        public void OnChanged(Activity activity, MvxActivityState state)
        {
            switch (state)
            {
                case MvxActivityState.OnCreate:
                    created.Remove(activity);
                    created.Add(activity);
                    break;
                case MvxActivityState.OnResume:
                    resumed = activity;
                    break;
                case MvxActivityState.OnPause when resumed == activity:
                    resumed = null;
                    break;
                case MvxActivityState.OnDestroy:
                    created.Remove(activity);
                    if (resumed == activity) resumed = null;
                    // The app's last activity has finished: the next launch runs the app start again.
                    if (activity.IsFinishing && created.Count == 0 && Mvx.IoCProvider.TryResolve(out IMvxAppStart start)) start.ResetStart();
                    break;
            }
            ActivityChanged?.Invoke(this, new MvxActivityEventArgs(activity, state));
        }
    }

    /// <summary>Runs presenter calls on the UI thread.</summary>
    public class MvxAndroidViewDispatcher : IMvxViewDispatcher
    {
        readonly IMvxAndroidViewPresenter presenter;

        public MvxAndroidViewDispatcher(IMvxAndroidViewPresenter presenter) { this.presenter = presenter; }

        static Task<bool> OnMainThread(Func<Task<bool>> action) => MvxMainThreadDispatcher.RunAsync(action);

        public Task<bool> ShowViewModel(MvxViewModelRequest request) => OnMainThread(() => presenter.Show(request));
        public Task<bool> ChangePresentation(MvxPresentationHint hint) => OnMainThread(() => presenter.ChangePresentation(hint));
    }
}
