/*
 * Settings screen view model: hands the settings and analytics services to the view and opens the
 * stand-alone purchase screen through BusyCommand. It sends the fixed terms and privacy URLs to
 * ExternalApps.OpenUrl. On initialization it refreshes the stored subscription from the store's
 * active product.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;
using WOTD.Shared.Mvvm.MvvmCross;
using WOTD.Shared.Mvvm.Services;
using WOTD.Shared.Mvvm.Services.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.Services.Analytics.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.Services.Payments.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.ViewModels.Base;

namespace WOTD.Shared.Mvvm.ViewModels
{
    public class SettingsViewModel : BaseViewModel
    {
        private const string TermsOfServiceUrl = "https://www.vocab-service.example/terms";
        private const string PrivacyPolicyUrl = "https://www.vocab-service.example/privacy";

        private readonly IStoreProductsProvider _store;

        public SettingsViewModel(ISettingsService settings, IAnalyticsService analytics, IStoreProductsProvider store)
        {
            Settings = settings;
            Analytics = analytics;
            _store = store;
            // This navigates to SettingsPurchaseViewModel rather than PurchaseViewModel. Its
            // CloseAction is never set here, so closing falls back to the base CloseAsync.
            PremiumMembershipCommand = BusyCommand.Create(() => Navigation.Navigate<SettingsPurchaseViewModel>());
            TermsOfServiceCommand = new MvxCommand(() => ExternalApps.OpenUrl(TermsOfServiceUrl));
            PrivacyPolicyCommand = new MvxCommand(() => ExternalApps.OpenUrl(PrivacyPolicyUrl));
        }

        public ISettingsService Settings { get; }

        public IAnalyticsService Analytics { get; }

        public BusyCommand PremiumMembershipCommand { get; }

        public ICommand TermsOfServiceCommand { get; }

        public ICommand PrivacyPolicyCommand { get; }

        /// <summary>
        /// Asks the store once for the subscription state that the premium row shows.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            // base.Initialize runs first. Whatever GetActiveProductAsync returns, including no
            // product, is passed unchanged to UpdateSubscription.
            Settings.UpdateSubscription(await _store.GetActiveProductAsync());
        }
    }
}
