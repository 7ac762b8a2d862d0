using System;
using MvvmCross;
using MvvmCross.ViewModels;
using WOTD.Shared.Mvvm.Repositories;
using WOTD.Shared.Mvvm.Repositories.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.Services;
using WOTD.Shared.Mvvm.Services.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.Services.Advertisments;
using WOTD.Shared.Mvvm.Services.Advertisments.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.Services.Analytics;
using WOTD.Shared.Mvvm.Services.Analytics.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.Utils;
using WOTD.Shared.Mvvm.Utils.Abstractions;
using WOTD.Shared.Mvvm.ViewModels;
using XamarinAdaptySDK;

namespace WOTD.Shared.Mvvm
{
    /// <summary>
    /// Registers the services the platform setup leaves to the shared code (never replacing one it
    /// registered first) and starts at the host screen. A view's weak event manager is its own.
    /// </summary>
    public class App : MvxApplication
    {
        public override void Initialize()
        {
            base.Initialize();
            var ioc = Mvx.IoCProvider;
            Add<ISettingsService>(() => ioc.LazyConstructAndRegisterSingleton<ISettingsService, SettingsService>());
            Add<IStartupTracker>(() => ioc.LazyConstructAndRegisterSingleton<IStartupTracker, StartupTracker>());
            Add<IWeakEventManager>(() => ioc.RegisterType<IWeakEventManager, WeakEventManager>());
            Add<IAdvertService>(() => ioc.LazyConstructAndRegisterSingleton<IAdvertService, AdvertService>());
            Add<IAnalyticsService>(() => ioc.LazyConstructAndRegisterSingleton<IAnalyticsService, AnalyticsService>());
            Add<IProductsRepository>(() => ioc.LazyConstructAndRegisterSingleton<IProductsRepository, ProductsRepository>());
            Add<IExceptionHandlerService>(() => ioc.LazyConstructAndRegisterSingleton<IExceptionHandlerService, ExceptionHandlerService>());
            Add<ICrossAdapty>(() => ioc.LazyConstructAndRegisterSingleton<ICrossAdapty>(() => CrossAdapty.Current));

            RegisterAppStart<HostViewModel>();
        }

        private static void Add<TInterface>(Action register) where TInterface : class
        {
            if (!Mvx.IoCProvider.CanResolve<TInterface>())
                register();
        }
    }
}
