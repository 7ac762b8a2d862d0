/*
 * Wires the subscribe and restore commands to the store and then to CompleteAsync, which hands the
 * answer to the settings and closes through CloseAsync when a product is active. ViewAppeared and
 * ViewDisappearing set and clear the shared TryingToShowSubscriptionView flag.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;
using WOTD.Shared.Mvvm.Api.Models;
using WOTD.Shared.Mvvm.MvvmCross;
using WOTD.Shared.Mvvm.Services.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.Services.Payments.Abstractions.Interfaces;
using WotdSettings = Wotd.Shared.Settings;

namespace WOTD.Shared.Mvvm.ViewModels.Base
{
    /// <summary>
    /// A screen that sells the subscription. Subscribe and restore record the store's answer in the
    /// settings and close the screen only when a subscription is active. While the screen is up,
    /// no interstitial is shown.
    /// </summary>
    public abstract class SubscriptionViewModelBase : BaseViewModel
    {
        private readonly ISettingsService _settings;
        private readonly IStoreProductsProvider _store;

        protected SubscriptionViewModelBase(ISettingsService settings, IStoreProductsProvider store)
        {
            _settings = settings;
            _store = store;
            // ProductToSubscribe is read each time the command runs, not here, so a subclass can
            // change its choice between taps.
            SubscribeCommand = BusyCommand.Create(() => CompleteAsync(_store.SubscribeAsync(ProductToSubscribe)));
            RestorePurchasesCommand = BusyCommand.Create(() => CompleteAsync(_store.RestoreAsync()));
            CloseCommand = new MvxAsyncCommand(CloseAsync);
        }

        public BusyCommand SubscribeCommand { get; }

        public BusyCommand RestorePurchasesCommand { get; }

        public ICommand CloseCommand { get; }

        protected abstract Product ProductToSubscribe { get; }

        /// <summary>
        /// Subclasses can override this to close differently; CloseCommand and a successful
        /// CompleteAsync both go through it.
        /// </summary>
        protected virtual Task CloseAsync() => Navigation.Close(this);

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            WotdSettings.TryingToShowSubscriptionView = true;
        }

        public override void ViewDisappearing()
        {
            base.ViewDisappearing();
            WotdSettings.TryingToShowSubscriptionView = false;
        }

        private async Task CompleteAsync(Task<Product> storeAnswer)
        {
            var activeProduct = await storeAnswer;
            // This runs for a null answer as well, so a failed or empty store answer also clears
            // any earlier subscription state in the settings.
            _settings.UpdateSubscription(activeProduct);
            if (activeProduct != null)
                await CloseAsync();
        }
    }
}
