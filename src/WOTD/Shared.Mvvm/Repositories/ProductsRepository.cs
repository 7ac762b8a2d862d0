/*
 * A fixed, in-code catalogue of the premium subscription offer. The three products share their
 * page texts, and Create derives the per-product strings from each product's title and price.
 */
using System.Collections.Generic;
using WOTD.Shared.Mvvm.Api.Models;
using WOTD.Shared.Mvvm.Repositories.Abstractions.Interfaces;

namespace WOTD.Shared.Mvvm.Repositories
{
    /// <summary>
    /// The three premium subscriptions; the displayed prices are list prices, the store charges its own.
    /// </summary>
    public class ProductsRepository : IProductsRepository
    {
        /// <summary>
        /// Each call builds a new container, so changes a caller makes stay with that caller.
        /// TrialProductId and DefaultProductId both name "Premium.Year", which is an Id in the
        /// Products list.
        /// </summary>
        public ProductContainer GetProductContainer() => new ProductContainer
        {
            OfferTitle = "Try Premium free",
            OfferSubtitle = "7 days, then yearly",
            Title = "Premium",
            Subtitle = "No adverts, every word and voice",
            SubscribeTitle = "Start free trial",
            TrialProductId = "Premium.Year",
            DefaultProductId = "Premium.Year",
            Products = new List<Product>
            {
                Create("Premium.Week", "1 week", "$1.99", null, null, "per week"),
                Create("Premium.Year", "12 months", "$19.99", "$103.48", "Best value", "$0.38 per week"),
                Create("Premium.Month", "1 month", "$4.99", null, null, "$1.15 per week")
            }
        };

        /// <summary>
        /// The derived texts come from the title and price. For "Premium.Month" they are "1 month
        /// for $4.99" and "Free for 7 days, then $4.99 for 1 month". Only "Premium.Year" gets an
        /// OldPrice and a Badge; the others pass null.
        /// </summary>
        private static Product Create(string id, string title, string price, string oldPrice, string badge, string perWeek) => new Product
        {
            Id = id,
            Title = title,
            Price = price,
            OldPrice = oldPrice,
            Badge = badge,
            PriceDescription = perWeek,
            PageTitle = "Go Premium",
            PageMessage = "Learn without adverts, with every word and voice.",
            PagePriceDescription = $"{title} for {price}",
            PageBillingDescription = "Renews automatically; cancel any time in the store.",
            FullPriceDescriptionTemplate = $"Free for 7 days, then {price} for {title}"
        };
    }
}
