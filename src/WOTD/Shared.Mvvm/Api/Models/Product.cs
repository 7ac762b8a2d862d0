using System.Collections.Generic;

namespace WOTD.Shared.Mvvm.Api.Models
{
    /// <summary>
    /// A subscription product with the texts its card and the purchase page show.
    /// </summary>
    public class Product
    {
        public string Id { get; set; }
        public string Title { get; set; }
        public string Badge { get; set; }
        public string Price { get; set; }
        public string OldPrice { get; set; }
        public string PriceDescription { get; set; }
        public string PageTitle { get; set; }
        public string PageMessage { get; set; }
        public string PagePriceDescription { get; set; }
        public string PageBillingDescription { get; set; }
        public string FullPriceDescriptionTemplate { get; set; }
    }

    /// <summary>
    /// The products offered together, with the texts of the trial offer screen.
    /// </summary>
    public class ProductContainer
    {
        public string OfferTitle { get; set; }
        public string OfferSubtitle { get; set; }
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public string SubscribeTitle { get; set; }
        public string TrialProductId { get; set; }
        public string DefaultProductId { get; set; }
        public List<Product> Products { get; set; } = new List<Product>();
    }
}
