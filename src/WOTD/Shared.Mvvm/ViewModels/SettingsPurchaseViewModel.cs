using WOTD.Shared.Mvvm.Repositories.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.Services.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.Services.Payments.Abstractions.Interfaces;

namespace WOTD.Shared.Mvvm.ViewModels
{
    /// <summary>
    /// The purchase panel as a screen of its own, opened from the settings.
    /// </summary>
    public class SettingsPurchaseViewModel : PurchaseViewModel
    {
        public SettingsPurchaseViewModel(ISettingsService settings, IStoreProductsProvider store, IProductsRepository productsRepository)
            : base(settings, store, productsRepository)
        {
        }
    }
}
