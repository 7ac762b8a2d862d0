/*
 * Configures MvvmCross on Android for the shared App. It adds Material and AndroidX assemblies to
 * the view lookup, creates a custom view presenter and registers the app's service implementations
 * as lazy singletons before the rest of MvvmCross starts. Each factory runs only on the first
 * resolve, so services built with IoCConstruct get their constructor dependencies from
 * registrations that exist by then. Logging is sent through Serilog to the Android log, and the
 * global Serilog logger must be set before the logger provider and factory read it.
 */
using System.Collections.Generic;
using System.Reflection;
using WOTD.Shared.Mvvm.Models.Abstractions.Interfaces;
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Platforms.Android.Presenters;
using Microsoft.Extensions.Logging;
using Serilog;
using Serilog.Extensions.Logging;
using WOTD.Shared.Mvvm.Models.Enums;
using WOTD.Shared.Mvvm.Services.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.Services.Advertisments;
using WOTD.Shared.Mvvm.Services.Advertisments.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.Services.Analytics.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.Services.Payments.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.Utils;
using WOTD.Shared.Mvvm.Utils.Abstractions;
using WordOfTheDay.Droid.Core.Mvvm.Models;
using WordOfTheDay.Droid.Core.Mvvm.Services.Advertisments.AdMob;
using WordOfTheDay.Droid.Core.Mvvm.Services.Advertisments.Facebook;
using WordOfTheDay.Droid.Core.Mvvm.Services.Analytics.Destinations;
using WordOfTheDay.Droid.Core.Mvvm.Services.Payments;
using WordOfTheDay.Droid.Core.Mvvm.Temp;
using WordOfTheDay.Droid.Core.Mvvm.Utils;
using App = WOTD.Shared.Mvvm.App;

namespace WordOfTheDay.Droid.Core.Mvvm
{
    public class Setup : MvxAndroidSetup<App>
    {
        /// <summary>
        /// Adds these assemblies to the ones MvvmCross searches, so layouts can name Material and
        /// AndroidX widgets such as DrawerLayout or ViewPager and still be resolved.
        /// </summary>
        protected override IEnumerable<Assembly> AndroidViewAssemblies
            => new List<Assembly>(base.AndroidViewAssemblies)
            {
                typeof(Google.Android.Material.Navigation.NavigationView).Assembly,
                typeof(AndroidX.CoordinatorLayout.Widget.CoordinatorLayout).Assembly,
                typeof(Google.Android.Material.FloatingActionButton.FloatingActionButton).Assembly,
                typeof(AndroidX.AppCompat.Widget.Toolbar).Assembly,
                typeof(AndroidX.DrawerLayout.Widget.DrawerLayout).Assembly,
                typeof(AndroidX.ViewPager.Widget.ViewPager).Assembly,
            };

        protected override IMvxAndroidViewPresenter CreateViewPresenter() =>
            new AndroidMvxPresenter(ViewAssemblies);

        protected override void InitializeFirstChance(IMvxIoCProvider iocProvider)
        {
            // The base call runs first so the default registrations exist before the app adds its
            // own.
            base.InitializeFirstChance(iocProvider);

            // Setting up custom IOC classes implementations
            iocProvider.LazyConstructAndRegisterSingleton<IAppConfig>(() => new AppConfig());

            iocProvider.LazyConstructAndRegisterSingleton<IDeviceConfiguration>(() => new DeviceConfiguration());

            iocProvider.LazyConstructAndRegisterSingleton<IAppsFlyerDestination>(() =>
            {
                var item = iocProvider.IoCConstruct<AppsFlyerDestination>();
                // The destination is activated with the Android application before it is returned,
                // so every resolver receives an activated instance.
                item.Activate((Android.App.Application)ApplicationContext);
                return item;
            });

            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IConfigurationService>(() => new ConfigurationService());

            iocProvider.LazyConstructAndRegisterSingleton<IStoreProductsProvider>(() =>
                Mvx.IoCProvider.IoCConstruct<ExtendedStoreProductsProvider>());
            
            iocProvider.LazyConstructAndRegisterSingleton<IAdvertRepository>(() => new TempAdvertRepository());
            
            // Maps each AdvertType to its source; the AdMob source is built through the container
            // so its constructor dependencies are injected, while the Facebook source is created
            // directly.
            iocProvider.LazyConstructAndRegisterSingleton<IAdvertSourceProvider>(() => new AdvertSourceProvider
            {
                {AdvertType.Facebook, new FacebookAdvertSource()},
                {AdvertType.AdMob, Mvx.IoCProvider.IoCConstruct<AdMobAdvertSource>()}
            });
        }

        /// <summary>
        /// With a null logger, SerilogLoggerProvider writes to the static Log.Logger, and false
        /// stops it from disposing that logger.
        /// </summary>
        protected override ILoggerProvider CreateLogProvider() =>
            new SerilogLoggerProvider(null, false);

        protected override ILoggerFactory CreateLogFactory()
        {
            // Sets the global Serilog logger at Debug level with the Android log as sink; this
            // must happen before the factory is returned, since the factory below also falls back
            // to Log.Logger.
            Log.Logger = new LoggerConfiguration()
                .MinimumLevel.Debug()
                .WriteTo.AndroidLog()
                .CreateLogger();

            return new SerilogLoggerFactory(null, false);
        }
    }
}
