/*
 * Looks up the trial product in the repository's product container by the container's
 * TrialProductId. The base class subscribes to it through ProductToSubscribe.
 */
using System.Linq;
using WOTD.Shared.Mvvm.Api.Models;
using WOTD.Shared.Mvvm.Repositories.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.Services.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.Services.Payments.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.ViewModels.Base;

namespace WOTD.Shared.Mvvm.ViewModels
{
    /// <summary>
    /// Offers the free trial of the container's trial product.
    /// </summary>
    public class TrialOfferViewModel : SubscriptionViewModelBase
    {
        public TrialOfferViewModel(ISettingsService settings, IStoreProductsProvider store, IProductsRepository productsRepository)
            : base(settings, store)
        {
            TrialProductContainer = productsRepository.GetProductContainer();
            // FirstOrDefault gives null when no product has the trial id, and ProductToSubscribe
            // is then null too.
            TrialProduct = TrialProductContainer.Products.FirstOrDefault(p => p.Id == TrialProductContainer.TrialProductId);
        }

        public ProductContainer TrialProductContainer { get; }

        public Product TrialProduct { get; }

        protected override Product ProductToSubscribe => TrialProduct;
    }
}
