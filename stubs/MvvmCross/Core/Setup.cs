// Stand-in for MvvmCross.Core.MvxSetup: builds the IoC container, logging, presenter, dispatcher, navigation and the app, once.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Extensions.Logging;
using MvvmCross.Base;
using MvvmCross.IoC;
using MvvmCross.Logging;
using MvvmCross.Navigation;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Core
{
    public abstract class MvxSetup
    {
        protected static IEnumerable<Assembly> ViewAssemblies { get; set; }

        public bool IsInitialized { get; private set; }

        /// <summary>Forgets the process-wide state (a new app process starts).</summary>
        protected static void ResetProcessState()
        {
            Mvx.IoCProvider = null;
            MvxMainThreadDispatcher.Instance = null;
            MvxLogHost.Default = null;
        }

        protected virtual ILoggerProvider CreateLogProvider() => null;
        protected virtual ILoggerFactory CreateLogFactory() => null;
        protected virtual IMvxIoCProvider CreateIocProvider() => new MvxIoCContainer(new MvxIocOptions());
        protected abstract MvxMainThreadDispatcher CreateMainThreadDispatcher();
        protected virtual void InitializeFirstChance(IMvxIoCProvider iocProvider) { }
        protected virtual void InitializeLastChance(IMvxIoCProvider iocProvider) { }
        public virtual IEnumerable<Assembly> GetViewAssemblies() => new[] { GetType().Assembly };
        protected abstract IMvxApplication CreateApp(IMvxIoCProvider iocProvider);
        protected abstract IMvxViewPresenter CreatePresenter(IMvxIoCProvider iocProvider);
        protected abstract IMvxViewDispatcher CreateViewDispatcher(IMvxViewPresenter presenter);

        /// <summary>Runs on the UI thread; the order follows MvvmCross: IoC, logging, first chance, views, navigation, app, last chance.</summary>
        public virtual void Initialize()
        {
            if (IsInitialized) return;
            IsInitialized = true;
            var ioc = CreateIocProvider();
            Mvx.IoCProvider = ioc;

            // Neither the factory nor the provider is registered in the container, and the
            // provider is dropped unused; MvvmCross registers both as singletons. Here only the
            // factory's "Default" logger is kept, as MvxLogHost.Default.
            var factory = CreateLogFactory();
            var provider = CreateLogProvider();
            if (factory != null) MvxLogHost.Default = factory.CreateLogger("Default");

            MvxMainThreadDispatcher.Instance = CreateMainThreadDispatcher();
            InitializeFirstChance(ioc);

            ViewAssemblies = GetViewAssemblies().ToList();
            var dispatcher = CreateViewDispatcher(CreatePresenter(ioc));
            var loader = new MvxViewModelLoader(null);
            ioc.RegisterSingleton<IMvxViewModelLoader>(loader);
            ioc.RegisterSingleton<IMvxNavigationService>(new MvxNavigationService(loader, dispatcher, ioc));

            var app = CreateApp(ioc);
            ioc.RegisterSingleton(app);
            app.Initialize();
            InitializeLastChance(ioc);
        }
    }
}
