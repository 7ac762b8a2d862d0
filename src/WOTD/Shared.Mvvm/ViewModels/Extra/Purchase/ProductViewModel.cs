/*
 * Wraps one Product for the purchase list, and the display properties read straight through to it.
 * SelectCommand only passes this card to the callback and never sets Selected itself, so whoever
 * handles the selection owns that state.
 */
using System;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using WOTD.Shared.Mvvm.Api.Models;

namespace WOTD.Shared.Mvvm.ViewModels.Extra.Purchase
{
    /// <summary>
    /// A product card; tapping it selects it on the purchase panel.
    /// </summary>
    public class ProductViewModel : MvxNotifyPropertyChanged
    {
        private bool _selected;

        public ProductViewModel(Product product, Action<ProductViewModel> select)
        {
            Product = product;
            // Passing the card itself lets one handler serve every card.
            SelectCommand = new MvxCommand(() => select(this));
        }

        public Product Product { get; }

        public bool Selected
        {
            get => _selected;
            set => SetProperty(ref _selected, value);
        }

        public string Badge => Product.Badge;
        public string Title => Product.Title;
        public string OldPrice => Product.OldPrice;
        public string Price => Product.Price;
        public string PriceDescription => Product.PriceDescription;
        public string PageTitle => Product.PageTitle;
        public string PageMessage => Product.PageMessage;
        public string PagePriceDescription => Product.PagePriceDescription;
        public string PageBillingDescription => Product.PageBillingDescription;

        public ICommand SelectCommand { get; }
    }
}
