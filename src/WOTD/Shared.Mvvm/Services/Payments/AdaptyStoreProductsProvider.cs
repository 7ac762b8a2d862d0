using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WOTD.Shared.Mvvm.Api.Models;
using WOTD.Shared.Mvvm.Repositories.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.Services.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.Services.Payments.Abstractions.Interfaces;
using XamarinAdaptySDK;

namespace WOTD.Shared.Mvvm.Services.Payments
{
    /// <summary>
    /// Purchases through Adapty. Each answer carries the profile, whose active subscriptions' store ids
    /// MapProductByIds maps back to the repository's products; a failure counts as no subscription.
    /// </summary>
    public class AdaptyStoreProductsProvider : IStoreProductsProvider
    {
        private readonly IProductsRepository _productsRepository;
        private readonly ICrossAdapty _adapty;
        private readonly IExceptionHandlerService _exceptionHandler;

        public AdaptyStoreProductsProvider(IProductsRepository productsRepository, ICrossAdapty adapty,
            IExceptionHandlerService exceptionHandler)
        {
            _productsRepository = productsRepository;
            _adapty = adapty;
            _exceptionHandler = exceptionHandler;
        }

        public Task<Product> GetActiveProductAsync() => AskAsync(_ => _adapty.GetProfileAsync());

        public Task<Product> SubscribeAsync(Product product) => AskAsync(async products =>
        {
            var storeId = products.First(p => p.Value.Id == product.Id).Key;
            var storeProduct = (await _adapty.GetProductsAsync(new[] { storeId })).First();
            return (await _adapty.MakePurchaseAsync(storeProduct))?.Profile;
        });

        public Task<Product> RestoreAsync() => AskAsync(_ => _adapty.RestorePurchasesAsync());

        /// <summary>
        /// The repository's products by the id the store knows them by.
        /// </summary>
        protected virtual Dictionary<string, Product> MapProductByIds(ProductContainer productContainer) =>
            productContainer.Products.ToDictionary(p => p.Id);

        /// <summary>
        /// Runs a store call and maps the profile it answers with to the product of the active subscription.
        /// </summary>
        private async Task<Product> AskAsync(Func<Dictionary<string, Product>, Task<AdaptyProfile>> call)
        {
            try
            {
                var products = MapProductByIds(_productsRepository.GetProductContainer());
                var profile = await call(products);
                return (profile?.ActiveSubscriptionProductIds ?? new List<string>())
                    .Select(id => products.TryGetValue(id, out var p) ? p : null)
                    .FirstOrDefault(p => p != null);
            }
            catch (Exception e)
            {
                _exceptionHandler.Handle(e);
                return null;
            }
        }
    }
}
