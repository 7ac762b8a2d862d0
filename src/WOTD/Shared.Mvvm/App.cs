/*
 * Sets up the shared MvvmCross layer: it runs the base initialization, registers the shared
 * services in the IoC container, then names HostViewModel as the first screen. Each lazy singleton
 * is built on its first resolve and shared from then on, so its constructor dependencies, such as
 * AdvertService's IAdvertRepository and IAdvertSourceProvider, need to be resolvable by that time.
 */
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
    /// Registers the services the platform setup leaves to the shared code and starts at the host
    /// screen. A view's weak event manager is its own.
    /// </summary>
    public class App : MvxApplication
    {
        public override void Initialize()
        {
            base.Initialize();
            var ioc = Mvx.IoCProvider;
            ioc.LazyConstructAndRegisterSingleton<ISettingsService, SettingsService>();
            ioc.RegisterType<IWeakEventManager, WeakEventManager>();
            ioc.LazyConstructAndRegisterSingleton<IAdvertService, AdvertService>();
            ioc.LazyConstructAndRegisterSingleton<IAnalyticsService, AnalyticsService>();
            ioc.LazyConstructAndRegisterSingleton<IProductsRepository, ProductsRepository>();
            ioc.LazyConstructAndRegisterSingleton<IExceptionHandlerService, ExceptionHandlerService>();
            // The factory runs once, on the first resolve, so whatever CrossAdapty.Current holds
            // then is the instance every consumer gets.
            ioc.LazyConstructAndRegisterSingleton<ICrossAdapty>(() => CrossAdapty.Current);

            // The start view model is named after the registrations, so HostViewModel can resolve
            // them.
            RegisterAppStart<HostViewModel>();
        }
    }
}
