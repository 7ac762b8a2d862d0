using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WOTD.Shared.Mvvm.Api.Models;
using WOTD.Shared.Mvvm.Repositories.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.Services.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.Services.Payments.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.ViewModels.Base;
using WOTD.Shared.Mvvm.ViewModels.Extra.Purchase;
using WotdSettings = Wotd.Shared.Settings;

namespace WOTD.Shared.Mvvm.ViewModels
{
    /// <summary>
    /// The purchase panel: three product cards, one selected, and the welcome-offer countdown.
    /// </summary>
    public class PurchaseViewModel : SubscriptionViewModelBase
    {
        private ProductViewModel _selectedProduct;

        public PurchaseViewModel(ISettingsService settings, IStoreProductsProvider store, IProductsRepository productsRepository)
            : base(settings, store)
        {
            var container = productsRepository.GetProductContainer();
            Products = container.Products.Select(p => new ProductViewModel(p, SelectProduct)).ToList();
            SelectProduct(Products.FirstOrDefault(p => p.Product.Id == container.DefaultProductId) ?? Products.FirstOrDefault());
            CountDownWelcomeOffer();
        }

        public IList<ProductViewModel> Products { get; }

        public ProductViewModel SelectedProduct
        {
            get => _selectedProduct;
            private set => SetProperty(ref _selectedProduct, value);
        }

        /// <summary>
        /// What is left of the welcome offer, whose end time is kept in the settings; zero when none runs.
        /// </summary>
        public TimeSpan WelcomeOfferTime
        {
            get
            {
                var left = WotdSettings.WelcomeOfferTime - DateTime.Now;
                return left > TimeSpan.Zero ? left : TimeSpan.Zero;
            }
        }

        /// <summary>
        /// Replaces closing the screen, where the panel is a page of another screen.
        /// </summary>
        internal Func<Task> CloseAction { get; set; }

        protected override Product ProductToSubscribe => SelectedProduct?.Product;

        protected override Task CloseAsync() => CloseAction != null ? CloseAction() : base.CloseAsync();

        private void SelectProduct(ProductViewModel product)
        {
            foreach (var item in Products)
                item.Selected = item == product;
            SelectedProduct = product;
        }

        private async void CountDownWelcomeOffer()
        {
            while (WelcomeOfferTime > TimeSpan.Zero)
            {
                await Task.Delay(1000);
                RaisePropertyChanged(nameof(WelcomeOfferTime));
            }
        }
    }
}
