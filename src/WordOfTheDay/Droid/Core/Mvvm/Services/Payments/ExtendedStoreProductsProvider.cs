/*
 * Changes the Adapty product lookup so that product ids are matched in lower case. It reuses the
 * base mapping and rebuilds the dictionary with each key lowered, leaving the products themselves
 * unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using WOTD.Shared.Mvvm.Api.Models;
using WOTD.Shared.Mvvm.Repositories.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.Services.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.Services.Payments;
using XamarinAdaptySDK;

namespace WordOfTheDay.Droid.Core.Mvvm.Services.Payments
{
    /// <summary>
    /// The store uses lower case productIds
    /// </summary>
    public class ExtendedStoreProductsProvider : AdaptyStoreProductsProvider
    {
        public ExtendedStoreProductsProvider(IProductsRepository productsRepository, ICrossAdapty adapty, IExceptionHandlerService exceptionHandler) : base(
            productsRepository, adapty, exceptionHandler)
        {
        }

        protected override Dictionary<string, Product> MapProductByIds(ProductContainer productContainer)
        {
            // For example, the key "Premium_Year" becomes "premium_year". Two ids that differ only
            // by case end up as the same key, and ToDictionary then throws ArgumentException.
            return base.MapProductByIds(productContainer).ToDictionary(p => p.Key.ToLower(), p => p.Value);
        }
    }
}
